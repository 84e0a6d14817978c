/*
 * Plays the game's shared UI and reward sound effects through one AudioSource on a persistent
 * object. The instance property loads and instantiates the CommonSoundManager prefab from
 * Resources on first use, and Awake records the created component as the instance. Callers pass an
 * EFFECT_SOUND value to PlayOneShot, which checks the effect setting and picks the matching clip
 * field. The box-reward shake sound is started and stopped separately, through ShakePlay and
 * ShakeStop.
 */
using UnityEngine;

public class CCommonSoundManager : MonoBehaviour
{
    private static CCommonSoundManager s_instance = null;
    public static CCommonSoundManager instance
    {
        get
        {
            // The first read with no instance creates one from the prefab at
            // Prefabs/Common/CommonSoundManager, keeping the prefab's position and using no
            // rotation. If nothing is found there, Resources.Load returns null and reading its
            // transform throws.
            if(null == s_instance)
            {
                GameObject originalObject;

                originalObject = ( GameObject ) Resources.Load( "Prefabs/Common/CommonSoundManager" );

                GameObject newObject = Instantiate ( originalObject , originalObject.transform.position , Quaternion.identity ) as GameObject;
                
                newObject.name = "CommonSoundManager";

                // For an active prefab, Instantiate already runs Awake, which sets s_instance;
                // this line assigns the same component directly.
                s_instance = newObject.GetComponent<CCommonSoundManager>();
            }
            
            return s_instance;
        }
    }

    /// <summary>
    /// Assigned in the inspector and replaced in Start with this object's AudioSource; every sound
    /// here plays through it.
    /// </summary>
    public AudioSource SoundSource;

    /// <summary>
    /// PlayOneShot picks these clip fields by name in its switch, not by position, so their order
    /// need not match EFFECT_SOUND.
    /// </summary>
    public AudioClip SE_CommonButton_Click;
    public AudioClip SE_BottomMenu_Close;
    public AudioClip SE_BottomMEnu_Open;
    public AudioClip SE_Button_Close;
    public AudioClip SE_PopupUp_Open;
    public AudioClip SE_PopupUp_Close;
    public AudioClip SE_StartButton_Click;
    public AudioClip SE_Help;
    public AudioClip SE_DailyBonus;
    public AudioClip SE_BuyGold;
    public AudioClip SE_BuyRuby;
    public AudioClip SE_BuyLife;
    public AudioClip SE_ResultBonus;
    public AudioClip SE_AllClearEffect;
    public AudioClip SE_CardOpen;
    public AudioClip SE_FlyFinishScoreStar;
    public AudioClip SE_ArriveFinishScoreStar;
    public AudioClip SE_ShortcutOpen;
    public AudioClip SE_BoxRewardStart;
    public AudioClip SE_BoxRewardShake;
    public AudioClip SE_BoxRewardEnd;
    public AudioClip SE_FeedInsert;
    public AudioClip SE_FeedStart;
    public AudioClip SE_FeedResult;
    public AudioClip SE_RouletteTak;
    public AudioClip SE_RouletteResult;
    public AudioClip SE_RouletteClose;
    public AudioClip SE_RouletteOpen;
    public AudioClip SE_SetItem;
    public AudioClip SE_UnSetItem;
    public AudioClip SE_Gift;
    public AudioClip SE_BossBoom;

    /// <summary>
    /// Any instance that wakes, including one placed in a scene, becomes the instance and is kept
    /// across scene loads.
    /// </summary>
    private void Awake()
    {
        s_instance = this;

        DontDestroyOnLoad( gameObject );
    }

    // Use this for initialization
    void Start ()
    {
        SoundSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Members are numbered from 0 in declaration order, so inserting or moving one shifts the
    /// numbers of the members after it, which matters wherever a value is stored as a number.
    /// </summary>
    public enum EFFECT_SOUND
    {
        CommonButton_Click = 0,
        BottomMenu_Close,
        BottomMEnu_Open,
        Button_Close,
        PopupUp_Open,
        PopupUp_Close,
        StartButton_Click,
        Help_effect,
        DailyBonus,
        BuyGold,
        BuyRuby,
        BuyLife,
        ResultBonus,
        AllClearEffect,

        FlyFinishScoreStar,
        ArriveFinishScoreStar,

        FeedCardOpen,

        ShortcutOpen,

        BoxRewardStart,
        BoxRewardShake,
        BoxRewardEnd,

        FeedInsertCoin,
        FeedStart,
        FeedResult,


        RouletteTak,
        RouletteResult,
        RouletteClose,
        RouletteOpen,

        SetItem,
        UnSetItem,

        Gift,
        BossBoom
    }

    public void PlayOneShot(EFFECT_SOUND nIndex)
    {
        // A value of 0 from Get_SetupEffect makes every effect request return without sound.
        if( 0 == Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect() )
        {
            return;
        }

        // Each case plays the clip field with the matching name. The names differ for FeedCardOpen
        // (SE_CardOpen), Help_effect (SE_Help) and FeedInsertCoin (SE_FeedInsert).
        switch(nIndex)
        {
        case EFFECT_SOUND.CommonButton_Click:
            SoundSource.PlayOneShot(SE_CommonButton_Click);
            break;
        case EFFECT_SOUND.BottomMenu_Close:
            SoundSource.PlayOneShot(SE_BottomMenu_Close);
            break;
        case EFFECT_SOUND.BottomMEnu_Open:
            SoundSource.PlayOneShot(SE_BottomMEnu_Open);
            break;
        case EFFECT_SOUND.Button_Close:
            SoundSource.PlayOneShot(SE_Button_Close);
            break;
        case EFFECT_SOUND.PopupUp_Open:
            SoundSource.PlayOneShot(SE_PopupUp_Open);
            break;
        case EFFECT_SOUND.StartButton_Click:
            SoundSource.PlayOneShot(SE_StartButton_Click);
            break;
        case EFFECT_SOUND.Help_effect:
            SoundSource.PlayOneShot(SE_Help);
            break;
        case EFFECT_SOUND.BuyGold:
            SoundSource.PlayOneShot(SE_BuyGold);
            break;
        case EFFECT_SOUND.BuyLife:
            SoundSource.PlayOneShot(SE_BuyLife);
            break;
        case EFFECT_SOUND.BuyRuby:
            SoundSource.PlayOneShot(SE_BuyRuby);
            break;
        case EFFECT_SOUND.DailyBonus:
            SoundSource.PlayOneShot(SE_DailyBonus);
            break;
        case EFFECT_SOUND.ResultBonus:
            SoundSource.PlayOneShot(SE_ResultBonus);
            break;
        case EFFECT_SOUND.AllClearEffect:
            SoundSource.PlayOneShot(SE_AllClearEffect);
            break;
        case EFFECT_SOUND.FlyFinishScoreStar:
            SoundSource.PlayOneShot(SE_FlyFinishScoreStar);
            break;
        case EFFECT_SOUND.ArriveFinishScoreStar:
            SoundSource.PlayOneShot(SE_ArriveFinishScoreStar);
            break;
        case EFFECT_SOUND.FeedCardOpen:
            SoundSource.PlayOneShot(SE_CardOpen);
            break;
        case EFFECT_SOUND.ShortcutOpen:
            SoundSource.PlayOneShot(SE_ShortcutOpen);
            break;
        case EFFECT_SOUND.BoxRewardStart:
            SoundSource.PlayOneShot(SE_BoxRewardStart);
            break;
        // ShakePlay plays the shake clip instead, so this value produces no sound here.
        case EFFECT_SOUND.BoxRewardShake:
            break;
        case EFFECT_SOUND.BoxRewardEnd:
            SoundSource.PlayOneShot(SE_BoxRewardEnd);
            break;
        case EFFECT_SOUND.FeedInsertCoin:
            SoundSource.PlayOneShot(SE_FeedInsert);
            break;
        case EFFECT_SOUND.FeedStart:
            SoundSource.PlayOneShot(SE_FeedStart);
            break;
        case EFFECT_SOUND.FeedResult:
            SoundSource.PlayOneShot(SE_FeedResult);
            break;
        case EFFECT_SOUND.RouletteTak:
            SoundSource.PlayOneShot(SE_RouletteTak);
            break;
        case EFFECT_SOUND.RouletteResult:
            SoundSource.PlayOneShot(SE_RouletteResult);
            break;
        case EFFECT_SOUND.RouletteClose:
            SoundSource.PlayOneShot(SE_RouletteClose);
            break;
        case EFFECT_SOUND.RouletteOpen:
            SoundSource.PlayOneShot(SE_RouletteOpen);
            break;
        case EFFECT_SOUND.SetItem:
            SoundSource.PlayOneShot(SE_SetItem);
            break;
        case EFFECT_SOUND.UnSetItem:
            SoundSource.PlayOneShot(SE_UnSetItem);
            break;
        case EFFECT_SOUND.Gift:
            SoundSource.PlayOneShot(SE_Gift);
            break;
        case EFFECT_SOUND.BossBoom:
            SoundSource.PlayOneShot(SE_BossBoom);
            break;
        }
    }

    /// <summary>
    /// Plays the popup-close clip; unlike PlayOneShot it does not check the effect setting.
    /// </summary>
    private void PlayOneShot_PopupClose()
    {
        SoundSource.PlayOneShot(SE_PopupUp_Close);
    }

    /// <summary>
    /// Stops the shared source that every effect uses and clears its clip.
    /// </summary>
    public void ShakeStop()
    {
        SoundSource.GetComponent<AudioSource>().Stop();
        SoundSource.clip = null;
    }

    /// <summary>
    /// Plays through the same shared source as PlayOneShot, but without checking the effect
    /// setting.
    /// </summary>
    public void ShakePlay()
    {
        SoundSource.PlayOneShot(SE_BoxRewardShake);
    }
}
