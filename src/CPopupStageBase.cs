/*
 * Shared behaviour for the stage popups. CommonInit looks up the title, the three rank rows and,
 * when a StageReadyBoard child exists, two mission icon slots, then slides the main board in. When
 * that slide finishes, the tween calls UpdateInfo by name, which runs CorUpdateInfo: ready popups
 * first load stage data from the server and fill in the mission description and icons, then every
 * popup fills the friend rank rows. The close tween calls Popup_Destroy by name once the board is
 * out. m_nStageIndex is static, so the stage set by Init is still there for the restart and start
 * buttons of later popups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using LitJson;
using SimpleJSON;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CPopupStageBase : CBasePopup
{
	protected UGUI_CustomText m_levelText;
	/// <summary>
	/// Only CPopupStageReady assigns this; while it stays null, UpdateMissionInfo skips the stage
	/// data download and the description text.
	/// </summary>
	protected UGUI_CustomText m_descText;
	
	protected GameObject[] m_objMission;
	protected GameObject[] m_objRank;
	/// <summary>
	/// Read after the stage data download; element 0 holds the description, cut at the first
	/// "-color-" marker.
	/// </summary>
	protected JSONArray jaMissionInfo;
	
	/// <summary>
	/// Mission types in the order their icons were filled; m_missionCnt is both the next free icon
	/// slot and the number of missions found.
	/// </summary>
	List<emMissonType> m_missionType;
	int m_missionCnt = 0;
	/// <summary>
	/// Sized to m_missionCnt once the missions are known.
	/// </summary>
	int[] m_curMissionCnt;

	protected UGUI_CustomText m_UITextRank;
	/// <summary>
	/// True when the prefab has a StageReadyBoard, false when it has a SuccessBoard; if both exist,
	/// SuccessBoard wins because it is checked second. It decides whether mission info loads and
	/// whether closing asks CMainSceneManager to destroy the ready popup.
	/// </summary>
	bool m_bStageReadyPopup;
	
	/// <summary>
	/// Static, so it outlives each popup; restart buttons reopen the ready popup with this value.
	/// The default 1 maps to entry 0 of listStageMapInfo.
	/// </summary>
	protected static int m_nStageIndex = 1; // 스테이지 인덱스
	/// <summary>
	/// Cleared when stage data loading starts and set once the server call returns;
	/// CPopupStageReady polls it before moving to the game scene.
	/// </summary>
	[SerializeField] protected bool _bCrateMiniMapOk = false;
	
	/// <summary>
	/// Flips between 0 and 1 on each rank button press and picks the rank label text.
	/// </summary>
	int _nRankIndex = 0;

	Image[] m_SpriteStarShape;
	Image[] m_SpriteStar;
	/// <summary>
	/// Star effect objects: indices 0-2 form the first burst, 3-5 the second burst on a three-star
	/// result.
	/// </summary>
	GameObject[] m_EffectStar;

	protected UGUI_CustomText m_UITextScore;
	/// <summary>
	/// Its iGetStar picks how many stars Show_Star animates.
	/// </summary>
	CFileManger.mcd_newGameResult m_SendResult;

	/// <summary>
	/// Must run before anything touches m_objRank or m_objMission; subclasses call it from Awake.
	/// The board is parked at x = -1000, the tween's start point, so it never shows at its final
	/// place before the slide-in.
	/// </summary>
	protected void CommonInit()
	{
		_objMainBoard.transform.localPosition = new Vector3(-1000f,0f,0f);
		
		_nRankIndex = 0;
		int rankCnt = 3;
		m_objRank = new GameObject[rankCnt];
		
		m_levelText = transform.Find("MainBoard/InfoBoard/UIText_Title").GetComponent<UGUI_CustomText>();

		if(transform.Find("MainBoard/InfoBoard/StageReadyBoard") != null)
		{
			m_bStageReadyPopup = true;
			// Two mission slots, while SetMissionInfoNotBoss can find up to three missions; a third
			// active mission is skipped once both slots are filled.
			int missionCnt = 2;
			m_missionType = new List<emMissonType>();


			
			m_objMission = new GameObject[missionCnt];
			for(int i=0;i<missionCnt;++i)
			{
				m_objMission[i] = transform.Find("MainBoard/InfoBoard/StageReadyBoard/MissionBoard/MissionIcon"+i+"/Image_MissionIcon").gameObject;
			}
		}
		if(transform.Find("MainBoard/InfoBoard/SuccessBoard") != null)
		{
			m_bStageReadyPopup = false;
		}


		for(int i=0;i<rankCnt;++i)
		{
			// Rank rows are found by the child names "0", "1" and "2" under Items.
			m_objRank[i] = transform.Find("MainBoard/RankList/Items/"+i).gameObject;
		}

		m_UITextRank = transform.Find("MainBoard/RankList/Button_Rank/UIText_Rank").GetComponent<UGUI_CustomText>();
	


        
        // Opening slide; its finish callback starts the mission and ranking refresh.
        Move_LargeBoard(false);
	}
	
	/// <summary>
	/// Both directions reuse one TweenPosition on the main board, adding it only the first time,
	/// and tween from x = -1000 to 0 over 0.5 s; only the curve differs. Opening runs 0 up to 1.05
	/// at 0.7, then settles at 1, overshooting slightly past centre. Closing starts at 1, rises to
	/// 1.05 at 0.3, then falls to 0, so the board ends back at x = -1000.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if(isClose == false)
		{
			// Resets the popup root so that only the board's own position animates.
			transform.localPosition = Vector3.zero;

			TweenPosition tp = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}

			// Rewinds the tween so a reused component plays again from its start.
			tp.ResetToBeginning();
			tp.from = new Vector3(-1000f,0f,0f);
			tp.to = new Vector3(0f,0f,0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = new AnimationCurve (
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1.0f, 0f, 0f)
				);
			
			EventDelegate ed = new EventDelegate();
			// Bound by method name, so renaming UpdateInfo breaks the callback.
			ed.Set (this.gameObject.GetComponent<CPopupStageBase>(), "UpdateInfo");
			tp.SetOnFinished(ed);
			
			tp.Play();

		}
		else
		{
			TweenPosition tp = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tp.ResetToBeginning();
			tp.from = new Vector3(-1000f,0f,0f);
			tp.to = new Vector3(0f,0f,0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = new AnimationCurve (
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0.0f, 0f, 0f)
				);
			
			EventDelegate ed = new EventDelegate();
			// Popup_Destroy runs only after the board has slid out.
			ed.Set (this.gameObject.GetComponent<CPopupStageBase>(), "Popup_Destroy");
			tp.SetOnFinished(ed);
			
			tp.Play();

			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}



	}

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
	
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


	/// <summary>
	/// Target of the open tween callback; starts CorUpdateInfo as a coroutine.
	/// </summary>
	void UpdateInfo()
	{
		StartCoroutine(CorUpdateInfo());
	}

	//스테이지번호를 이용해서 UI에 출력정보 업데이트
	public void Init(int _stageNo)
	{
		// _stageNo is 1-based: listStageMapInfo is read at _stageNo-1, so stage 1 reads entry 0.
		m_nStageIndex = _stageNo;

		// strLine_Number holds the level shown in the title; for example "12" gives the localised
		// label, two spaces and 12.
		int levelCurStage = int.Parse(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[_stageNo-1].strLine_Number);

		CLocalizeManager.LocalizeLabel(m_levelText,"ID_PopupStageReady_Level",CLocalizeManager.GetLocalizeText("ID_PopupStageReady_Level")+"  "+levelCurStage);

		// Also records the stage as the user's current stage.
		CFileManger.mcd_userInfo.iStage_current = m_nStageIndex;

		// Rank rows start hidden; the ranking refresh turns on one row per friend entry.
		for(int i=0;i<3;++i)
		{
			m_objRank[i].SetActive(false);
		}
	}

	IEnumerator UpdateMissionInfo(int _stageNo)
	{
		if(m_descText != null)
		{
			// The description comes from this download, so mission info is read only after it
			// finishes.
			yield return StartCoroutine(CorStageDataDownToSever());
			jaMissionInfo = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageMissionInfoNowData();
			// Regex.Split on "-color-" keeps only the text before the first marker; a string with
			// no marker is used whole.
			m_descText.mText = (Regex.Split(jaMissionInfo[0], "-color-"))[0];
		}
		// A nonzero boss stage type leaves the mission icons unset.
		if (MyGameInfo.mcd_playInfo.numBossStageType != 0)
		{
			//보스 몬스터가 나오는 탈출용일 경우
		}
		else
		{
			//일반 맵일 경우
			SetMissionInfoNotBoss();
		}
	}

	/// <summary>
	/// Fills icon slots in a fixed order: all-block-destroy, then the S_GetDeleteBlock(9) count,
	/// then the bear count, each only when its target is above zero. For example, targets 0, 5 and
	/// 3 put Ball_Destory in slot 0 and Bear in slot 1, leaving m_missionCnt at 2.
	/// </summary>
	void SetMissionInfoNotBoss()
	{
		if(MyGameInfo.mcd_playInfo.S_nCloseTotalDelete > 0)
		{

			m_objMission[m_missionCnt].GetComponent<PackerSpriteChanger>().SpriteName = "in_mission_b0";
			m_missionType.Add(emMissonType.emMissonType_allBlockDestory);
			++m_missionCnt;

		}

		if(MyGameInfo.mcd_playInfo.S_GetDeleteBlock(9) >0)
		{
			                      
			m_objMission[m_missionCnt].GetComponent<PackerSpriteChanger>().SpriteName = "in_mission_b1";
			m_missionType.Add(emMissonType.emMissonType_Ball_Destory);
			++m_missionCnt;
			
		}

		if(MyGameInfo.mcd_playInfo.m_nBearCount > 0 && m_missionCnt < m_objMission.Length)
		{
			m_objMission[m_missionCnt].GetComponent<PackerSpriteChanger>().SpriteName = "in_mission_b2";
			m_missionType.Add(emMissonType.emMissonType_Bear);
			++m_missionCnt;
		}

		m_curMissionCnt = new int[m_missionCnt];
	}
	
	/// <summary>
	/// Reads the value for a mission type from the same fields used to choose the missions; any
	/// other type gives 0.
	/// </summary>
	int GetCurrentMissionInfo(emMissonType _mt)
	{
		if(_mt == emMissonType.emMissonType_allBlockDestory) return MyGameInfo.mcd_playInfo.S_nCloseTotalDelete;
		else if(_mt == emMissonType.emMissonType_Ball_Destory) return MyGameInfo.mcd_playInfo.S_GetDeleteBlock(9);
		else if(_mt == emMissonType.emMissonType_Bear) return MyGameInfo.mcd_playInfo.m_nBearCount;
		return 0;
	}

	/// <summary>
	/// Shows the first three entries of listStageInfoFriend in order and hides the remaining rows;
	/// for example, two friends show rows 0 and 1 and hide row 2. A null list leaves the rows as
	/// they are.
	/// </summary>
	public void UpdateRankingInfo()
	{
		
		if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null)
		{
			string userDB = CFileManger.mcd_userInfo.strUser_no;
			int i = 0;
			for(i=0;i<Mathf.Min(3,SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count);++i)
			{
				m_objRank[i].SetActive(true);
				CFileManger.mcd_StageInfoFriend friend = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
				m_objRank[i].GetComponent<FriendInfo>().Init(friend);
			}

			// j starts where the fill loop stopped.
			for(int j=i;j<3;++j)
			{
				m_objRank[j].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Only ready popups wait for mission info, so rankings fill after it there and right away in
	/// other popups.
	/// </summary>
	IEnumerator CorUpdateInfo()
	{
		if(m_bStageReadyPopup)
		{
			yield return StartCoroutine(UpdateMissionInfo(m_nStageIndex)); 
		}

		UpdateRankingInfo();
		yield return 0;
	}


	// 메인 Scene에서 생성될때 진행하는것..
	IEnumerator CorStageDataDownToSever()
	{
		yield return StartCoroutine(CorLoadStagePlayInfoData());
	}

	/// <summary>
	/// Resets iBossDifficult to -1, marks loading as in progress, calls MyGameInfo.StartGamePlay,
	/// then waits on the CDataManager coroutine with the current stage's iStage_Number before
	/// setting _bCrateMiniMapOk.
	/// </summary>
	IEnumerator CorLoadStagePlayInfoData()
	{
		if(SingletonNotCreate<CFileManger>.Instance == null)
		{
		}

		if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo == null)
		{
		}

		SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = -1;
		_bCrateMiniMapOk = false;

		MyGameInfo.StartGamePlay();
		yield return StartCoroutine(Singleton<CDataManager>.Instance.setKakaoStageInfoToGameServer(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[m_nStageIndex-1].iStage_Number));

		_bCrateMiniMapOk = true;
		yield return 0;
	}

	public void Go_MoveMapScene()
	{
		StartCoroutine(Go_MapScene());
	}
	/// <summary>
	/// Hides the user info popup and shows the indicator, waits 0.1 s, asks for the map scene, then
	/// slides the board out; the slide-out's callback tears the popup down.
	/// </summary>
	IEnumerator Go_MapScene()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUserInfo();
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
		
		yield return new WaitForSeconds(0.1f);
		SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
		
		Move_LargeBoard(true);
		
		yield return 0;
	}

	/// <summary>
	/// Same fill as UpdateRankingInfo, used by the rank toggle button.
	/// </summary>
	public void RenewalRanking()
	{
		if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null)
		{
			
			int i = 0;
			for(i=0;i<Mathf.Min(3,SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count);++i)
			{
				m_objRank[i].SetActive(true);
				CFileManger.mcd_StageInfoFriend friend = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
				m_objRank[i].GetComponent<FriendInfo>().Init(friend);
			}
			
			for(int j=i;j<3;++j)
			{
				m_objRank[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows up to three entries around the user's own entry: the one above, the user and the one
	/// below. For example, a user at index 5 of 10 shows entries 4, 5 and 6, while a user at index
	/// 0 shows entries 0 and 1 and row 2 stays hidden. If strUser_no is not found, nMyRank stays 0
	/// and the top entries show.
	/// </summary>
	public void RenewalMyRanking()
	{
		if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null)
		{
			//전부 리셋시켜주고요
			int i = 0;
			for(i=0; i<3; ++i)
			{
				m_objRank[i].SetActive(false);
			}


			string userDB = CFileManger.mcd_userInfo.strUser_no;
			int nMyRank = 0;
			//다 돌면서 나랑 맞는 랭킹번호를 뽑아주고
			for(i=0; i<SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; ++i)
			{
				if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].strFriend_DB.Equals(userDB))
				{
					nMyRank = i;
					break;
				}
			}

			//나 이상의 랭킹은 렌더링 안되게 하고..;;
			i = 0;
			for(int j=Mathf.Max(0,nMyRank-1); j<Mathf.Min(nMyRank+2,SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count); ++j)
			{
				m_objRank[i].SetActive(true);
				CFileManger.mcd_StageInfoFriend friend = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[j];
				m_objRank[i++].GetComponent<FriendInfo>().Init(friend);
				// Stops once all three rows are used.
				if(i >= m_objRank.Length)break;
			}
		}
	}
	
	/// <summary>
	/// Stops coroutines so no refresh runs during teardown; only ready popups ask CMainSceneManager
	/// to destroy themselves, and subclasses add their own cleanup.
	/// </summary>
	public void Popup_Destroy()
	{
		StopAllCoroutines();
		
		if(m_bStageReadyPopup)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AniPopupStageReady();
		}
		else
		{
		}
	}

	/// <summary>
	/// Turns on every star outline, then animates stars by iGetStar: 0 and 1 both give one star, 2
	/// gives two, and any other value gives three. Effects fire 0.5, 0.7 and 0.9 s later, one per
	/// star, and three stars add a second burst at 1.4, 1.5 and 1.6 s.
	/// </summary>
	void Show_Star()
	{
		if(m_SpriteStarShape != null)
		{
			for(int i=0; i<m_SpriteStarShape.Length; ++i)
			{
				if(m_SpriteStarShape[i] != null)
				{
					m_SpriteStarShape[i].enabled = true;
				}
			}
		}
				
		if(m_SendResult.iGetStar == 0 || m_SendResult.iGetStar == 1)
		{
			Show_Star(1);
			Invoke("Show_Effect_1", 0.5f);
		}
		else if(m_SendResult.iGetStar == 2)
		{
			Show_Star(2);
			Invoke("Show_Effect_1", 0.5f);
			Invoke("Show_Effect_2", 0.7f);
		}
		else
		{
			Show_Star(3);
			
			Invoke("Show_Effect_1", 0.5f);
			Invoke("Show_Effect_2", 0.7f);
			Invoke("Show_Effect_3", 0.9f);
			
			Invoke("Show_Effect_1_1", 1.4f);
			Invoke("Show_Effect_2_1", 1.5f);
			Invoke("Show_Effect_3_1", 1.6f);
		}
	}

	
	/// <summary>
	/// Reports the star count to CGameCenterManager together with the boss-stage flag, then adds a
	/// TweenScale from 0 to 1 with a 0.2 s delay to the first nIndex stars. Durations grow by 0.2 s
	/// per star (0.6, 0.8, 1.0), so later stars finish later.
	/// </summary>
	void Show_Star(int nIndex)
	{
		int iStarNo = nIndex;
		Singleton<CGameCenterManager>.Instance.Check_AchStageGetStar(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossStage, iStarNo);
		
		float delayTime = 0.6f;
		for(int i=0; i<m_SpriteStar.Length; ++i)
		{
			if(i < iStarNo)
			{				
				m_SpriteStar[i].gameObject.AddComponent<TweenScale>();
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().from = new Vector3(0, 0, 0);
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().delay = 0.2f;
				m_SpriteStar[i].gameObject.GetComponent<TweenScale>().duration = delayTime;				
				delayTime += 0.2f;
			}
		}
	}
	
	/// <summary>
	/// Effect handlers are reached through Invoke by name; each turns on one m_EffectStar entry and
	/// plays Star_Boom.
	/// </summary>
	void Show_Effect_1()
	{
		m_EffectStar[0].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}

	void Show_Effect_2()
	{
		m_EffectStar[1].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}

	void Show_Effect_3()
	{
		m_EffectStar[2].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}

	/// <summary>
	/// Second-burst handlers use indices 3 to 5.
	/// </summary>
	void Show_Effect_1_1()
	{
		m_EffectStar[3].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}
	
	void Show_Effect_2_1()
	{
		m_EffectStar[4].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}
	
	void Show_Effect_3_1()
	{
		m_EffectStar[5].SetActive(true);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Boom);
	}


	/// <summary>
	/// Outside the map scene the popup goes through a scene change first; on the map it only slides
	/// out.
	/// </summary>
	public void OnCloseClick()
	{
		if(SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
		{
			Go_MoveMapScene();
		}
		else
		{
			Move_LargeBoard(true);
		}
	}


	/// <summary>
	/// Sets the label for index 1 and shows the entries around the user's rank.
	/// </summary>
	public void OnMyRankClick()
	{
		SpriteChangeOn(1);
		RenewalMyRanking();
	}

	/// <summary>
	/// Flips _nRankIndex between 0 and 1 on each press and updates the label, but the rows always
	/// show the top three entries.
	/// </summary>
	public void OnRankClick()
	{
		if(_nRankIndex == 0)
		{
			_nRankIndex = 1;
		}
		else if(_nRankIndex == 1)
		{
			_nRankIndex = 0;
		}
		
		SpriteChangeOn(_nRankIndex);
		RenewalRanking();
	}

	/// <summary>
	/// Index 0 selects one label text; any other value selects the other.
	/// </summary>
	void SpriteChangeOn(int _index)
	{
		if(_index == 0)
		{
			CLocalizeManager.LocalizeLabel("내랭킹",m_UITextRank);
		}
		else
		{
			CLocalizeManager.LocalizeLabel("랭킹순",m_UITextRank);
		}
	}

	public void OnBuyItemClick()
	{
	}
}
