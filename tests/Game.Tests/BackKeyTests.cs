using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The back key's exit popup, and an SDK sample screen, through the Player's commands.
	public class BackKeyTests
	{
		// The title's back key opens the exit popup (app exit), a second press closes it, and Yes quits.
		[Fact]
		public void BackKeyOpensAndClosesTheExitPopupAndYesQuits()
		{
			TestHost.Fresh();
			Program.Run(0, new List<string> { "wait TitleScene", "key Escape", "wait 40" });
			Assert.NotNull(Object.FindObjectOfType<CExitManager>());
			Commands.Run("key Escape");
			Commands.Run("wait 40");
			Assert.Null(Object.FindObjectOfType<CExitManager>());
			Commands.Run("key Escape");
			Commands.Run("wait 40");
			Commands.Run("tap CExitManager.OnYesClick");
			Assert.True(EngineHost.QuitRequested);
			EngineHost.Reset();
		}

		// In play (a new user's stage 1, after the title's touch, its guided tutorial marked done: the back key is off
		// during it) the back key that closes the menu's exit popup leaves the menu working; the back key opens the game's
		// exit popup: a swipe under it moves nothing (it takes the finger); its Yes leaves the stage for the fail popup
		// instead of quitting the app.
		[Fact]
		public void BackKeyInPlayOpensTheGameExitPopupAndYesLeavesTheStage()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				CEncPlayerPreData.SetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 0);
				Program.Run(0, new List<string> { "wait GameScene", "tap CTitleTouchManager.OnPressTouch", "wait 200", "tap CUIButtonExit.OnClickMenu", "wait 60",
					"tap CUIButtonExit.OnClickExit", "wait 60", "key Escape", "wait 60", "tap CUIButtonExit.OnClickMenu", "wait 60" });
				Assert.True(SingletonNotCreate<CUIButtonExit>.Instance.isOpen);
				TestHost.Run("key Escape", "wait 60");
				Assert.NotNull(Object.FindObjectOfType<CExitManager>());
				float fPieceX = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].transform.position.x;
				TestHost.Run("swipe 250 640 350 640", "wait 60");
				Assert.Equal(fPieceX, SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].transform.position.x);
				Commands.Run("tap CExitManager.OnYesClick");
				Commands.Run("wait 120");
				Assert.False(EngineHost.QuitRequested);
				Assert.NotNull(Object.FindObjectOfType<CPopupResultFail>());
			});
		}

		// The push sample: its button reaches the SDK stand-in, the answer comes back on a later frame,
		// and Escape loads Main.
		[Fact]
		public void SdkSampleButtonGetsTheSdkAnswerAndEscapeLoadsMain()
		{
			TestHost.Fresh();
			Program.Run(0, new List<string> { "wait TitleScene", "load Push", "gui \"Get Use Push Notification\"", "wait 3" });
			Assert.Equal("Push", Application.loadedLevelName);
			Assert.True(StatusManager.Instance.LastResult.IsSuccess());
			Commands.Run("key Escape");
			Assert.Equal("Main", Application.loadedLevelName);
			EngineHost.Reset();
		}
	}
}
