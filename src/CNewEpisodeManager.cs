/*
 * Shows the popup that announces either a newly opened episode or a completed one, and manages its
 * slide-in, slide-out and teardown. Init_Popup must run first: it stores the popup type, picks the
 * labels, buttons and boss or character art from the player's highest stage, and then starts
 * Move_LargeBoard(false) to slide the board in. The Ok and Go buttons start Move_LargeBoard(true).
 * That slides the board out, and when the tween finishes it calls Destroy_Popup or Destroy_Popup2
 * by name, which hand control back to CMainSceneManager. The Boast button sends a Kakao message
 * instead of closing. The popup type, the boast flag and the episode index are kept in fields
 * between these calls because the close path reads them later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup component for the new-episode and episode-complete board; most of its work happens in
/// Init_Popup and in the tween-driven close path of Move_LargeBoard.
/// </summary>
public class CNewEpisodeManager : CBasePopup {
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDesc;
	public UGUI_CustomText m_UITextButtonOk;
	public UGUI_CustomText m_UITextButtonBoast;
	
	public PackerSpriteChanger m_PSCBoss;
	public PackerSpriteChanger m_PSCKebin;
	
	public GameObject m_ObjButtonOk;
	public GameObject m_ObjButtonBoast;
	public GameObject m_ObjButtonClose;
	
	/// <summary>
	/// Gate for Click_Button: touches are ignored unless this is true.
	/// </summary>
	bool m_bTouch;

    /// <summary>
    /// Chosen once in Init_Popup; it decides the button layout and the art, and whether closing
    /// ends in Destroy_Popup or Destroy_Popup2.
    /// </summary>
    Map_Define.emPopupNewEpisodeType m_PopupType;
	/// <summary>
	/// Episode number shown by the popup; Destroy_Popup2 passes it on when the result popup is torn
	/// down.
	/// </summary>
	private int m_nEpisodeIndex;
	/// <summary>
	/// Set by the Ok and Boast handlers and forwarded to CMainSceneManager by Destroy_Popup, so the
	/// close path knows which button started it.
	/// </summary>
	bool _bBoast;

    //보상
    public PackerSpriteChanger m_PSCRewardItem;
	public UGUI_CustomText m_UIText_RewardCount;
    /// <summary>
    /// Init_Popup only ever hides this: when the player is logged in to Facebook on a new-episode
    /// popup.
    /// </summary>
    public GameObject m_ObjReward;    //보상 받을 수 있을 때

	/// <summary>
	/// The CBasePopup hooks below are empty; all setup is done in Init_Popup.
	/// </summary>
	public override void OnInit() {
	}
	
	public override void OnRenewal() {
	}
	
	public override void Callback_ClosePopup() {
	}

	//화면 방향이 바뀌었을 때
	public override void OnScreenChange(emOrientation type) {
	}
	
	void Awake() {
	}
	
	/// <summary>
	/// Drops the serialized references before the base teardown runs; the reward and other fields
	/// are left as they are.
	/// </summary>
	public override void OnDestroy() {
		m_UITextTitle = null;
		m_UITextDesc = null;
		m_UITextButtonOk = null;
		m_UITextButtonBoast = null;

		m_PSCBoss = null;
		m_PSCKebin = null;

		m_ObjButtonOk = null;
		m_ObjButtonBoast = null;
		m_ObjButtonClose = null;
		
		base.OnDestroy();
	}
	
	//팝업의 오류처리를 위해 완료로 빼줌
	public void Click_ButtonOk() {
		// Both guards return before any sound or state change, so a blocked touch has no effect at
		// all.
		if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null) return; //테마 다운로드 팝업이 켜져 있다면 버튼 터치 불가능
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup) return;    //다른 팝업이 올라오는 동안 팝업 터치 안되게 막기

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Only a new-episode popup clears the map's boss exclamation marker; a completion popup
        // leaves it alone.
        if(m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_New) {
			if(SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation != null)
                SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.SetActive(false);
		}

		// False tells Destroy_Popup, through the tween callback, that the popup closed normally.
		_bBoast = false;
		// Runs the close branch; the actual teardown waits until the slide-out tween finishes.
		StartCoroutine(Move_LargeBoard(true));
	}

	/// <summary>
	/// Shares the Ok handler's guards and marker handling, but does not close the popup: it sends a
	/// boast message and leaves the board on screen.
	/// </summary>
	public void Click_ButtonBoast() {
		if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null) return; //테마 다운로드 팝업이 켜져 있다면 버튼 터치 불가능
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup) return;    //다른 팝업이 올라오는 동안 팝업 터치 안되게 막기

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        if (m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_New) {
			if(SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation != null)
                SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.SetActive(false);
		}

		// Stays true until the popup is later closed through Move_LargeBoard, and is then handed
		// to CMainSceneManager.
		_bBoast = true;

        
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // Shows the scene's loading indicator while the Kakao message coroutine runs.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

		// iStage_max is 1-based, so the list is indexed with iStage_max - 1. If the highest stage
		// belongs to episode 4, the boast is about episode 3. The value is clamped so it never
		// drops below 1.
		int nMaxStageNumAfterClear = CFileManger.mcd_userInfo.iStage_max;	
		int nClearedEpisodeNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStageNumAfterClear - 1].iEpisode_Number - 1; //현재 에피소드갱신후 지난에피소드 값입니다
		if(nClearedEpisodeNum <1) nClearedEpisodeNum = 1;
		
		CFileManger.mcd_FacebookUserInfo mUserInfo = new CFileManger.mcd_FacebookUserInfo();
		// The first two template values are fixed at 0; only the episode number changes per boast.
		SingletonNotCreate<CLoginGlobal>.Instance.Set_Template( ""+0,""+0,""+nClearedEpisodeNum );
		
		// The user info passed here is a fresh, empty mcd_FacebookUserInfo; the boast friend type
		// selects what the login wrapper sends.
		StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao( mUserInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode, false, false) );
	}
	
	/// <summary>
	/// Handler keyed on the clicked object's name; only the object named "Button_Go" does anything,
	/// and it checks m_bTouch, which the Ok and Boast handlers do not.
	/// </summary>
	void Click_Button(GameObject mObj) {
		if(!m_bTouch) return;
		if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null) return; //테마 다운로드 팝업이 켜져 있다면 버튼 터치 불가능
		
		if(mObj.name.Equals("Button_Go")) {
            // Checked only after the name match, so other buttons return without reading this
            // flag.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup) return;    //다른 팝업이 올라오는 동안 팝업 터치
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

            if (m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_New) {
				if(SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation != null)
                    SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.SetActive(false);
			}

			// Unlike Click_ButtonOk, this does not touch _bBoast, so the close callback reads
			// whatever value the field already holds.
			StartCoroutine(Move_LargeBoard(true));
		}
	}

	//Open Graph 새로운 에피소드
	void Show_OpenGraph() {
		// The stage number is taken through CRule.OutOfRangeGetInt and then forced to at least 1,
		// so the list lookup below uses index 0 or more.
		int nStage = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count);
		if(nStage <= 0) nStage = 1;
		int nEpisodeNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStage-1].iEpisode_Number;
		
		// A completion popup sends the episode-clear graph call as a coroutine; a new-episode
		// popup sends the new-episode call directly. Each call happens only when the player is
		// online, and each first resets the wrapper's failure counter.
		if(m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Complete) {
			if(Singleton<MyInfo>.Instance.isOnline) {
				SingletonNotCreate<CLoginWrapper>.Instance.m_nFailCount = 0;
				StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.Send_OpenGraphEpisodeClear(""+nEpisodeNum+"", false));
			}
		} else {
			if(Singleton<MyInfo>.Instance.isOnline) {
				SingletonNotCreate<CLoginWrapper>.Instance.m_nFailCount = 0;
				SingletonNotCreate<CLoginWrapper>.Instance.Send_OpenGraphNewEpisode(""+nEpisodeNum+"");
			}
		}
	}
	
	/// <summary>
	/// Finish callback for a new-episode popup. It is bound by its string name in Move_LargeBoard,
	/// so renaming it breaks that binding silently.
	/// </summary>
	void Destroy_Popup() {
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupNewEpisodeAfterMoveCha(_bBoast);
	}
	
	/// <summary>
	/// Finish callback for a completion popup, also bound by string name. It compares the line
	/// number of the highest stage with the configured stage maximum: at or above it, only this
	/// popup is destroyed; below it, the result popup is torn down too, using m_nEpisodeIndex.
	/// </summary>
	void Destroy_Popup2() {
		int nStageNum = CFileManger.mcd_userInfo.iStage_max;
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].iLine_Number >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage){
			Debug.Log("StageNum >= StageMax ");
            SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupNewEpisode();
		} else {
			Debug.Log("StageNum < StageMax");
            StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupNewEpisodeAndDestroyResultPopup(m_nEpisodeIndex));
		}
	}
	
	/// <summary>
	/// Slides the board in (isClose false) or out (isClose true) with one TweenPosition component
	/// on the main board. The component is added on first use and reused after that.
	/// </summary>
	public IEnumerator Move_LargeBoard(bool isClose) {
		if(!isClose) {
            // Hides the top game UI while the popup is open; the check allows scenes that have no
            // top UI manager.
            if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);

            // Centers the popup root, so the tween offsets below are measured from the middle of
            // the screen.
            GetComponent<Transform>().localPosition = Vector3.zero;
			
			TweenPosition tweenMove = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null ) {
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			} else {
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}

			// Resets the reused tween before it is configured, so an earlier close or open does
			// not leave it part-way through.
			tweenMove.ResetToBeginning();			
			tweenMove.from = new Vector3(0, 2000, 0);
			tweenMove.to = new Vector3(0, 0, 0);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			// The curve scales the from-to lerp. At 0.7 the factor is 1.05, which puts the board
			// at 2000 - 1.05 * 2000 = -100, a 100-unit overshoot below center, before it settles
			// at 0.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

			tweenMove.Play();             
		} else {
			if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null) yield return null; //테마 다운로드 팝업이 켜져 있다면 버튼 터치 불가능
			
			TweenPosition tweenMove = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null ) {
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			} else {
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenMove.ResetToBeginning();
			// Here "from" is the off-screen end: the curve runs from 1 down to 0, so the board
			// starts at 0 and ends at y = -2000.
			tweenMove.from = new Vector3(0, -2000, 0);
			tweenMove.to = new Vector3(0, 0, 0);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			// At 0.3 the factor is 1.05, giving -2000 + 1.05 * 2000 = +100: a small upward bump
			// before the board drops off-screen.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));

			// The callback is built by method name on this component. This is why Destroy_Popup
			// and Destroy_Popup2 need no direct callers.
			EventDelegate mLaegePopup = new EventDelegate();

            if (m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_New) {
				mLaegePopup.Set(this.gameObject.GetComponent<CNewEpisodeManager>(), "Destroy_Popup");
			} else {
				mLaegePopup.Set(this.gameObject.GetComponent<CNewEpisodeManager>(), "Destroy_Popup2");
			}
			
			// Teardown is deferred until the slide-out ends. The map UI and the close sound below
			// start at once, alongside the tween.
			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();	

			SingletonNotCreate<CMapUIManager>.Instance.ShowMapUI();	
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);	//팝업 나가는 사운드
		}
	}
	
	//New Episode
	public void Init_Popup(Map_Define.emPopupNewEpisodeType mType) {
        // Puts the board off-screen at the open tween's start position, so it does not appear at
        // center for a frame before the slide-in.
        _objMainBoard.transform.localPosition = new Vector3(0, 2000, 0);

		// Must be stored before Move_LargeBoard runs, because the close path reads it to choose
		// its callback.
		m_PopupType = mType;
        int nStageNum = CFileManger.mcd_userInfo.iStage_max;
		
		// These default labels are set first; the branches below replace the title and the
		// description.
		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_NewEpisode_NewEpisode");
		CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_NewEpisode_Confirm");
		CLocalizeManager.LocalizeLabel(m_UITextButtonBoast, "ID_NewEpisode_ButtonBoast");

		// With Facebook login, Close and Boast are shown and the reward area is hidden; without
		// it, only Ok is shown. Going offline then forces Ok on and Boast off in every case.
		if(m_PopupType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_New) {
			if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
				m_ObjButtonClose.SetActive(true);
			    m_ObjButtonBoast.SetActive(true);
                m_ObjReward.SetActive(false);
            }
            else {
				m_ObjButtonOk.SetActive(true);
			}
			
			if(!Singleton<MyInfo>.Instance.isOnline) {
				m_ObjButtonOk.SetActive(true);
				m_ObjButtonBoast.SetActive(false);
			}
			
			// The new episode is the episode of the highest unlocked stage.
			m_nEpisodeIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].iEpisode_Number;
			int nColor = m_nEpisodeIndex + (m_nEpisodeIndex - 2);
			CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_NewEpisode_New");

			m_PSCBoss.gameObject.SetActive(true);

			// Each episode uses the face bundle of the boss before it. Episodes 1 and 2 both use
			// bundle 1, episode 3 uses bundle 2, and so on up to episode 11 with bundle 10. Any
			// higher episode falls back to episode 11's art and title. If the bundle is missing,
			// the sprite is left unchanged but the title is still set.
			if(m_nEpisodeIndex == 1) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName1"); //인디언 설산에서만 에피소드명 겹침 눈길 1 로 바꿔줌
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(1, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(1));
                if (mAtlasSpriteBoss != null) {
					// The packer is cleared and reassigned before the reset, so the changer
					// reloads from the new bundle before the sprite name is looked up.
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_1_4");
				}
			} else if(m_nEpisodeIndex == 2) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName2-3");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(1, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(1));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_1_4");
				}
			} else if(m_nEpisodeIndex == 3) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName2-3");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(2, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(2));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_2_1");
				}
			} else if(m_nEpisodeIndex == 4) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName4-5");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(3, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(3));
				if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_3_1");
				}
			} else if(m_nEpisodeIndex == 5) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName4-5");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(4, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(4));
                if (mAtlasSpriteBoss != null ){
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_4_4");
				}
				// Scale is set only for episodes 5, 10 and above 10; every other episode keeps the
				// scale the boss object already has.
				m_PSCBoss.transform.localScale = new Vector3(1.30f, 1.30f, 1.30f);
			} else if(m_nEpisodeIndex == 6) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName6-7");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(5, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(5));
                if (mAtlasSpriteBoss != null){
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_5_4");
				}
			} else if(m_nEpisodeIndex == 7) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName6-7");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(6, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(6));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_6_4");
				}
			} else if(m_nEpisodeIndex == 8) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName8-9");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(7, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(7));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_7_1");
				}
			} else if(m_nEpisodeIndex == 9) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName8-9");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(8, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(8));
                if (mAtlasSpriteBoss != null) {
                    m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_8_1");
				}
			} else if(m_nEpisodeIndex == 10) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName10-11");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(9, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(9));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_9_1");
				}
				m_PSCBoss.transform.localScale = new Vector3(1.30f, 1.30f, 1.30f);
			} else if(m_nEpisodeIndex == 11) {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName10-11");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(10, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(10));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_10_1");
				}
				m_PSCBoss.transform.localScale = new Vector3(1.55f, 1.55f, 1.55f);
			} else {
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_EpisodeName10-11");
				SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(10, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(10));
                if (mAtlasSpriteBoss != null) {
					m_PSCBoss.m_AtlasImagePacker = null;
					m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
					m_PSCBoss.ReSet_AtlasImagePacker();

					m_PSCBoss.SetSprite("c_boss_10_1");
				}
				m_PSCBoss.transform.localScale = new Vector3(1.55f, 1.55f, 1.55f);
			}

			// Resizes the Image to the chosen sprite's pixel size; the scales above are applied on
			// top of that.
			m_PSCBoss.GetComponent<Image>().SetNativeSize();

		} else {
			// A completion popup always shows Ok; Boast stays as the prefab has it unless the
			// player is offline.
			m_ObjButtonOk.SetActive(true);
			
			int nStageNum2 = CFileManger.mcd_userInfo.iStage_max;
			int nLineNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum2-1].iLine_Number;
			if(nLineNum == 16) {
				m_nEpisodeIndex = 1;
                int nColor = m_nEpisodeIndex + (m_nEpisodeIndex - 1);
                string strTxt = string.Format(CLocalizeManager.GetLocalizeText("ID_NewEpisode_EpisodeComplete"), m_nEpisodeIndex);
				SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_UITextTitle, strTxt, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[357] );
			} else {
                m_nEpisodeIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum2 - 2].iEpisode_Number;
                int nColor = m_nEpisodeIndex + (m_nEpisodeIndex - 1);
                string strTxt = string.Format( CLocalizeManager.GetLocalizeText("ID_NewEpisode_EpisodeComplete"), m_nEpisodeIndex );
				SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_UITextTitle, strTxt, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[357] );
			}
			
            // Consumed on read: the flag is cleared at once, so the boss variant of the completion
            // popup appears only once for each time it is set.
            if (SingletonNotCreate<CFileManger>.Instance.m_bIndunBossPopup) {
                SingletonNotCreate<CFileManger>.Instance.m_bIndunBossPopup = false;

                m_PSCBoss.gameObject.SetActive(true);

                // Same bundle and sprite mapping as the new-episode branch, but the title is not
                // changed, and only episode 10 gets a scale (1.30).
                if (m_nEpisodeIndex == 1) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(1, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(1));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_1_4");
                    }
                }
                else if (m_nEpisodeIndex == 2) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(1, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(1));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_1_4");
                    }
                }
                else if (m_nEpisodeIndex == 3) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(2, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(2));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_2_1");
                    }
                }
                else if (m_nEpisodeIndex == 4) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(3, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(3));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_3_1");
                    }
                }
                else if (m_nEpisodeIndex == 5) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(4, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(4));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_4_4");
                    }
                }
                else if (m_nEpisodeIndex == 6) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(5, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(5));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_5_4");
                    }
                }
                else if (m_nEpisodeIndex == 7) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(6, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(6));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_6_4");
                    }
                }
                else if (m_nEpisodeIndex == 8) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(7, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(7));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_7_1");
                    }
                }
                else if (m_nEpisodeIndex == 9) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(8, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(8));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_8_1");
                    }
                }
                else if (m_nEpisodeIndex == 10) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(9, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(9));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_9_1");
                    }
                    m_PSCBoss.transform.localScale = new Vector3(1.30f, 1.30f, 1.30f);
                }
                else if (m_nEpisodeIndex == 11) {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(10, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(10));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_10_1");
                    }
                }
                else {
                    SimpleSpritePacker.SPInstance mAtlasSpriteBoss = Singleton<MyInfo>.Instance.GetBossFaceBundleSPInstance(10, Singleton<MyInfo>.Instance.GetBossFaceBundleIndex(10));
                    if (mAtlasSpriteBoss != null) {
                        m_PSCBoss.m_AtlasImagePacker = null;
                        m_PSCBoss.m_AtlasImagePacker = mAtlasSpriteBoss;
                        m_PSCBoss.ReSet_AtlasImagePacker();

                        m_PSCBoss.SetSprite("c_boss_10_1");
                    }
                }

                // Same native-size step as the new-episode art; this runs only when the boss art
                // was shown.
                m_PSCBoss.GetComponent<Image>().SetNativeSize();

                CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_NewEpisode_OpenInfinity");
                // The description is moved to the same fixed offset in both completion variants.
                m_UITextDesc.transform.localPosition = new Vector3(0f, -115, 0f);
            }
            
            else {
                // Without the boss flag, the completion popup shows the Kevin character sprite
                // instead of a boss face.
                CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_NewEpisode_Clear");
                m_UITextDesc.transform.localPosition = new Vector3(0f, -115, 0f);
                m_PSCKebin.gameObject.SetActive(true);
                m_PSCKebin.SetSprite("Kevin_4");
                m_PSCKebin.GetComponent<Image>().SetNativeSize();
            }

			// Applied after the art is chosen, so going offline removes Boast whichever completion
			// variant was shown.
			if(!Singleton<MyInfo>.Instance.isOnline) {
				m_ObjButtonOk.SetActive(true);
				m_ObjButtonBoast.SetActive(false);
			}
		}

		// Starts the slide-in only after all the content is in place; the open branch runs to
		// completion on this first step of the coroutine.
		StartCoroutine(Move_LargeBoard(false));
	}	
}
