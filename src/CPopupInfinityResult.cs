/*
 * Builds and animates the result popup shown after an endless-mode run. Init_Popup fills the
 * labels from the game record and the file manager's scores. It picks either a new-record board or
 * a comparison board, then slides the main board in. When that slide finishes, Start_Effect hides
 * the top UI and, on a new record, plays staggered Spine effects. The close and restart buttons
 * both slide the board out, and that tween's finish calls Destroy_Popup, which passes _bReStart to
 * the main scene manager, so the flag must be set before Move_LargeBoard(true).
 */
using System.Collections;
using UnityEngine;

public class CPopupInfinityResult : CBasePopup {
    

    public UGUI_CustomText		m_UITextTitle;
    public UGUI_CustomText		m_UITextDescription;
    public GameObject			m_ObjNewMaxBoard;			//최고 기록 보드
    public UGUI_CustomText		m_UITextScoreTitle;
    public UGUI_CustomText		m_UITextScore;
    public GameObject			m_ObjNoMaxBoard;
    public UGUI_CustomText		m_UITextNoMaxScoreTitle;
    public UGUI_CustomText		m_UITextMaxScore;
    public UGUI_CustomText		m_UITextNowScore;
    public UGUI_CustomText		m_UITextButtonText;
    public GameObject			m_ObjLevelBoard;
    public UGUI_CustomText		m_UITextLevel;
    public UGUI_CustomText		m_UITextLevelText;
    public GameObject			m_ObjComboBoard;
    public UGUI_CustomText		m_UITextCombo;
    public UGUI_CustomText		m_UITextComboText;
    public GameObject			m_ObjAllScoreBoard;
    public UGUI_CustomText		m_UITextAllScore;
    public UGUI_CustomText		m_UITextAllScoreText;

    /// <summary>
    /// Needs at least five entries: indices 0 to 2 play together, and 3 and 4 play 0.5 seconds
    /// later.
    /// </summary>
    public SkeletonAnimation[]	m_SkeEffect;

    /// <summary>
    /// Set by the click handlers just before the slide-out starts, and read by Destroy_Popup when
    /// that tween ends.
    /// </summary>
    private bool				_bReStart = false;
    /// <summary>
    /// Set on the first restart click; nothing in this class clears it, so every later restart
    /// click returns early.
    /// </summary>
    private bool				_bPushButton = false;

    public override void OnInit() { }

    public override void OnRenewal() { }

    public override void Callback_ClosePopup() { }

    public override void OnScreenChange( emOrientation type ) { }

    private void OnDestroy() {
        m_UITextTitle				= null;
        m_UITextDescription			= null;
        m_ObjNewMaxBoard			= null;
        m_UITextScoreTitle			= null;
        m_UITextScore				= null;
        m_ObjNoMaxBoard				= null;
        m_UITextNoMaxScoreTitle		= null;
        m_UITextMaxScore			= null;
        m_UITextNowScore			= null;
        m_UITextButtonText			= null;
        m_ObjLevelBoard				= null;
        m_UITextLevel				= null;
        m_UITextLevelText			= null;
        m_ObjComboBoard				= null;
        m_UITextCombo				= null;
        m_UITextComboText			= null;
        m_ObjAllScoreBoard			= null;
        m_UITextAllScore			= null;
        m_UITextAllScoreText		= null;
    }

    #region Click_Event
    /// <summary>
    /// Clearing the flag makes Destroy_Popup report a plain close rather than a restart.
    /// </summary>
    public void Click_CloseButton() {
        CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );

        _bReStart				= false;
        Move_LargeBoard( true );
    }

    public void Click_ReStartButton() {
        CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.StartButton_Click );//연속해서 더블클릭이 되어 체크함.
        if( !_bPushButton ) {
            _bPushButton			= true;
        }
        else {
            return;
        }

        _bReStart				= true;
        Move_LargeBoard( true );
    }

    /// <summary>
    /// Called by name from the slide-out tween's finish event, so renaming this method silently
    /// breaks the close path.
    /// </summary>
    private void Destroy_Popup() {
        if( SingletonNotCreate<CGameUITopManager>.Instance != null ) {
            SingletonNotCreate<CGameUITopManager>.Instance.Move_UI( true );
            SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent( true );
        }
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInfinityResult( _bReStart );
    }

    /// <summary>
    /// Called by name from the slide-in tween's finish event.
    /// </summary>
    private void Start_Effect() {
        if( SingletonNotCreate<CGameUITopManager>.Instance != null ) {
            SingletonNotCreate<CGameUITopManager>.Instance.Move_UI( false );
            SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent( false );
        }

        // Uses the same strict test as Init_Popup, so a score equal to the previous best plays no
        // effect.
        if( CInBlockGame.Instance.m_Record.m_Point > (int)SingletonNotCreate<CFileManger>.Instance.m_lPrevIndunScore ) {
            StartCoroutine( CorStart_Effect() );
        }
    }

    private IEnumerator CorStart_Effect() {
        m_SkeEffect[0].state.SetAnimation( 0, "effect", false );
        m_SkeEffect[1].state.SetAnimation( 0, "effect", false );
        m_SkeEffect[2].state.SetAnimation( 0, "effect", false );

        CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Gift );

        yield return new WaitForSeconds( 0.5f);

        m_SkeEffect[3].state.SetAnimation( 0, "effect", false );
        m_SkeEffect[4].state.SetAnimation( 0, "effect", false );
    }
    #endregion

    /// <summary>
    /// Both directions tween from x=-1500 to x=0, and the curve alone sets the direction. Position
    /// is from + (to - from) * curve value.
    /// </summary>
    public void Move_LargeBoard( bool isClose ) {
        if( !isClose ) {
            transform.localPosition = Vector3.zero;

            TweenPosition tTween			= null;
            // Reusing an existing TweenPosition keeps repeated opens and closes from stacking
            // components; ResetToBeginning then restarts it.
            if( _objMainBoard.GetComponent<TweenPosition>() == null ) {
                tTween						= _objMainBoard.AddComponent<TweenPosition>();
            }
            else {
                tTween						= _objMainBoard.GetComponent<TweenPosition>();
            }
            tTween.ResetToBeginning();
            tTween.from						= new Vector3( -1500f, 0f, 0f );
            tTween.to						= new Vector3( 0f, 0f, 0f );
            tTween.duration					= 0.5f;
            // With this false the tween follows Time.timeScale, so at a time scale of zero the
            // board does not move.
            tTween.ignoreTimeScale			= false;
            // Slide-in curve: at 0 it gives x=-1500; at 0.7 it gives 1.05, so x=75 and the board
            // overshoots; at 1 it settles at x=0.
            tTween.animationCurve			= new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 0.7f, 1.05f, 0, 0 ), new Keyframe( 1f, 1f , 0, 0));

            EventDelegate tEvent			= new EventDelegate();
            // The target method is named by string, so this must match Start_Effect exactly.
            tEvent.Set( this.gameObject.GetComponent<CPopupInfinityResult>(), "Start_Effect" );
            tTween.SetOnFinished( tEvent );

            tTween.Play();
        }
        else {
            TweenPosition tTween			= null;
            if( _objMainBoard.GetComponent<TweenPosition>() == null ) {
                tTween						= _objMainBoard.AddComponent<TweenPosition>();
            }
            else {
                tTween						= _objMainBoard.GetComponent<TweenPosition>();
            }
            tTween.ResetToBeginning();
            tTween.from						= new Vector3( -1500f, 0f, 0f );
            tTween.to						= new Vector3( 0f, 0f, 0f );
            tTween.duration					= 0.5f;
            tTween.ignoreTimeScale			= false;
            // Slide-out curve: it starts at 1 (x=0), bumps to 1.05 (x=75) at 0.3, and ends at 0
            // (x=-1500), sliding the board back off to the left.
            tTween.animationCurve			= new AnimationCurve( new Keyframe( 0, 1, 0, 0 ), new Keyframe( 0.3f, 1.05f, 0, 0 ), new Keyframe( 1f, 0f , 0, 0));

            EventDelegate tEvent			= new EventDelegate();
            tEvent.Set( this.gameObject.GetComponent<CPopupInfinityResult>(), "Destroy_Popup" );
            tTween.SetOnFinished( tEvent );

            tTween.Play();

            // The close sound plays as the slide-out begins, not when the popup is destroyed.
            CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
        }
    }

    public void Init_Popup() {
        // Starting off-screen keeps the board from showing at the centre for a frame before the
        // slide-in tween takes over.
        _objMainBoard.transform.localPosition	= new Vector3( -1500f, 0f, 0f );

        CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupInfinity_Title" );
        CLocalizeManager.LocalizeLabel( m_UITextButtonText, "ID_PopupInfinity_ReStart" );

        // The stored previous score is cast to int before the strict comparison.
        if( CInBlockGame.Instance.m_Record.m_Point > (int)SingletonNotCreate<CFileManger>.Instance.m_lPrevIndunScore ) {//신기록일때
            m_ObjNewMaxBoard.SetActive( true );
            CLocalizeManager.LocalizeLabel( m_UITextDescription, "ID_PopupInfinity_MaxScore" );
            CLocalizeManager.LocalizeLabel( m_UITextScoreTitle, "ID_PopupInfinity_ScoreTitle" );
            // The format "###,##0" gives 1234567 as "1,234,567" and 0 as "0".
            CLocalizeManager.LocalizeLabel( m_UITextScore, "ID_PopupInfinity_Score", CInBlockGame.Instance.m_Record.m_Point.ToString( "###,##0" ) );
        }
        else {//신기록이 아닐때
            m_ObjNoMaxBoard.SetActive( true );
            CLocalizeManager.LocalizeLabel( m_UITextDescription, "ID_PopupInfinity_NoMaxScore" );
            // The score-title key depends on the login state.
            if( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin ) {//로그인 되어있을 때
                CLocalizeManager.LocalizeLabel( m_UITextNoMaxScoreTitle, "ID_PopupInfinity_KakaoScoreTitle" );
            }
            else {//로그인 되어있지 않을 때
                CLocalizeManager.LocalizeLabel( m_UITextNoMaxScoreTitle, "ID_PopupInfinity_ScoreTitle" );
            }
            // The best value shown here comes from m_lIndunScore, which is not the
            // m_lPrevIndunScore used in the new-record test.
            CLocalizeManager.LocalizeLabel( m_UITextMaxScore, "ID_PopupInfinity_MaxScore", SingletonNotCreate<CFileManger>.Instance.m_lIndunScore.ToString( "###,##0" ) );
            CLocalizeManager.LocalizeLabel( m_UITextNowScore, "ID_PopupInfinity_NowScore", CInBlockGame.Instance.m_Record.m_Point.ToString( "###,##0" ) );
        }

        // Appending string.Empty turns the numeric level into the label argument; the combo count
        // below is converted the same way.
        CLocalizeManager.LocalizeLabel( m_UITextLevel, "ID_InfinityResult_Level", CInBlockGame.Instance.m_Record.m_ArrivalLev + string.Empty );
        CLocalizeManager.LocalizeLabel( m_UITextLevelText, "ID_InfinityResult_LevelText" );
        CLocalizeManager.LocalizeLabel( m_UITextCombo, "ID_InfinityResult_Combo", CInBlockGame.Instance.m_Record.m_BestComboCount + string.Empty );
        CLocalizeManager.LocalizeLabel( m_UITextComboText, "ID_InfinityResult_ComboText" );

        if( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin ) {//로그인 되어있을 때
            CLocalizeManager.LocalizeLabel( m_UITextAllScore, "ID_InfinityResult_AllScore", SingletonNotCreate<CFileManger>.Instance.m_lAllScore.ToString( "###,##0" ) );
            CLocalizeManager.LocalizeLabel( m_UITextAllScoreText, "ID_InfinityResult_AllScoreText" );
        }
        else {//로그인 되어있지 않을 때
            // Without login the total-score board is hidden, and the level and combo boards move
            // to y=-10 and y=-120 to fill the gap.
            m_ObjLevelBoard.transform.localPosition		= new Vector3( 0f, -10f, 0f );
            m_ObjComboBoard.transform.localPosition		= new Vector3( 0f, -120f, 0f );
            m_ObjAllScoreBoard.SetActive( false );
        }

        // The slide-in runs last, only after every label has been filled.
        Move_LargeBoard( false );
    }
}
