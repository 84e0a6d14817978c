/*
 * Central audio player for the game. One component holds every music and effect clip, plays
 * effects through the AudioSource on its own object and music through the AudioSource on ObjBGM,
 * and is reached through the static instance set in Awake. Callers name an effect by EFFECT_SOUND
 * value. PlayOneShot checks the player's effect setting, then either plays the clip at once or
 * sends it through a small coroutine that closes a bool gate, plays, waits 0.1 s or 0.01 s and
 * reopens the gate, so repeated requests inside that window are dropped. Several effects share one
 * gate and therefore also suppress each other. Music goes through PlayBGM, which applies the BGM
 * volume setting and either loops one clip or starts a playlist coroutine over BGM_Games; bundle
 * clips are fetched in OnEnable and GetThemeBGM and released in OnDisable and OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Lives on a GameObject that also carries the effect AudioSource read in Start, while ObjBGM must
/// carry the music AudioSource.
/// </summary>
public class CGameSoundManager : MonoBehaviour
{
    #region DECLARE

    /// <summary>
    /// Music requests for PlayBGM: NoBGM silences music, Game1 starts the BGM_Games playlist and
    /// GameBoss loops BGM_GameBoss. GameTemp1 and GameTemp2 have no case in PlayBGM, so requesting
    /// them changes no clip.
    /// </summary>
    public enum BGM
    {
        NoBGM = -1,

        Game1,
        GameBoss,
        GameTemp1,
        GameTemp2,               
    }

    /// <summary>
    /// Keys for PlayOneShot. The first seven members carry explicit values 0 to 6 and the rest
    /// count on from 7; the values only select switch cases and do not index any clip array. A
    /// member with no case in PlayOneShot, such as voice_boss_Run or voice_boss_Pain, plays
    /// nothing.
    /// </summary>
    public enum EFFECT_SOUND
    {
        SE_honeyblock_crush = 0,
		SE_BlockMaker = 1,
		SE_Storm_skill = 2,
		SE_Water_landing = 3,
		SE_SheaveMove = 4,
		SE_SheaveStop = 5,
		SE_BearEscape = 6,
        BlockChange,
        BlockDrag,
        BlockLeftRight,
        CombosAndBoom,
        ComboCount,
        Count,
        GameClear,
        GameOver,
        Landing,
        BlockBomb,
        ChocoCush,
        FxBoomCreate,
        FXBoomDestroy,
        ComboBoomDestroy,
        ComboBoomFly,
        ComboBoomStick,
        StarFly,
        StarFlyDestroy,
        BoomTick,
        IceCush,
        BallCrush,
        CompassCrush,
        lock_crush,
        metal_fall,
        rock_broken,
        rock_fall,
        bubble_make,
        bubble_remove,
        chage_color,
        ghost_block,
        ghost_defence,
        ghost_move,
        ghost_remove,
        fx_bim,
        block_fill,
        voice_redyGo,
        voice_gameOver,
        voice_gameClear,
        voice_good,
        voice_nice,
        voice_Great,
        voice_Excellent,
        voice_Brilliant,
        voice_only5,
        voice_only10,
        voice_boss_Attack,
        voice_boss_Damage,
        voice_boss_Run,
        voice_boss_Win,
        voice_boss_Jibe,
        voice_boss_Pain,
        Boss_skill,
        BossBlock,
        BossBall,
        BlockMana,
        mBossActtackFrog,
        mBossDamageFrog,
        mBossActtackBubble,
        mBossDamageBubble,
        mBossActtackMud,
        mBossDamageMud,
        mBossActtackFlower,
        mBossDamageFlower,
        Star_Boom,
        Star_Mission,
        SE_Mana_FUll,
        SE_ITEM_Clear,
        SE_ITEM_Hammer,
        SE_ITEM_Color,
        SE_ITEM_Hold,
        SE_Block_Screat,
        SE_Block_coin,
        SE_Block_SetBoom          
    }


    /// <summary>
    /// Master switch checked first by PlayBGM, PlayLastBoomShot, PlayOneShotBear and PlayOneShot;
    /// when false they return without sound.
    /// </summary>
    private bool isPlay = true;
    /// <summary>
    /// When true, PlayOneShot drops BlockChange, BlockLeftRight and BlockDrag requests; Start
    /// resets it to false.
    /// </summary>
    [HideInInspector]
    public bool isKeyPlayLock = false;

    //INSPECTOR CONTROLL

    public AudioClip SE_BlockMaker;

    public AudioClip SE_Storm_skill;
    public AudioClip SE_Water_landing;
    public AudioClip SE_honeyblock_crush;

    public AudioClip SE_SheaveMove;
    public AudioClip SE_SheaveStop;
    /// <summary>
    /// Indexed directly by PlayOneShotBear, so the caller's index must lie within this array.
    /// </summary>
    public AudioClip[] SE_BearEscape;


    /// <summary>
    /// Holds the last clip fetched by GetThemeBGM; OnDisable clears it.
    /// </summary>
    public AudioClip SE_ThemSound;
    public AudioClip SE_BossDamageBlock;
    public AudioClip SE_BossDamageBall;
    public AudioClip SE_FlyBlockMana;

    /// <summary>
    /// Single source for every effect. Start overwrites the inspector value with this object's
    /// AudioSource, and PlayOneShot toggles its loop flag.
    /// </summary>
    public AudioSource SoundSource;
    /// <summary>
    /// Music source taken from ObjBGM in Start, driven through its clip, loop, volume and Play.
    /// </summary>
    public AudioSource SoundSourceBGM;
    public AudioClip BGM_Game1;
    public AudioClip BGM_GameBoss;
    /// <summary>
    /// Playlist cycled by CorLoopBgmThree. OnEnable fills entries 1 and 2 from the sound bundle, so
    /// the array needs at least three slots; entry 0 keeps its inspector clip until OnDisable nulls
    /// every entry.
    /// </summary>
    public AudioClip[] BGM_Games;


    public AudioClip SE_BlockChange;
    public AudioClip SE_BlockDown;
    public AudioClip SE_BlockMove;
    /// <summary>
    /// Combo clips played in order by PlayCombos through indexCombos, and by explicit index through
    /// PlayLastBoomShot.
    /// </summary>
    public AudioClip[] SE_Combos;
    public AudioClip SE_ComboCount;
    public AudioClip SE_Count;
    public AudioClip SE_GameClear;
    public AudioClip SE_GameOver;
    public AudioClip SE_Landing;
    public AudioClip SE_BlockBomb;
    public AudioClip SE_ChocoCursh;
    public AudioClip SE_FxBoom_Create;
    public AudioClip SE_FxBoom_Destroy;
    public AudioClip SE_ComboBoom_Destroy;
    public AudioClip SE_ComboBoomFly;
    public AudioClip SE_ComboBoomStick;
    public AudioClip SE_StarFly;
    public AudioClip SE_StarFlyDestroy;
    public AudioClip SE_BoomTick;
    public AudioClip SE_IceCrush;
    public AudioClip SE_BallCrush;
    public AudioClip SE_Compass;
    public AudioClip SE_lock_crush;
    public AudioClip SE_metal_fall;
    public AudioClip SE_rock_broken;
    public AudioClip SE_rock_fall;
    public AudioClip SE_bubble_make;
    public AudioClip SE_bubble_remove;
    public AudioClip SE_Chage_Color;
    public AudioClip SE_ghost_block;
    public AudioClip SE_ghost_defence;
    public AudioClip SE_ghost_move;
    public AudioClip SE_ghost_remove;
        
    public AudioClip SE_fxBim;
    public AudioClip SE_block_fill;
    public AudioClip SE_voice_redyGo;
    public AudioClip SE_voice_gameOver;
    public AudioClip SE_voice_gameClear;
    public AudioClip SE_voice_good;
    public AudioClip SE_voice_nice;
    public AudioClip SE_voice_Great;
    public AudioClip SE_voice_Excellent;
    public AudioClip SE_voice_Brilliant;
    public AudioClip SE_voice_only5;
    public AudioClip SE_voice_only10;

    public AudioClip SE_voice_boss_Attack;
    public AudioClip SE_voice_boss_Damage;
    public AudioClip SE_voice_boss_Run;
    public AudioClip SE_voice_boss_Win;
    public AudioClip SE_voice_boss_Jibe;
    public AudioClip SE_voice_boss_Pain;
    public AudioClip SE_Boss_skill;

    public AudioClip SE_mBossActtackFrog;
    public AudioClip SE_mBossDamageFrog;
    public AudioClip SE_mBossActtackBubble;
    public AudioClip SE_mBossDamageBubble;
    public AudioClip SE_mBossActtackMud;
    public AudioClip SE_mBossDamageMud;
    public AudioClip SE_mBossActtackFlower;
    public AudioClip SE_mBossDamageFlower;


    public AudioClip SE_Star_Boom;
    public AudioClip SE_Star_Mission;
	public AudioClip SE_Mana_FUll;

    public AudioClip SE_ITEM_Clear;
    public AudioClip SE_ITEM_Hammer;
    public AudioClip SE_ITEM_Color;
    public AudioClip SE_ITEM_Hold;

    public AudioClip SE_Block_Secret;
    public AudioClip SE_Block_coin;
    public AudioClip SE_Block_Set;
    /// <summary>
    /// Object whose AudioSource becomes SoundSourceBGM in Start.
    /// </summary>
    public GameObject ObjBGM;

    /// <summary>
    /// Next SE_Combos entry PlayCombos will play, advanced and wrapped to 0 by PlayCombos. A
    /// negative value skips the sound but is still incremented.
    /// </summary>
    public int indexCombos = 0;
    /// <summary>
    /// Gate for PlayCombos: true during the 0.1 s wait after a combo, when further calls still play
    /// but do not advance indexCombos.
    /// </summary>
    public bool isPlayCombo = false;
    /// <summary>
    /// BGM_Current records the last Game1 or GameBoss request and is left unchanged by NoBGM, while
    /// m_PlayBGM records every request and drives the repeat check in PlayBGM.
    /// </summary>
    [HideInInspector]
	public BGM BGM_Current = BGM.NoBGM;
	private BGM m_PlayBGM = BGM.NoBGM;
    /// <summary>
    /// Handle of the running CorLoopBgmThree, kept so NoBGM and a later Game1 can stop it.
    /// </summary>
    private Coroutine m_LoopBgm = null;

    /// <summary>
    /// Gate flags, one per coroutine below. True means open; each coroutine sets its flag false for
    /// the length of its wait, and calls arriving meanwhile are dropped.
    /// </summary>
    public bool isWaterLanding = true;
    public bool isBlockCrush = true;
    public bool isPlayLanding = true;

    /// <summary>
    /// isDelayShot serves nine effects through CorDelayShot (bomb, choco, ice, lock, metal, rock
    /// fall, both bubble sounds and the secret block), so any of them blocks the others during its
    /// wait.
    /// </summary>
    public bool isDelayShot = true;
    public bool isFlyStarDelayShot = true;
    /// <summary>
    /// isVoiceDelayShot gates nine voice lines; voice_only5 has its own flag isVoiceDelayShot2, so
    /// it can sound while another voice's gate is closed.
    /// </summary>
    public bool isVoiceDelayShot = true;
    public bool isVoiceDelayShot2 = true;

    /// <summary>
    /// isBossVoice is shared by boss attack, damage, win and skill sounds, and ismBossVoice by all
    /// eight mBoss clips.
    /// </summary>
    public bool isBossVoice = true;
    public bool isBossBlock = true;
    public bool isBossBall = true;
    public bool isBlockMana = true;
    public bool ismBossVoice = true;

    public bool isStarMission = true;

    public bool isStarCoin = true;

    /// <summary>
    /// isStarLeftRight gates the BlockLeftRight move sound.
    /// </summary>
    public bool isStarLeftRight = true;


    /// <summary>
    /// isStartBear gates PlayOneShotBear for every bear clip together.
    /// </summary>
    public bool isStartBear = true;


    #endregion

    /// <summary>
    /// Drops clip and source references and clears the static instance before asking Unity to
    /// unload assets, so clips held only by this component can be released; afterwards instance
    /// returns null.
    /// </summary>
    void OnDestroy()
    {
        
        SE_SheaveMove = null;
        SE_SheaveStop = null;
        SoundSource = null;
        SoundSourceBGM = null;

        SE_BossDamageBlock = null;
        SE_BossDamageBall = null;
        SE_FlyBlockMana = null;

        BGM_Game1 = null;
        BGM_GameBoss = null;
        BGM_Games = null;
        SE_BearEscape = null;
        SE_BlockChange = null;

        SE_BlockDown = null;
        SE_BlockMove = null;
        SE_Combos = null;
        SE_ComboCount = null;
        SE_Count = null;

        SE_GameClear = null;
        SE_GameOver = null;
        SE_Landing = null;
        SE_BlockBomb = null;
        SE_ChocoCursh = null;

        SE_FxBoom_Create = null;
        SE_FxBoom_Destroy = null;
        SE_ComboBoom_Destroy = null;
        SE_ComboBoomFly = null;
        SE_ComboBoomStick = null;

        SE_StarFly = null;
        SE_StarFlyDestroy = null;
        SE_BoomTick = null;
        SE_IceCrush = null;

        SE_BallCrush = null;

        SE_Compass = null;
        SE_lock_crush = null;
        SE_metal_fall = null;
        SE_rock_broken = null;

        SE_rock_fall = null;
        SE_bubble_make = null;
        SE_bubble_remove = null;
        SE_Chage_Color = null;

        SE_ghost_block = null;
        SE_ghost_defence = null;
        SE_ghost_move = null;
        SE_ghost_remove = null;

        SE_fxBim = null;
        SE_block_fill = null;

        SE_voice_redyGo = null;
        SE_voice_gameOver = null;
        SE_voice_gameClear = null;
        SE_voice_good = null;

        SE_voice_nice = null;
        SE_voice_Great = null;
        SE_voice_Excellent = null;
        SE_voice_Brilliant = null;
        SE_voice_only5 = null;

        SE_voice_only10 = null;

        SE_voice_boss_Attack = null;
        SE_voice_boss_Damage = null;
        SE_voice_boss_Run = null;
        SE_voice_boss_Win = null;

        SE_voice_boss_Jibe = null;

        SE_voice_boss_Pain = null;

        SE_Boss_skill = null;

        SE_mBossActtackFrog = null;
        SE_mBossDamageFrog = null;
        SE_mBossActtackBubble = null;
        SE_mBossDamageBubble = null;

        SE_mBossActtackMud = null;
        SE_mBossDamageMud = null;
        SE_mBossActtackFlower = null;
        SE_mBossDamageFlower = null;

        SE_Star_Boom = null;
        SE_Star_Mission = null;
        SE_Mana_FUll = null;

        SE_ITEM_Clear = null;
        SE_ITEM_Hammer = null;
        SE_ITEM_Color = null;
        SE_ITEM_Hold = null;

        SE_Block_Secret = null;
		ObjBGM = null;

        SE_Block_coin = null;
        s_instance = null;

        SE_Block_Set = null;
        SE_honeyblock_crush = null;

        // Runs last so the references cleared above no longer keep clips alive; the unload itself
        // proceeds asynchronously.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; with several instances, the one awakened last is the
    /// one returned.
    /// </summary>
    private static CGameSoundManager s_instance = null;
    /// <summary>
    /// Returns null before Awake has run and after OnDestroy, so a caller during scene setup or
    /// teardown gets null.
    /// </summary>
    public static CGameSoundManager instance
    {
        get
        {
            return s_instance;
        }
    }


    void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// Replaces any inspector-assigned sources with the AudioSource on this object and on ObjBGM,
    /// so ObjBGM must be assigned. Effects requested before Start use whatever the inspector set.
    /// </summary>
    void Start()
    {
        SoundSource = this.GetComponent<AudioSource>();
        SoundSourceBGM = this.ObjBGM.GetComponent<AudioSource>();
        this.isKeyPlayLock = false;
    }

    /// <summary>
    /// Runs after Awake and before Start, and again each time the component is re-enabled,
    /// refetching the boss track and playlist entries 1 and 2 by name from the bundle that MyInfo
    /// serves. It writes into BGM_Games in place, so that array must already exist with at least
    /// three entries.
    /// </summary>
    void OnEnable()
    {
        BGM_GameBoss = Singleton<MyInfo>.Instance.GetSoundsBundleAudioClip("BossBGM");
        BGM_Games[1] = Singleton<MyInfo>.Instance.GetSoundsBundleAudioClip("PlayBGM1");
        BGM_Games[2] = Singleton<MyInfo>.Instance.GetSoundsBundleAudioClip("PlayBGM2");
    }

    /// <summary>
    /// Releases the bundle clips so they can be unloaded. Every BGM_Games entry is cleared,
    /// including entry 0, which OnEnable does not refill, so after a re-enable the playlist has
    /// nothing in entry 0.
    /// </summary>
    void OnDisable()
    {

        for (int i = 0; i < this.BGM_Games.Length; i++)
        {
            if (BGM_Games[i])
            {
                BGM_Games[i] = null;
            }
        }
        
        this.BGM_GameBoss = null;
		this.SE_ThemSound = null ;
    }

    /// <summary>
    /// Builds the bundle key from the skin number, for example 3 gives EpisodeBGM_3, caches the
    /// result in SE_ThemSound and returns it without playing it.
    /// </summary>
    public AudioClip GetThemeBGM(int nSkinType)
    {
        SE_ThemSound = Singleton<MyInfo>.Instance.GetSoundsBundleAudioClip("EpisodeBGM_" + nSkinType.ToString());
        return SE_ThemSound;
    }

    public void Set_ThemeBGM()
    {
    }


    /// <summary>
    /// Stops the shared effect source; gate coroutines keep running and reopen on schedule.
    /// </summary>
    public void StopSound()
    {
        this.SoundSource.Stop();
    }

    /// <summary>
    /// Mutes or unmutes music by volume only, so the clip keeps playing and the playlist keeps
    /// advancing while muted. Unmuting always restores 0.5 without reading the player's BGM setting
    /// that PlayBGM uses.
    /// </summary>
    public void StopBGM(bool isPause)
    {
        if (isPause)
        {
            this.SoundSourceBGM.volume = 0;
        }
            
        else
        {
            this.SoundSourceBGM.volume = 0.5f;
        }
            
    }

    /// <summary>
    /// Applies the saved BGM setting to the volume on every call, even when the request repeats the
    /// current track, before the early return for a repeat. Otherwise it switches the clip, and
    /// m_PlayBGM is updated after the switch for every value, including ones without a case.
    /// </summary>
    public void PlayBGM(BGM nIndex)
    {
        if (!isPlay)
            return;

        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM() == 0)
        {
            this.SoundSourceBGM.volume = 0;

        }
        else
        {
            this.SoundSourceBGM.volume = 0.5f;
        }

        // Compares with the last request, not with what the source is doing, so asking again for
        // the same track after StopBGM does nothing.
        if (this.m_PlayBGM == nIndex)
            return;

        switch (nIndex)
        {

            case BGM.NoBGM:
                // Stopping the playlist coroutine ends the playlist loop; repeat-gate
                // coroutines of this component keep running.
                if (this.m_LoopBgm != null)
                {
                    this.StopCoroutine(this.m_LoopBgm);
                    this.m_LoopBgm = null;
                }
                this.SoundSourceBGM.clip = null;
                SoundSourceBGM.Play();
                break;

            case BGM.Game1:
                this.SoundSourceBGM.clip = this.BGM_Game1;
                this.BGM_Current = nIndex;
                // Game1 starts the playlist coroutine, ending one that an earlier Game1 left running.
                // BGM_Game1 is set first but is replaced by a BGM_Games entry once the source is not
                // playing.
                if (this.m_LoopBgm != null)
                {
                    this.StopCoroutine(this.m_LoopBgm);
                }
                this.m_LoopBgm = StartCoroutine(this.CorLoopBgmThree());
                break;

            // Sets loop true for one repeating clip. m_LoopBgm is not stopped here; while this
            // clip loops the source keeps playing, so the playlist coroutine never enters its swap
            // branch.
            case BGM.GameBoss:
                this.SoundSourceBGM.clip = this.BGM_GameBoss;
                this.BGM_Current = nIndex;
                this.SoundSourceBGM.loop = true;
                SoundSourceBGM.Play();
                break;
        }

        this.m_PlayBGM = nIndex;
    }

    /// <summary>
    /// Polls every 0.1 s and, whenever the music source has stopped, plays the current playlist
    /// entry, moving to the next entry after it has been started twice. The first entry is random:
    /// Random.Range with int arguments excludes the upper bound, so count runs from 0 to Length -
    /// 1, and the array must not be empty. With three entries and a start at 1, entry 1 plays
    /// twice, then entry 2 twice, then it wraps to 0.
    /// </summary>
    IEnumerator CorLoopBgmThree()
    {
        int count = UnityEngine.Random.Range(0, this.BGM_Games.Length);
        // Turns looping off so each clip ends and the poll below can pick the next one; GameBoss
        // later sets it back to true.
        this.SoundSourceBGM.loop = false;
        int loopCount = 0;
        while (true)
        {
            if (!SoundSourceBGM.isPlaying)
            {
                // loopCount counts starts of the current entry; at 2 the index moves on and the
                // count restarts.
                if (loopCount >= 2)
                {
                    loopCount = 0;
                    count += 1;
                }
                if (count > this.BGM_Games.Length - 1)
                {
                    count = 0;
                }
                // A null entry is not played but still counts toward loopCount, so with the source
                // idle it is passed over after two polls, about 0.2 s.
                if (this.BGM_Games[count] != null)
                {
                    SoundSourceBGM.clip = this.BGM_Games[count];
                    SoundSourceBGM.Play();

                }
                loopCount += 1;

            }
            // Uses scaled time like the other waits here, so polling pauses while Time.timeScale
            // is 0.
            yield return new WaitForSeconds(0.1f);

        }
    }


    /// <summary>
    /// Plays one combo clip by explicit index, outside the order and gate of PlayCombos and without
    /// the effect-setting check that PlayOneShot applies; nIndex must be within SE_Combos.
    /// </summary>
    public void PlayLastBoomShot(int nIndex)
    {
        if (!isPlay)
            return;

        SoundSource.PlayOneShot(this.SE_Combos[nIndex]);
    }

    /// <summary>
    /// Respects the effect setting, then plays the chosen bear clip through the isStartBear gate; a
    /// second call within 0.1 s is dropped even for a different index.
    /// </summary>
    public void PlayOneShotBear(int index)
    {

        if (!isPlay)
            return;

        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect() == 0)
            return;

        StartCoroutine(this.CorStartBear(this.SE_BearEscape[index]));
    }

    /// <summary>
    /// Clears the loop flag that SheaveMove set, then requests the stop clip through PlayOneShot,
    /// which applies the effect setting; with effects off the flag is still cleared here.
    /// </summary>
    public void StopEffectSoundLoop()
    {
        this.SoundSource.loop = false;
        PlayOneShot(EFFECT_SOUND.SE_SheaveStop);
    }

    /// <summary>
    /// Main entry for effects. With effects off, CombosAndBoom is the only request that still does
    /// anything: PlayCombos runs silently so the combo index keeps advancing. Otherwise each case
    /// either plays at once on SoundSource or goes through a gate coroutine that drops repeats.
    /// </summary>
    public void PlayOneShot(EFFECT_SOUND nIndex)
    {
        if (!isPlay)
            return;

        if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect() == 0)
        {
            if (nIndex == EFFECT_SOUND.CombosAndBoom)
            {
                StartCoroutine(this.PlayCombos(false));

            }

            return;
        }

        // Every request that passes the setting check resets the loop flag, including the
        // SheaveMove case, which sets it again below.
        this.SoundSource.loop = false;

        switch (nIndex)
        {
            case EFFECT_SOUND.SE_Water_landing:
            {
                StartCoroutine(this.CorWaterLandingSound(SE_Water_landing));
            }
            break;
        case EFFECT_SOUND.SE_BlockMaker:
			{
				StartCoroutine(this.CorBlockCrushSound(SE_BlockMaker));
			}
			break;
        case EFFECT_SOUND.SE_Storm_skill:
            {
                StartCoroutine(this.CorBlockCrushSound(SE_Storm_skill));
            }
            break;
		case EFFECT_SOUND.SE_honeyblock_crush:
			{
				StartCoroutine(this.CorBlockCrushSound(SE_honeyblock_crush));
			}
			break;
		case EFFECT_SOUND.SE_SheaveStop:
			{
				SoundSource.PlayOneShot(SE_SheaveStop);
			}
			break;
		// Sets loop true before playing; it stays true until the next effect request or
		// StopEffectSoundLoop.
		case EFFECT_SOUND.SE_SheaveMove:
			{
				SoundSource.loop = true;
				SoundSource.PlayOneShot(SE_SheaveMove);
			}
			break;
            case EFFECT_SOUND.BlockChange:
                {
                    // Returning here leaves the whole method, not just the switch.
                    if (this.isKeyPlayLock)
                        return;
                    SoundSource.PlayOneShot(SE_BlockChange);
                }
                break;

            case EFFECT_SOUND.BlockLeftRight:
                {
                    if (this.isKeyPlayLock)
                        return;
                    // Left and right moves go through the isStarLeftRight gate, so quick repeated
                    // moves sound at most once per 0.1 s.
                    StartCoroutine(CorStarLeftRight(this.SE_BlockMove));
                }
                break;

            case EFFECT_SOUND.BlockDrag:
                {
                    if (this.isKeyPlayLock)
                        return;
                    SoundSource.PlayOneShot(SE_BlockDown);
                }
                break;

            // Plays the current combo clip and, if the combo gate is open, advances indexCombos
            // after 0.1 s.
            case EFFECT_SOUND.CombosAndBoom:
                {
                    StartCoroutine(this.PlayCombos());

                }
                break;

            case EFFECT_SOUND.ComboCount:
                {
                    SoundSource.PlayOneShot(SE_ComboCount);
                }
                break;

            case EFFECT_SOUND.Count:
                {
                    SoundSource.PlayOneShot(SE_Count);
                }
                break;

            case EFFECT_SOUND.GameClear:
                {
                    SoundSource.PlayOneShot(SE_GameClear);
                }
                break;

            case EFFECT_SOUND.GameOver:
                {
                    SoundSource.PlayOneShot(SE_GameOver);
                }
                break;

            case EFFECT_SOUND.Landing:
                {
                    StartCoroutine(this.PlayLanding());
                }
                break;

            case EFFECT_SOUND.BlockBomb:
                {
                    StartCoroutine(this.CorDelayShot(SE_BlockBomb));
                }
                break;

            case EFFECT_SOUND.ChocoCush:
                {
                    StartCoroutine(this.CorDelayShot(SE_ChocoCursh));
                }
                break;

            case EFFECT_SOUND.FxBoomCreate:
                {
                    SoundSource.PlayOneShot(SE_FxBoom_Create);
                }
                break;

            case EFFECT_SOUND.FXBoomDestroy:
                {
                    SoundSource.PlayOneShot(SE_FxBoom_Destroy);
                }
                break;

            case EFFECT_SOUND.ComboBoomDestroy:
                {
                    SoundSource.PlayOneShot(SE_ComboBoom_Destroy);
                }
                break;

            case EFFECT_SOUND.ComboBoomFly:
                {
                    SoundSource.PlayOneShot(SE_ComboBoomFly);
                }
                break;

            case EFFECT_SOUND.ComboBoomStick:
                {
                    SoundSource.PlayOneShot(SE_ComboBoomStick);
                }
                break;

            case EFFECT_SOUND.StarFly:
                {
                    // Both star sounds share isFlyStarDelayShot, so a destroy sound within 0.1 s
                    // of a fly sound is dropped.
                    StartCoroutine(this.CorFlyStarDelayShot(SE_StarFly));
                }
                break;

            case EFFECT_SOUND.StarFlyDestroy:
                {
                    StartCoroutine(this.CorFlyStarDelayShot(SE_StarFlyDestroy));
                }
                break;

            case EFFECT_SOUND.BoomTick:
                {
                    SoundSource.PlayOneShot(SE_BoomTick);
                }
                break;

            case EFFECT_SOUND.IceCush:
                {
                    StartCoroutine(this.CorDelayShot(SE_IceCrush));
                }
                break;

            case EFFECT_SOUND.CompassCrush:
                {
                    SoundSource.PlayOneShot(SE_Compass);
                }

                break;

            case EFFECT_SOUND.BallCrush:
                {
                    SoundSource.PlayOneShot(SE_BallCrush);
                }
                break;

            		case EFFECT_SOUND.lock_crush:
				{
                        StartCoroutine(this.CorDelayShot(SE_lock_crush));
				}

				break;

            case EFFECT_SOUND.metal_fall:
                {
                    StartCoroutine(this.CorDelayShot(SE_metal_fall));
                }
                break;

            case EFFECT_SOUND.rock_broken:
                {
                    SoundSource.PlayOneShot(SE_rock_broken);
                }
                break;

            case EFFECT_SOUND.rock_fall:
                {
                    StartCoroutine(this.CorDelayShot(SE_rock_fall));
                }
                break;

            case EFFECT_SOUND.bubble_make:
                {
                    StartCoroutine(this.CorDelayShot(SE_bubble_make));
                }
                break;

            case EFFECT_SOUND.bubble_remove:
                {
                    StartCoroutine(this.CorDelayShot(SE_bubble_remove));
                }
                break;

            case EFFECT_SOUND.chage_color:
                {
                    SoundSource.PlayOneShot(SE_Chage_Color);
                }
                break;

            case EFFECT_SOUND.ghost_block:
                {
                    SoundSource.PlayOneShot(SE_ghost_block);
                }
                break;

            case EFFECT_SOUND.ghost_defence:
                {
                    SoundSource.PlayOneShot(SE_ghost_defence);
                }
                break;

            case EFFECT_SOUND.ghost_move:
                {
                    SoundSource.PlayOneShot(SE_ghost_move);
                }
                break;

            case EFFECT_SOUND.ghost_remove:
                {
                    SoundSource.PlayOneShot(SE_ghost_remove);
                }
                break;

            case EFFECT_SOUND.fx_bim:
                {
                    SoundSource.PlayOneShot(SE_fxBim);
                }
                break;

            case EFFECT_SOUND.block_fill:
                {
                    SoundSource.PlayOneShot(SE_block_fill);
                }
                break;

            case EFFECT_SOUND.voice_redyGo:
                {
                    // Voice lines pass through one shared gate, so of two different voices
                    // requested within 0.1 s only the first is heard.
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_redyGo));
                }
                break;

            case EFFECT_SOUND.voice_gameClear:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_gameClear));
                }
                break;

            case EFFECT_SOUND.voice_gameOver:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_gameOver));
                }
                break;

            case EFFECT_SOUND.voice_nice:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_nice));
                }
                break;

            case EFFECT_SOUND.voice_good:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_good));
                }
                break;

            case EFFECT_SOUND.voice_Great:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_Great));
                }
                break;

            case EFFECT_SOUND.voice_Excellent:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_Excellent));
                }
                break;

            case EFFECT_SOUND.voice_Brilliant:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_Brilliant));
                }
                break;

            case EFFECT_SOUND.voice_only5:
                {
                    // Only this voice uses the second voice gate, so it is not blocked by the
                    // other voices.
                    StartCoroutine(this.CorVoiceDelayShot2(SE_voice_only5));
                }
                break;

            case EFFECT_SOUND.voice_only10:
                {
                    StartCoroutine(this.CorVoiceDelayShot(SE_voice_only10));
                }
                break;

            case EFFECT_SOUND.voice_boss_Attack:
                {
                    StartCoroutine(this.CorBossVoice(SE_voice_boss_Attack));
                }
                break;

            case EFFECT_SOUND.voice_boss_Damage:
                {
                    StartCoroutine(this.CorBossVoice(SE_voice_boss_Damage));
                }
                break;

            case EFFECT_SOUND.voice_boss_Win:
                {
                    StartCoroutine(this.CorBossVoice(SE_voice_boss_Win));
                }
                break;

            case EFFECT_SOUND.voice_boss_Jibe:
                {
                    // Plays directly, bypassing the boss voice gate.
                    SoundSource.PlayOneShot(SE_voice_boss_Jibe);
                }
                break;

            case EFFECT_SOUND.Boss_skill:
                {
                    StartCoroutine(this.CorBossVoice(SE_Boss_skill));
                }
                break;

            // Block and ball damage each have their own 0.01 s gate.
            case EFFECT_SOUND.BossBlock:
                {
                    StartCoroutine(this.CorBossBlock(SE_BossDamageBlock));
                }
                break;

            case EFFECT_SOUND.BossBall:
                {
                    StartCoroutine(this.CorBossBall(SE_BossDamageBall));
                }
                break;
            case EFFECT_SOUND.BlockMana:
                {
					StartCoroutine(this.CorBlockMana(SE_FlyBlockMana));
                }
                break;

            case EFFECT_SOUND.Star_Boom:
                {
                    SoundSource.PlayOneShot(SE_Star_Boom);
                }
                break;

            case EFFECT_SOUND.mBossActtackFrog:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossActtackFrog));
                }
                break;

            case EFFECT_SOUND.mBossDamageFrog:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossDamageFrog));
                }
                break;

            case EFFECT_SOUND.mBossActtackBubble:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossActtackBubble));
                }
                break;

            case EFFECT_SOUND.mBossDamageBubble:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossDamageBubble));
                }
                break;

            case EFFECT_SOUND.mBossActtackMud:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossActtackMud));
                }
                break;

            case EFFECT_SOUND.mBossDamageMud:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossDamageMud));
                }
                break;

            case EFFECT_SOUND.mBossActtackFlower:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossActtackFlower));
                }
                break;

            case EFFECT_SOUND.mBossDamageFlower:
                {
                    StartCoroutine(this.CormBossVoice(SE_mBossDamageFlower));
                }
                break;

            case EFFECT_SOUND.Star_Mission:
                {
                    StartCoroutine(this.CorStarMission(SE_Star_Mission));
                }
                break;
            case EFFECT_SOUND.SE_Mana_FUll:
                {
                    SoundSource.PlayOneShot(SE_Mana_FUll);
                }
                break;

            case EFFECT_SOUND.SE_ITEM_Clear:
                {
                    SoundSource.PlayOneShot(SE_ITEM_Clear);
                }
                break;

            case EFFECT_SOUND.SE_ITEM_Hammer:
                {
                    SoundSource.PlayOneShot(SE_ITEM_Hammer);
                }
                break;

            case EFFECT_SOUND.SE_ITEM_Color:
                {
                    SoundSource.PlayOneShot(SE_ITEM_Color);
                }
                break;

            case EFFECT_SOUND.SE_ITEM_Hold:
                {
                    SoundSource.PlayOneShot(SE_ITEM_Hold);
                }
                break;

            case EFFECT_SOUND.SE_Block_Screat:
                {
					StartCoroutine(this.CorDelayShot(SE_Block_Secret));
                }
                break;
            case EFFECT_SOUND.SE_Block_coin:
                {
                    // Coin sounds have their own gate, unlike the block effects that share
                    // CorDelayShot.
                    StartCoroutine(this.CorStarCoin(SE_Block_coin));
                }
                break;

            case EFFECT_SOUND.SE_Block_SetBoom:
                {
                    SoundSource.PlayOneShot(SE_Block_Set);
                }
                break;
        }
    }



    /// <summary>
    /// Plays the current combo clip before checking the gate, so every call is heard, but only the
    /// first call in each 0.1 s window advances indexCombos and zeroes bossDamageFlyDelayTime on
    /// CGameManager. With four clips and index 0, a call plays clip 0, a call 0.05 s later plays
    /// clip 0 again, and after 0.1 s the index is 1; after clip 3 the index wraps to 0. isSoundPlay
    /// false skips the sound but keeps the advancing.
    /// </summary>
    IEnumerator PlayCombos(bool isSoundPlay = true)
    {
        if (this.indexCombos >= 0 && isSoundPlay)
        {
            this.SoundSource.PlayOneShot(this.SE_Combos[this.indexCombos]);
        }

        if (isPlayCombo) yield break;
        this.isPlayCombo = true;
        yield return new WaitForSeconds(0.1f);
        this.isPlayCombo = false;
        this.indexCombos++;
        // Reached only by the call that took the gate, after its wait.
        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime = 0f;
        if (this.indexCombos >= this.SE_Combos.Length)
        {
            this.indexCombos = 0;
        }
        yield return 0;

    }

    /// <summary>
    /// Gate pattern shared by every Cor method below: leave if the flag is closed, close it, play,
    /// wait, reopen. This one uses isWaterLanding and a 0.1 s window.
    /// </summary>
    IEnumerator CorWaterLandingSound(AudioClip SE_Clip)
    {
        if (!isWaterLanding) yield break;
        isWaterLanding = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isWaterLanding = true;
    }

	/// <summary>
	/// Shared by the block maker, storm skill and honey block crush effects, so they suppress each
	/// other for 0.1 s.
	/// </summary>
	IEnumerator CorBlockCrushSound(AudioClip SE_Clip)
	{
		if (!isBlockCrush) yield break;
		isBlockCrush = false;
		this.SoundSource.PlayOneShot(SE_Clip);
		yield return new WaitForSeconds(0.1f);
		isBlockCrush = true;
	}

    /// <summary>
    /// Same gate pattern on isPlayLanding with a 0.1 s window.
    /// </summary>
    IEnumerator PlayLanding()
    {
        
        if (!isPlayLanding) yield break;
        isPlayLanding = false;
        this.SoundSource.PlayOneShot(this.SE_Landing);
        yield return new WaitForSeconds(0.1f);
        isPlayLanding = true;

    }

    /// <summary>
    /// 0.01 s window. WaitForSeconds resumes no earlier than a later frame, so this at least merges
    /// requests made in the same frame.
    /// </summary>
    IEnumerator CorDelayShot(AudioClip SE_Clip)
    {
        if (!isDelayShot) yield break;
        isDelayShot = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isDelayShot = true;

    }

    IEnumerator CorFlyStarDelayShot(AudioClip SE_Clip)
    {
        if (!isFlyStarDelayShot) yield break;
        isFlyStarDelayShot = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isFlyStarDelayShot = true;

    }

    IEnumerator CorVoiceDelayShot(AudioClip SE_Clip)
    {
        if (!isVoiceDelayShot) yield break;
        isVoiceDelayShot = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isVoiceDelayShot = true;
    }

    IEnumerator CorVoiceDelayShot2(AudioClip SE_Clip)
    {
        if (!isVoiceDelayShot2) yield break;
        isVoiceDelayShot2 = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isVoiceDelayShot2 = true;
    }

    /// <summary>
    /// Shared by boss attack, damage, win and skill sounds, with a 0.01 s window.
    /// </summary>
    IEnumerator CorBossVoice(AudioClip SE_Clip)
    {
        if (!isBossVoice) yield break;
        isBossVoice = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBossVoice = true;
    }

    IEnumerator CorBossBlock(AudioClip SE_Clip)
    {
        if (!isBossBlock) yield break;
        isBossBlock = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBossBlock = true;
    }

    IEnumerator CorBossBall(AudioClip SE_Clip)
    {
        if (!isBossBall) yield break;
        isBossBall = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBossBall = true;
    }

    /// <summary>
    /// 0.01 s gate for the mana fly sound.
    /// </summary>
    IEnumerator CorBlockMana(AudioClip SE_Clip)
    {
        if (!isBlockMana) yield break;
        isBlockMana = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isBlockMana = true;
    }

    /// <summary>
    /// One gate for all eight attack and damage clips of the mBoss variants.
    /// </summary>
    IEnumerator CormBossVoice(AudioClip SE_Clip)
    {
        if (!ismBossVoice) yield break;
        ismBossVoice = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        ismBossVoice = true;
    }

    /// <summary>
    /// 0.01 s gate for the star mission sound.
    /// </summary>
    IEnumerator CorStarMission(AudioClip SE_Clip)
    {
        if (!isStarMission) yield break;
        isStarMission = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isStarMission = true;
    }

    IEnumerator CorStarCoin(AudioClip SE_Clip)
    {
        if (!isStarCoin) yield break;
        isStarCoin = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.01f);
        isStarCoin = true;
    }

    /// <summary>
    /// 0.1 s gate for block left and right moves.
    /// </summary>
    IEnumerator CorStarLeftRight(AudioClip SE_Clip)
    {
        if (!isStarLeftRight) yield break;
        isStarLeftRight = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isStarLeftRight = true;
    }

    /// <summary>
    /// Receives the clip already chosen by index, so one gate covers every bear clip.
    /// </summary>
    IEnumerator CorStartBear(AudioClip SE_Clip)
    {
        if (!isStartBear) yield break;
        isStartBear = false;
        this.SoundSource.PlayOneShot(SE_Clip);
        yield return new WaitForSeconds(0.1f);
        isStartBear = true;
    }

}
