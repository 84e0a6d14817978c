using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using uTools;
using Xunit;

namespace Game.Tests
{
	// The other plug-ins as the game's classes use them: SimpleJSON reading the server's stage and
	// ranking data, Spine one-shots that the cat waits out, the friend list's EnhancedScroller and
	// the uTools tween base.
	public class PluginTests
	{
		static CFileManger MakeFileManager()
		{
			CFileManger fm = EngineHost.CreateSceneObject("FileManager", typeof(CFileManger)).GetComponent<CFileManger>();
			// Its Start builds the data holders.
			EngineHost.Step();
			return fm;
		}

		[Fact]
		public void FileManagerParsesTheStoredStageAndRankingJson()
		{
			TestHost.Fresh();
			CFileManger fm = MakeFileManager();
			fm.mcd_stagePlay = new CFileManger.mcd_StagePlay();
			fm.mcd_stagePlay.strSyncstageinfo = "[27, \"Clear \\\"30\\\" reds\", 0, 3, 1, 0, 1, -2.5]";

			JSONArray stage = fm.GetJsonArrayStagePlayNowData();
			Assert.Equal(8, stage.Count);
			Assert.Equal(27, stage[0].AsInt);
			Assert.Equal("Clear \"30\" reds", (string)stage[1]);
			Assert.Equal(3, stage[3].AsInt);
			Assert.Equal(-2.5f, stage[7].AsFloat);

			fm.mcd_stageInfo.strFriendRankinfo = "[[\"db7\",15200,\"모모\",\"\",1,0],[\"db9\",8800,\"Toto\",\"http://127.0.0.1/p.png\",0,1]]";
			JSONArray rank = fm.GetJsonArrayStageInfoNowData();
			Assert.Equal(2, rank.Count);
			Assert.Equal("db7", (string)rank[0][0]);
			Assert.Equal(15200, rank[0][1].AsInt);
			Assert.Equal("모모", (string)rank[0][2]);
			Assert.True(string.IsNullOrEmpty((string)rank[0][3]));
			Assert.Equal(1, rank[1][5].AsInt);
		}

		[Fact]
		public void CatWaitsOutItsOneShotAnimationThenLoopsIdle()
		{
			TestHost.Fresh();
			GameObject go = new GameObject("Cat");
			go.AddComponent<SkeletonAnimation>();
			CSpineGameCatlengthManager cat = go.AddComponent<CSpineGameCatlengthManager>();
			EngineHost.Step();
			cat.Init_Cat();

			cat.Show_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Start);
			SkeletonAnimation skel = go.GetComponent<SkeletonAnimation>();
			Assert.Equal("start", skel.state.GetCurrent(0).Animation.Name);
			Assert.False(skel.state.GetCurrent(0).Loop);
			Assert.Equal(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Start, cat.CatType);

			EngineHost.Run(20);
			Assert.Equal("start", skel.state.GetCurrent(0).Animation.Name);
			Assert.True(EngineHost.RunUntil(() => cat.CatType == Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle, 30));
			Spine.TrackEntry entry = skel.state.GetCurrent(0);
			Assert.Equal("idle", entry.Animation.Name);
			Assert.True(entry.Loop);
			// A looping idle keeps its track past its length.
			EngineHost.Run(60);
			Assert.Equal("idle", skel.state.GetCurrent(0).Animation.Name);
		}

		[Fact]
		public void BoastFriendListFillsTheScrollerWithoutThePlayerAndMarksTheTappedFriend()
		{
			TestHost.Fresh();
			CFileManger fm = MakeFileManager();
			fm.mcd_MyKakaoInfo.strChannel_ID = "me";
			foreach (string strId in new string[] { "f1", "me", "f2" })
			{
				CFileManger.mcd_KakaoUserInfo info = new CFileManger.mcd_KakaoUserInfo();
				info.strChannel_ID = strId;
				info.strNick_Name = "nick_" + strId;
				fm.ListKakaoPlayedFriendInfo.Add(info);
			}

			GameObject goRow = new GameObject("RowPrefab");
			CBoastFriendList rowPrefab = goRow.AddComponent<CBoastFriendList>();
			goRow.SetActive(false);
			GameObject goPopup = EngineHost.CreateSceneObject("PopupBoastFriendList", typeof(CPopupBoastFriendList));
			CPopupBoastFriendList popup = goPopup.GetComponent<CPopupBoastFriendList>();
			popup.verticalScrollerFriendList.itemPrefab = rowPrefab;
			EngineHost.Step();

			popup.Init_Popup();
			// The rows come only when the board's slide-in ends.
			EnhancedUI.EnhancedScroller scroller = popup.verticalScrollerFriendList;
			Transform content = scroller.container != null ? scroller.container : scroller.transform;
			Assert.Equal(0, content.GetComponentsInChildren<CBoastFriendList>().Length);
			EngineHost.Run(20);

			CBoastFriendList[] rows = content.GetComponentsInChildren<CBoastFriendList>();
			Assert.Equal(2, rows.Length);
			Assert.Equal("f1", rows[0].data.strChannel_ID);
			Assert.Equal("f2", rows[1].data.strChannel_ID);
			Assert.Equal(-140f, rows[1].transform.localPosition.y);

			rows[1].Select();
			popup.Reset_FriendList();
			Assert.Equal(1, fm.ListKakaoPlayedFriendInfo[2].iPossible_Boast);
			Assert.Equal(0, fm.ListKakaoPlayedFriendInfo[0].iPossible_Boast);
		}

		class FadeTween : uTweener
		{
			public float m_fValue = -1f;

			protected override void OnUpdate(float _factor, bool _isFinished)
			{
				m_fValue = _factor;
			}
		}

		[Fact]
		public void UTweenerEasesItsFactorAndCallsOnFinishedOnce()
		{
			TestHost.Fresh();
			GameObject go = new GameObject("Fade");
			FadeTween tween = uTweener.Begin<FadeTween>(go, 1f);
			tween.easeType = EaseType.easeInQuad;
			int nCalls = 0;
			tween.onFinished = new UnityEvent();
			tween.onFinished.AddListener(() => nCalls++);

			EngineHost.Run(15);
			Assert.InRange(tween.factor, 0.4f, 0.6f);
			Assert.Equal(tween.factor * tween.factor, tween.m_fValue, 4);
			EngineHost.Run(20);
			Assert.Equal(1f, tween.m_fValue);
			Assert.Equal(1, nCalls);
			Assert.False(tween.enabled);

			// Played back it runs down to the start.
			tween.Play(PlayDirection.Reverse);
			EngineHost.Run(40);
			Assert.Equal(0f, tween.m_fValue);
			Assert.Equal(2, nCalls);
		}
	}
}
