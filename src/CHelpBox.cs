/*
 * Shows a mission help panel at the start of a stage. Init fills the mission text and up to three
 * mission icons from stage data, then hides the panel. ShowCatHelpBox slides the panel in from
 * above. After three seconds, or on an earlier DownCatHelpBox call, the panel slides down, spawns
 * flying mission icons once per Init, and blinks the second text line. _bPlaying makes the down
 * sequence run once per showing. isDownLock adds a wait when dismissal comes during the slide-in.
 * The blink runs on StaticCoroutine so it outlives this panel being deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SimpleJSON;

public class CHelpBox : SingletonNotCreate<CHelpBox> {


    public Transform m_preFlyMission = null;
    public Transform m_preLabelMissionFly = null;

    public Transform m_preRelayMissionFly = null;
    public Transform m_preLabelRelayMissionFly = null;


    public UILabel m_labelMissionEx = null;
    public UILabel m_labelMissionEx1 = null;
    public UILabel m_labelMissionEx2 = null;
    public UILabel m_labelTip = null;

    public UI2DSprite[] m_sprN2DMissonImg;
    public UILabelShadow[] m_labelMissionNum;

    public UILabelShadow m_labelTouch = null;

    public GameObject _objOffsetFace = null;
    GameObject _objPrefabFace = null;

    //상단 애니메이션
    AnimationCurve _acUpToCenter;       //상단 이미지
    AnimationCurve _acCenterToDown;     //가운데 -> 아래로 이동
    Transform _traThis;
    bool _bPlaying;

    /// <summary>
    /// Start and end points of the slide tweens, 1000 units above and below the centre.
    /// </summary>
    Vector3 _vecUpPos = new Vector3(0, 1000, 0);
    Vector3 _vecDownPos = new Vector3(0, -1000, 0);
    public bool m_bPlying
    {
        get { return _bPlaying; }
    }

    public UILabel labelMission;
    Transform traParent = null;

    GameObject _objBG;

    [HideInInspector]
    public Transform traOne;
    public Transform traTwo;
    public Transform traTwo2;

    TweenPosition _tpMoveBox;

    /// <summary>
    /// The slide-in takes 0.5 s, the slide-down 0.3 s (flyTime - 0.2), and CorEndBoxStartPos waits
    /// 0.5 s before hiding.
    /// </summary>
    float flyTime = 0.5f;


    void Start()
    {
        _objBG = transform.FindChild(strObjBg).gameObject;
        // Cached for StopEx2LabelWarring. The curve built next goes 0 → 1.1 at 0.6, dips to 0.9 at
        // 0.7, rises to 1.1 at 0.8 and settles at 1, a bounce shape.
        _traThis = transform;

        //상단 -> 중앙
        _acUpToCenter = new AnimationCurve(
        new Keyframe(0f, 0f, 1f, 0f), new Keyframe(0.3f, 0.2f, 1f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0.0f),
        new Keyframe(0.7f, 0.9f, 1f, 0f), new Keyframe(0.8f, 1.1f, 1f, 0.0f), new Keyframe(1f, 1f, 1f, 0f));


    }

    public IEnumerator CorDestroy()
    {
        yield return 0;
    }

    const string strObjBg = "BG";

    public void Init()
    {
        // Cleared so the next dismissal spawns the flying mission icons again.
        isFlyEnd = false;
        string strColor = "-color-";
        m_labelMissionEx1.text = string.Empty;
        m_labelMissionEx2.text = string.Empty;
        m_labelMissionEx.text = string.Empty;
        JSONArray jsonArrayTemp = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageMissionInfoNowData();
        string[] strMissionArr = null;
        // Uses the stage's own mission text for the current language when the JSON array exists
        // and the language index is in range; otherwise falls back to the localized mission table
        // indexed by stage number.
        if(null != jsonArrayTemp && false == CRule.OutOfRange(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage, jsonArrayTemp.Count))
        {
            // Splits on "-color-": "A -color- B" gives two parts, which are shown on two lines;
            // text without the marker stays one part.
            strMissionArr = Regex.Split(jsonArrayTemp[SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage], @strColor);
        }
        else
        {
            strMissionArr = Regex.Split(Singleton<CLocalizeManager>.Instance.MISSIONTEXTDATA.dataArray[SingletonNotCreate<CStageManger>.Instance.stageNum].Text, @strColor);
        }

        // Two or more parts use the two-line layout. Any parts beyond the second are not shown.
        if (2 <= strMissionArr.Length)
        {
            m_labelMissionEx1.transform.parent.gameObject.SetActive(true);
            m_labelMissionEx2.gameObject.SetActive(true);
            SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_labelMissionEx1, strMissionArr[0].Trim(), Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[413]);
            SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_labelMissionEx2, strMissionArr[1], Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[414]);
        }
        else
        {
            // Single-line layout. Only this branch also turns off the two disappear-block objects.
            m_labelMissionEx.gameObject.SetActive(true);
            SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_labelMissionEx, strMissionArr[0], Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[412]);
            SingletonNotCreate<CUIManager>.Instance.objDisappearBlock_L.SetActive(false);
            SingletonNotCreate<CUIManager>.Instance.objDisappearBlock_P.SetActive(false);
        }
        m_labelTip.text = SingletonNotCreate<CStageManger>.Instance.missionText.Equals("-") ? "-" : SingletonNotCreate<CStageManger>.Instance.missionText;


        // Remembers where the second line sits so InitLabelPosition can put it back after
        // Ex2LabelWarring detaches it.
        traParent = m_labelMissionEx2.transform.parent;
        vecMyLocal = m_labelMissionEx2.transform.localPosition;
        vecMyScale = m_labelMissionEx2.transform.localScale;


        // Three fixed icon slots; slots at or past missonCountMax are hidden. Each slot is wrapped
        // in try so that a failing slot is logged and the rest are still filled.
        for (int i = 0; i < 3; i++)
        {
			
			try {
                if (i < SingletonNotCreate<CGameManager>.Instance.missonCountMax)
			    {
                    m_sprN2DMissonImg[i].transform.parent.gameObject.SetActive(true);
                    m_sprN2DMissonImg[i].gameObject.SetActive(true);
                    m_labelMissionNum[i].gameObject.SetActive(true);

                    // The icon sprite comes from the UI manager's i-th mission entry: its index
                    // selects a mission type, which selects a sprite from sprMission; the count
                    // text is copied from the matching UI label.
                    string strHelpBoxRelayObj = "HelpBoxRelayMission";
                    
                    //i번째의 mission이 무엇인가를 확인한다
                    m_sprN2DMissonImg[i].sprite2D = SingletonNotCreate<CImgManager>.Instance.sprMission[(int)SingletonNotCreate<CGameManager>.Instance.missonTypes[SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_P[i].index]];
                    m_labelMissionNum[i].text = SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[i].text;
    				// Any filled slot 0 or 1 turns off the relay child, so it stays visible only
    				// when no slot is filled.
    				if (i <= 1) {
                        transform.FindChild(strHelpBoxRelayObj).gameObject.SetActive(false);
    				}

                    // On boss stages the count text is replaced by "Boss".
                    if (MyGameInfo.mcd_playInfo.numBossStageType != 0)
                    {
                        m_labelMissionNum[i].text = "Boss";
                    }
			    }
			    else
			    {
                    m_sprN2DMissonImg[i].gameObject.SetActive(false);
                    m_labelMissionNum[i].gameObject.SetActive(false);
			    }
			} catch(System.Exception e) {
				Debug.LogError ("devlog CHelpBox Init e : "+e.Message.ToString ());
			}
        }
		// Init leaves the panel hidden; ShowCatHelpBox makes it visible.
		gameObject.SetActive (false);
    }

    /// <summary>
    /// 도움말 이모티콘 
    /// </summary>
    IEnumerator CorCreatePrefab()
    {
        // Clones the current character face onto the UITop layer under _objOffsetFace;
        // CorEndBoxStartPos destroys the clone.
        GameObject m_objFace = Singleton<MyInfo>.Instance.CurrentCharacterFace;

        if(m_objFace == null)
        {
            yield break;
        }

        _objPrefabFace = CUtil.Clone(m_objFace);
        _objPrefabFace.layer = LayerMask.NameToLayer("UITop");
        CUtil.TransformIdentity(_objOffsetFace.transform, _objPrefabFace.transform);

        yield return 0;
    }

    public void ShowCatHelpBox()
    {
        // Stops a blink still running on StaticCoroutine from the previous dismissal.
        // StopEx2LabelWarring does the actual reset and deactivates the object, which is
        // why SetActive(true) must come after it.
        if (_ienEx2Warring != null)
            SingletonNotCreate<StaticCoroutine>.Instance.StopCoroutine(_ienEx2Warring);
        StopEx2LabelWarring();

        gameObject.SetActive(true);

        // The coroutine runs on this object, so it can only start once the object is active.
        StartCoroutine(CorShowCatHelpBox());
    }

    IEnumerator CorShowCatHelpBox()
    {
        yield return new WaitForEndOfFrame();
        // While set, a dismissal request waits an extra second so the slide-in can finish.
        isDownLock = true;

        // One TweenPosition is added lazily and reused for both directions.
        if (_tpMoveBox == null)
            _tpMoveBox = gameObject.AddComponent<TweenPosition>();

        _tpMoveBox.ResetToBeginning();
        _bPlaying = true;
        _tpMoveBox.from = _vecUpPos;
        _tpMoveBox.to = Vector3.zero;
        _tpMoveBox.duration = flyTime;
        _tpMoveBox.ignoreTimeScale = false;
        _tpMoveBox.method = UITweener.Method.EaseIn;
        _tpMoveBox.Play();

        // After the slide-in, the auto-dismiss timer is started by name so CorDownCatHelpBox can
        // stop it with StopCoroutine(string).
        yield return new WaitForSeconds(flyTime);
        isDownLock = false;
        StartCoroutine(_strCorDownCatHelpBox);
    }



    /// <summary>
    /// Coroutine names for the string overloads; only coroutines started by name can be stopped by
    /// name.
    /// </summary>
    string _strCorDownCatHelpBox = "CorDownCatHelpBoxDelay";
    string _strCorEndBoxStartPos = "CorEndBoxStartPos";
    IEnumerator CorDownCatHelpBoxDelay()
    {
        yield return new WaitForSeconds(3.0f);
        // Only the timed path sets isGameStart; a direct DownCatHelpBox call does not.
        SingletonNotCreate<CGameManager>.Instance.isGameStart = true;
        DownCatHelpBox();
        yield return 0;
    }

    public void DownCatHelpBox()
    {
        // Unity cannot start a coroutine on an inactive object, so calls made while the panel is
        // hidden are ignored.
        if (!gameObject.activeSelf)
        {
            return;
        }

        StartCoroutine(CorDownCatHelpBox());
    }

    IEnumerator CorDownCatHelpBox()
    {
        // _bPlaying is set by the slide-in and cleared here, so repeat calls do nothing until the
        // next showing.
        if (!_bPlaying)
        {
            yield break;
        }

        _bPlaying = false;

        // Stops a pending auto-dismiss so it cannot run the sequence again, and stops any earlier
        // pending hide.
        StopCoroutine(_strCorDownCatHelpBox);
        StopCoroutine(_strCorEndBoxStartPos);

        // A dismissal during the slide-in waits 1 s; there is then always a 0.1 s wait.
        if (isDownLock)
        {
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(0.1f);

        // Blinks only when the two-line layout is used. The enumerator is kept so ShowCatHelpBox
        // can stop it.
        if (!string.IsNullOrEmpty(m_labelMissionEx2.text))
        {
            _ienEx2Warring = Ex2LabelWarring();
            SingletonNotCreate<StaticCoroutine>.Instance.StartCoroutine(_ienEx2Warring);
        }

        StartCoroutine(CorFlyMission());

        if (_tpMoveBox == null)
            _tpMoveBox = gameObject.AddComponent<TweenPosition>();

        _tpMoveBox.ResetToBeginning();
        _tpMoveBox.from = Vector3.zero;
        _tpMoveBox.to = _vecDownPos;
        _tpMoveBox.duration = flyTime -0.2f;
        _tpMoveBox.ignoreTimeScale = false;

        _tpMoveBox.Play();


        // Started by name so the stop call above can cancel it on a later pass.
        StartCoroutine("CorEndBoxStartPos");
    }


    void InitLabelPosition()
    {
        m_labelMissionEx2.transform.parent = traParent;
        m_labelMissionEx2.transform.localPosition = vecMyLocal;
        m_labelMissionEx2.transform.localScale = vecMyScale;
        m_labelMissionEx2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores the second line, moves the panel back to the top position, and hides it.
    /// ShowCatHelpBox reactivates it afterwards.
    /// </summary>
    void StopEx2LabelWarring()
    {
        InitLabelPosition();
        _traThis.position = _vecUpPos;
        gameObject.SetActive(false);
    }

    IEnumerator Ex2LabelWarring()
    {

        // Detaching keeps the label alive and visible after the panel hides. Timing: 0.4 s hidden,
        // then 5 on/off cycles of 0.8 s, 4.4 s in all, then a reset.
        m_labelMissionEx2.transform.parent = null;
        m_labelMissionEx2.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < 5; i++)
        {
            m_labelMissionEx2.gameObject.SetActive(true);
            // The saved scale is reapplied each cycle while the label is detached.
            m_labelMissionEx2.transform.localScale = vecMyScale;
            yield return new WaitForSeconds(0.4f);
            m_labelMissionEx2.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.4f);
        }

        StopEx2LabelWarring();
    }




    Vector3 vecMyLocal = Vector3.zero;
    Vector3 vecMyScale = Vector3.one;
    IEnumerator _ienEx2Warring = null;

    bool isDownLock = false;

    bool isFlyEnd = false;
    /// <summary>
    /// Lets other code suppress or re-allow the flying icons.
    /// </summary>
    public bool IsFlyEnd
    {
        get { return isFlyEnd; }
        set { isFlyEnd = value; }
    }
    /// <summary>
    /// For each current mission, spawns a flying icon that starts at the slot icon's position and
    /// uses its sprite. It also spawns a count label, moves the label under the UI top layer, and
    /// makes it follow the icon's "sprMission" child. The icon script gets the label so both refer
    /// to the same text.
    /// </summary>
    IEnumerator CorFlyMission()
    {
        if (isFlyEnd)
        {
            yield break;
        }

        string strSprMission = "sprMission";

        isFlyEnd = true;
        Transform tmpFly = null;
        Transform tmpLabel = null;
        CFlyMissionFromHelpBox scrFlyMission = null;
        CLabelMissionFlyFromHelpBox scrFlyMissionLabel = null;
        for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance.missonCount; ++i)
        {

            tmpFly = null;
            tmpLabel = null;
            tmpFly = Instantiate(m_preFlyMission) as Transform;
            tmpLabel = Instantiate(m_preLabelMissionFly) as Transform;
            scrFlyMission = null;
            scrFlyMission = tmpFly.GetComponent<CFlyMissionFromHelpBox>();
            scrFlyMission.m_nIndex = i;

            scrFlyMission.fromVec = m_sprN2DMissonImg[i].transform.position;
            scrFlyMission.m_srMission.sprite = m_sprN2DMissonImg[i].sprite2D;

            scrFlyMissionLabel = tmpLabel.GetComponent<CLabelMissionFlyFromHelpBox>();
            scrFlyMissionLabel.SetChangeLabelSkin();
            scrFlyMissionLabel.transform.parent = SingletonNotCreate<CUIManager>.Instance.m_traUITop;
            scrFlyMissionLabel.m_labelNum.text = m_labelMissionNum[i].text;
            scrFlyMissionLabel.m_traFollow = tmpFly.FindChild(strSprMission);
            scrFlyMission.m_labelNum = scrFlyMissionLabel.m_labelNum;
        }
        yield return 0;
    }
    /// <summary>
    /// Waits the full 0.5 s, longer than the 0.3 s slide-down, so the panel is off screen before it
    /// is hidden.
    /// </summary>
    IEnumerator CorEndBoxStartPos()
    {
        yield return new WaitForSeconds(flyTime);
        if (_objPrefabFace != null)
            Destroy(_objPrefabFace);

        gameObject.SetActive(false);
    }



}
