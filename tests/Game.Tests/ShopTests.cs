using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 18: the shop and lives.
	public class ShopTests
	{
		// The heart timer on the map: a heart spent (as a stage start spends it) comes back once the
		// refresh time the login reply gives has passed, and the HUD shows the countdown, then full.
		// Unlimited hearts count down and run out.
		[Fact]
		public void ASpentHeartComesBackAfterTheRefreshTime()
		{
			TestHost.Fresh();
			Program.Run(0, new List<string> { "wait MapScene" });
			CFileManger.mcd_userInfo.strHeart_refreshTIme = "60";
			CHeartManager.Instance.StartCheckTimes();
			CHeartManager.Instance.downUIHeartTimes();
			Assert.Equal(4, CFileManger.mcd_userInfo.iHeart);

			Commands.Run("wait 900");
			Assert.Equal(4, CFileManger.mcd_userInfo.iHeart);
			Assert.Equal("ID_GameUITop_HeartTime", CMapUIManager.Instance.Text_HeartTime.text);
			Commands.Run("wait 930");
			Assert.Equal(5, CFileManger.mcd_userInfo.iHeart);

			CFileManger.mcd_userInfo.strHeart_unlimited = "20";
			CHeartManager.Instance.StartCheckTimes();
			CHeartManager.Instance.downUIHeartTimes();
			Assert.Equal(5, CFileManger.mcd_userInfo.iHeart);
			Commands.Run("wait 630");
			Assert.Equal(0, CFileManger.mcd_userInfo.iHeart_unlimited);
			EngineHost.Reset();
		}
	}
}
