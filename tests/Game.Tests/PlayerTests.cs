using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 14: the rules the jobs rest on: a command line read as a tap, and the object text format's
	// nested children, fields and None.
	public class PlayerTests
	{
		[Fact]
		public void TapCommandNamesAnObjectOnlyWhenTheFirstWordIsNoHandler()
		{
			string strObject, strMethod, strArg;
			Type type;
			Assert.True(Commands.ParseTap(Commands.Split("Map_StageButton_1 CMapStageButtonManager.OnPress true"), out strObject, out type, out strMethod, out strArg));
			Assert.Equal(new object[] { "Map_StageButton_1", typeof(CMapStageButtonManager), "OnPress", "true" }, new object[] { strObject, type, strMethod, strArg });
			Assert.True(Commands.ParseTap(Commands.Split("CPopupReadyStage.OnCloseClick"), out strObject, out type, out strMethod, out strArg));
			Assert.Null(strObject);
			Assert.Null(strArg);
			Assert.False(Commands.ParseTap(Commands.Split("Map_StageButton_1 NoSuchClass.OnPress"), out strObject, out type, out strMethod, out strArg));
			Assert.Equal(new List<string> { "gui", "Send Push Notification" }, Commands.Split("gui \"Send Push Notification\""));
		}

		// The map job's start: a returning user's way to the map through the commands (a new user's map
		// goes on to stage 1 by itself), then a swipe down the screen scrolls the map up (the map camera's
		// height, in the map's pixels).
		[Fact]
		public void SwipeOnTheMapScrollsIt()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				Program.Run(60, new List<string> { "wait MapScene" });
				EngineHost.Reset();
				Program.Run(60, new List<string> { "wait MapScene", "swipe 300 800 300 300" });
				Assert.Equal("MapScene", Application.loadedLevelName);
				Assert.True(SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition.y > 100f);
			});
		}

		[Fact]
		public void ObjectTextFillsNestedChildrenFieldsAndLeavesNoneAlone()
		{
			TestHost.Fresh();
			string[] arrLines =
			{
				"CMapManager",
				"m_MapUICamera:Camera",
				"m_MapTouchManager:BoxCollider",
				"m_MapTouchManager/size = 10,20,1",
				"m_MapTouchManager/camNUI = @m_MapUICamera",
				"m_MapTouchManager/tag = wall",
				"Label340/ButtonText:UILabel",
				"Label340/ButtonText/text = \"Go\"",
				"m_MapCamera = None",
			};
			GameObject go = ObjectText.Build(arrLines, "test", "Map")[0];
			CMapManager map = go.GetComponent<CMapManager>();
			Assert.Equal(new Vector3(10, 20, 1), map.m_MapTouchManager.GetComponent<BoxCollider>().size);
			Assert.Same(map.m_MapUICamera, map.m_MapTouchManager.camNUI);
			Assert.NotNull(map.m_MapUICamera.GetComponent<Camera>());
			Assert.Equal("wall", map.m_MapTouchManager.gameObject.tag);
			Assert.Equal("Go", go.transform.Find("Label340/ButtonText").GetComponent<UILabel>().text);
			Assert.Null(map.m_MapCamera);
			Assert.Null(go.transform.Find("m_MapCamera"));

			// Unity keeps no List<T[]>; an array of assets is sized with blanks.
			CSkinChangeManager skin = ObjectText.Build(new[] { "CSkinChangeManager", "_sprBg[9]" }, "test", "Skin")[0].GetComponent<CSkinChangeManager>();
			Assert.Null(skin.listFontData);
			Assert.Equal(9, skin._sprBg.Length);
			Assert.NotNull(skin._sprBg[8]);
			EngineHost.Reset();
		}
	}
}
