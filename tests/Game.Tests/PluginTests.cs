using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using uTools;
using Xunit;

namespace Game.Tests
{
	// The other plug-ins as the game's classes use them: Spine one-shots that the cat waits out and
	// the friend list's EnhancedScroller.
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
	}
}
