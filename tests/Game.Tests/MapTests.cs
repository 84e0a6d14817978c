using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 15: the world map with its stage states, and stage ready up to the start.
	public class MapTests
	{
		static void RunStart()
		{
			MethodInfo main = Assembly.Load("Player").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			main.Invoke(null, new object[] { new[] { "1500" } });
		}

		static CMapStageButtonManager Button(int nStage)
		{
			return GameObject.Find("Map_StageButton_" + nStage).GetComponent<CMapStageButtonManager>();
		}

		static string Star(CMapStageButtonManager button, int i)
		{
			return button.m_ObjMapStar[i].GetComponent<UISprite>().spriteName;
		}

		[Fact]
		public void MapShowsOpenStagesWithTheirStarsAndLockedOnesRefuseATap()
		{
			TestHost.Fresh();
			RunStart();
			CMapManager map = SingletonNotCreate<CMapManager>.Instance;
			Assert.True(map.ISCreateMap);
			// The marker stands on the current stage's button.
			Assert.Equal(1, CFileManger.mcd_userInfo.iStage_current);
			Assert.Equal(Button(1).transform.localPosition, Object.FindObjectOfType<CMapSelectCharacterManager>().transform.localPosition);

			// Stage 1 cleared with two stars, stage 2 opened: the buttons show it.
			SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[0].iStage_star = 2;
			SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[1].iStage_Open = 1;
			Button(1).Init_Button(1, false);
			Button(2).Init_Button(2, false);
			Button(3).Init_Button(3, false);
			Assert.Equal(new[] { "i_star", "i_star", "i_star_off" }, new[] { Star(Button(1), 0), Star(Button(1), 1), Star(Button(1), 2) });
			Assert.Equal("i_star_off", Star(Button(2), 0));
			Assert.NotEqual("b_stage_off", Button(2).m_ObjMapStageButton.GetComponent<UISprite>().spriteName);
			Assert.Equal("b_stage_off", Button(3).m_ObjMapStageButton.GetComponent<UISprite>().spriteName);
			Assert.False(Button(3).m_ObjMapStar[0].GetComponent<UISprite>().enabled);

			// A locked stage refuses a press and release.
			Object.Destroy(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady);
			EngineHost.Step();
			Button(3).SendMessage("OnPress", true);
			Button(3).SendMessage("OnPress", false);
			EngineHost.Step();
			Assert.True(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null);
			EngineHost.Reset();
		}
	}
}
