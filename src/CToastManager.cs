/*
 * Shows one toast at a time: a background and text label fade in, stay for a set time, then fade
 * out. The text is either a string from the caller or a localization key looked up by toast type.
 * The three ShowTip overloads all start CorShowTip, and m_bShowing drops any request made while a
 * toast is up; requests are not queued. The mana-full and magic-cancel types also block game
 * touch, play a Spine tutorial animation and show a button, then wait for OnClickOk before fading
 * out. ChageDisplay separately moves the mana-down object to a UI anchor that depends on
 * orientation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class CToastManager : SingletonNotCreate<CToastManager>  
{
    public enum emToastType
    {
        emToastTypeNone = 0,                                //직접 텍스트로
        emToastTypeColorSprayText = 5,                      //컬러스프레이
        emToastTypeHammerText = 7,                          //망치
        emToastTypeButterFlyText = 9,                       //변신유지아이템
        emToastTypeMagicCancelText=60,                      //마법으로,
        emToastTypeTouchHelp=277,                           //죄어서 버리자
        emToastTypeManaFull=278,                            //마나가 꽉찻어요
        /// <summary>
        /// SIZE is 6, the number of types other than None that InitLocalizeName maps; it is not the
        /// highest value.
        /// </summary>
        SIZE = 6,
    };
    public enum emToastPos
    {
        emToastPosTop,
        emToastPosCenter,
        emToastPosBottom,
        SIZE,
    };

    [HideInInspector]
    public bool                         m_bShowing;
    public UILabel                      m_labelNButton;
    public GameObject                   m_objNBg;
    public UILabel                      m_labelNEx;
    /// <summary>
    /// Keyed by the int value of emToastType; Start fills it. A type with no entry here, such as
    /// None with null text, makes the lookup in CorShowTip throw.
    /// </summary>
    public Dictionary<int, string>      _dicLocalizeName                = new Dictionary<int, string>();

    public GameObject                   m_objManaDown;
    public SkeletonAnimation            m_objManaDownAni;
    /// <summary>
    /// Loaded on first use in CorShowTip and released in OnDisable, so each enable cycle loads it
    /// again.
    /// </summary>
    private SkeletonDataAsset           m_objManaDownAniAsset;
    private Transform                   _traMy;
    /// <summary>
    /// Cleared at the start of each toast and set by OnClickOk; both the click wait in CorShowTip
    /// and the CorStartLeftRight loop poll it.
    /// </summary>
    private bool                        _bOk;

    void Start()
    {
        CLocalizeManager.LocalizeLabel(m_labelNButton, "ID_NewEpisode_Confirm");
        _traMy                          = transform;

        InitLocalizeName();
    }

    void OnEnable() 
    {
    }

    void OnDisable()
    {
        //스파인 데이터 해제
        if (m_objManaDownAniAsset)
        {
            // Clearing the cache makes the null check in CorShowTip fetch the skeleton data again
            // next time.
            m_objManaDownAni.skeletonDataAsset  = null;
            m_objManaDownAniAsset               = null;
        }
    }

   void InitLocalizeName()
    {
        _dicLocalizeName.Add((int)emToastType.emToastTypeColorSprayText, "ID_PopupBuyItem_Blocks");
        _dicLocalizeName.Add((int)emToastType.emToastTypeHammerText, "ID_UnlockItem_Choice");
        _dicLocalizeName.Add((int)emToastType.emToastTypeButterFlyText, "ID_PopupBuyItem_SaveBlock");
        _dicLocalizeName.Add((int)emToastType.emToastTypeMagicCancelText, "ID_PopupBuyItem_MagicCancelText");
        _dicLocalizeName.Add((int)emToastType.emToastTypeTouchHelp, "ID_Toast_TouchHelp");
        _dicLocalizeName.Add((int)emToastType.emToastTypeManaFull, "ID_Toast_ManaFull");
    }

    /// <summary>
    /// Defaults to the top position and a 2.5 second display.
    /// </summary>
    public void ShowTip(string strEx, CToastManager.emToastPos _emToastPos=emToastPos.emToastPosTop)
    {
        StartCoroutine(CorShowTip(emToastType.emToastTypeNone, _emToastPos, 2.5f, strEx));
    }


    public void ShowTip(emToastType emType)
    {
        StartCoroutine(CorShowTip(emType, emToastPos.emToastPosTop, 2.5f, null));
    }
    
    public void ShowTip(emToastType emType, emToastPos emPos, float fShowTime)
    {
        StartCoroutine(CorShowTip(emType, emPos, fShowTime, null));
    }

    IEnumerator CorShowTip(emToastType emType, emToastPos emPos, float fShowTime, string strEx)
    {
        // A call while a toast is showing is silently dropped.
        if (m_bShowing) yield break;

        m_bShowing = true;


        _bOk = false;
        // Hides the animation and button first, so plain toasts never show what a previous click
        // toast left behind.
        m_objManaDownAni.gameObject.SetActive(false);
        m_labelNButton.transform.parent.gameObject.SetActive(false);
        if (emType == emToastType.emToastTypeManaFull || emType == emToastType.emToastTypeMagicCancelText)
        {//마나가 꽉찼을때,,
            SingletonNotCreate<CGameManager>.Instance.canTouch = false;

            //스파인 초기화
            if(m_objManaDownAniAsset == null)
                m_objManaDownAniAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_tutorial");

            m_objManaDownAni.gameObject.SetActive(true);
            m_objManaDownAni.skeletonDataAsset = m_objManaDownAniAsset;
            // Rebuilds the skeleton from the newly assigned data before its state is used below.
            m_objManaDownAni.Reset();

            if (emType == emToastType.emToastTypeManaFull)
                m_objManaDownAni.state.SetAnimation(0, "touch", true);
            else if (emType == emToastType.emToastTypeMagicCancelText)
                StartCoroutine(CorStartLeftRight());

            m_labelNButton.transform.parent.gameObject.SetActive(true);
        }
       


        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);

        // Local y is 190 for Top, 0 for Center and -280 for Bottom; SIZE matches no case and keeps
        // the last position.
        switch (emPos)
        {
            case emToastPos.emToastPosTop:
                _traMy.localPosition = new Vector3(0, 190, 0);
                break;
            case emToastPos.emToastPosCenter:
                _traMy.localPosition = new Vector3(0, 0, 0);
                break;
            case emToastPos.emToastPosBottom:
                _traMy.localPosition = new Vector3(0, -280, 0);
                break;
        }

        m_labelNEx.gameObject.SetActive(true);
        m_objNBg.gameObject.SetActive(true);

        if (strEx == null) //타입으로 텍스트
        {
            m_labelNEx.text = CLocalizeManager.GetLocalizeText(_dicLocalizeName[(int)emType]);
        }
        else              //직접 텍스트를 넣어주는 경우
        {
            m_labelNEx.text = strEx;
        }

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
        {
            CFileManger.mcd_AssetBundle tmpAssetBundle = SingletonNotCreate<CFileManger>.Instance.GetAssetBungle();
            if (tmpAssetBundle != null)
            {
                if(tmpAssetBundle.iFontVer > 0)
                    m_labelNEx.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
            }
        }
        m_labelNEx.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;


        TweenAlpha.Begin(m_objNBg.gameObject, 0.2f, 1f);
        TweenAlpha.Begin(m_labelNEx.gameObject, 0.2f, 1f);

        if (emType == emToastType.emToastTypeManaFull || emType == emToastType.emToastTypeMagicCancelText)
        {//마나가 꽉찼을때,,
            // Once the button is clicked, the toast fades out almost at once: about 0.01 + 0.2
            // seconds.
            fShowTime = 0.01f;

            // Yields one frame at a time until OnClickOk; game touch is restored only after that.
            while (!_bOk)
                yield return 0;

            m_objManaDownAni.gameObject.SetActive(false);
            m_labelNButton.transform.parent.gameObject.SetActive(false);
            SingletonNotCreate<CGameManager>.Instance.canTouch = true;
        }
        
        yield return new WaitForSeconds(fShowTime);

        TweenAlpha.Begin(m_objNBg.gameObject, 0.2f, 0f);
        TweenAlpha.Begin(m_labelNEx.gameObject, 0.2f, 0f);

        // Waits for the 0.2 second fade-out to finish before the objects are deactivated.
        yield return new WaitForSeconds(0.2f);

        m_labelNEx.gameObject.SetActive(false);
        m_objNBg.gameObject.SetActive(false);

        // Only now can the next ShowTip call show a toast.
        m_bShowing = false;

        yield return 0;
    }

    /// <summary>
    /// Switches between arrow_left and arrow_right, holding each for its animation's EndTime. _bOk
    /// is checked only after both halves, so after a click it may run up to one more cycle.
    /// </summary>
    IEnumerator CorStartLeftRight()
    {
        while (!_bOk)
        {
            m_objManaDownAni.state.SetAnimation(0, "arrow_left", true);
            // GetCurrent(0) returns the entry just set on track 0, so the wait equals that
            // animation's length.
            yield return new WaitForSeconds(m_objManaDownAni.state.GetCurrent(0).EndTime);

            m_objManaDownAni.state.SetAnimation(0, "arrow_right", true);
            yield return new WaitForSeconds(m_objManaDownAni.state.GetCurrent(0).EndTime);
        }
    }

    public void ChageDisplay()
    {
        StartCoroutine(CorChageDisplay());
    }

    IEnumerator CorChageDisplay()
    {
        // Waits until the frame ends so the anchor transforms show the current layout before they
        // are read.
        yield return new WaitForEndOfFrame();

        if (m_objManaDown.activeSelf)
        {
            Vector3 tmpVec = Vector3.zero;
            // Uses the landscape or portrait anchor, then maps its UI-camera position into
            // main-camera space.
            if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
                tmpVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.traPosCBB_L.position);
            else
                tmpVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.traPosCBB_P.position);

            // Moves the object 0.45 units up and 0.45 units left of the converted anchor.
            tmpVec.y += 0.45f;
            tmpVec.x -= 0.45f;

            m_objManaDown.transform.position = tmpVec;
        }
    }

    /// <summary>
    /// Called by the toast's button; ends both the click wait and the arrow loop.
    /// </summary>
    public void OnClickOk()
    {
        _bOk = true;
    }
}
