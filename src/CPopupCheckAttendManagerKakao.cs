/*
 * Shows a daily attendance reward popup. Init_Popup parks the main board off-screen to the left,
 * fills the description and button text, looks up attendance item data for the given number, and
 * turns on block markers based on the attendance count held by CMainSceneManager. Move_LargeBoard
 * slides the board in or out with a tween. Both the closing tween and the OK button end in
 * Destroy_Popup, which asks CMainSceneManager to remove the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPopupCheckAttendManagerKakao : CBasePopup
{
    public GameObject[] m_ItemList;
    public GameObject[] m_ItemBlock;
    public GameObject[] m_ItemCheck;
    public UGUI_CustomText[] m_UITextCount;
    public UGUI_CustomText[] m_UITextName;
    public PackerSpriteChanger[] m_PSCItem;
    public UGUI_CustomText m_UITextDesc;
    public UGUI_CustomText m_UITextButton;

    /// <summary>
    /// Replaced by the lookup in Init_Popup.
    /// </summary>
    private CFileManger.mcd_AttendItem Data_AttendItem = new CFileManger.mcd_AttendItem();

    public override void OnInit()
    {

    }

    public override void OnRenewal()
    {

    }

    public override void Callback_ClosePopup()
    {

    }

    public override void OnScreenChange(emOrientation type)
    {

    }

    void Awake()
    {




    }

    string GetItemImgName(int _itemIndex)
    {
        // Maps a few item indexes to sprite names; any other index yields null, so callers get no
        // image name for it.
        switch (_itemIndex)
        {
            case 501:
                return "i_shop_ruby_1";
            case 503:
                return "i_life_message";
            case 151:
                return "i_game_item_2";
            case 152:
                return "i_game_item_1";
            case 153:
                return "i_game_item_0";
            case 154:
                return "i_game_item_6";
        }
        return null;
    }

    void OnDestroy()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            transform.localPosition = Vector3.zero;

            TweenPosition tweenP = null;
            // Reuses a TweenPosition already on the board, so repeated opens do not stack
            // components.
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenP = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenP = _objMainBoard.GetComponent<TweenPosition>();
            }
            // Rewinds the tween so it replays from its start even after it has already run.
            tweenP.ResetToBeginning();

            tweenP.from = new Vector3(-1000.0f, 0.0f, 0.0f);
            tweenP.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenP.duration = 0.5f;
            tweenP.ignoreTimeScale = false;
            // The curve rises past 1 at 70% of the half second, so the board overshoots its
            // resting x of 0 slightly before settling.
            tweenP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0, 0), new Keyframe(0.7f, 1.05f, 0, 0), new Keyframe(1, 1, 0, 0));
           
            tweenP.Play();
        }
        else
        {
            TweenPosition tweenP = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenP = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenP = _objMainBoard.GetComponent<TweenPosition>();
            }
            tweenP.ResetToBeginning();

            tweenP.from = new Vector3(-1000.0f, 0.0f, 0.0f);
            tweenP.to = new Vector3(0.0f, 0.0f, 0.0f);
            tweenP.duration = 0.5f;
            tweenP.ignoreTimeScale = false;
            // This curve is reversed. It starts at 1, with the board resting at x 0, bumps past
            // that at 30%, and ends at 0, which places the board back at x -1000.
            tweenP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1f, 0, 0), new Keyframe(0.3f, 1.05f, 0, 0), new Keyframe(1, 0, 0, 0));

            EventDelegate ee = new EventDelegate();
            // The callback is bound by method name, so renaming Destroy_Popup requires changing
            // this string too.
            ee.Set(base.gameObject.GetComponent<CPopupCheckAttendManagerKakao>(), "Destroy_Popup");//(Callback)
            tweenP.SetOnFinished(ee);

            tweenP.Play();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    public void OnClickOkButton()
    {
        // Removes the popup at once, without the closing slide.
        Destroy_Popup();
    }

    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAttend();
    }

    public void Init_Popup(int nItemNum)
    {
        // Matches the tween's from value, so the board starts hidden to the left.
        _objMainBoard.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);

        CLocalizeManager.LocalizeLabel("하루에 한 번 접속 시\n보상을 받을 수 있습니다.", m_UITextDesc);
        CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupCheckAttend_OK");

        Data_AttendItem = SingletonNotCreate<CFileManger>.Instance.GetListAttendItem(nItemNum);

        // Wraps the attendance count over the number of blocks and turns on blocks 0 through the
        // remainder: with 7 blocks and a count of 9, 9 % 7 = 2, so blocks 0, 1 and 2 are shown.
        for (int i = 0; i <= SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount % m_ItemBlock.Length; i++)
        {
            // Empty slots in the array are skipped.
            if (m_ItemBlock[i] != null)
            {
                m_ItemBlock[i].SetActive(true);
            }
        }
    }
}
