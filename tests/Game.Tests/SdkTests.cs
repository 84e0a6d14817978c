using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The SDK's Facebook connection as the game's own classes call it (the sign-in: StartTests).
	public class SdkTests
	{
		// In game, a cancelled Facebook connection ends the wait without a Facebook account;
		// a connection that goes through stores the channel account.
		[Fact]
		public void FacebookConnectCancelledOrConnectedInGame()
		{
			TestHost.Fresh();
			// The SDK connects a channel over the network: with a connection (the server stand-in's address).
			TestHost.WithServer(() =>
			{
				// The title scene's managers, with CMainSceneManager kept from starting the title flow, and the login code.
				CMainSceneManager main = EngineHost.CreateSceneObject("CMainSceneManager", typeof(CMainSceneManager)).GetComponent<CMainSceneManager>();
				main.enabled = false;
				main.m_bSendLog = false;
				CLoginWrapper wrapper = EngineHost.CreateSceneObject("CLoginWrapper", typeof(CLoginWrapper)).GetComponent<CLoginWrapper>();
				CLoginGlobal login = EngineHost.CreateSceneObject("CLoginGlobal", typeof(CLoginGlobal)).GetComponent<CLoginGlobal>();
				EngineHost.Step();
				wrapper.isInGameLogin = true;
				wrapper.IsFbButtonClick = true;
				try
				{
					wrapper.IsBreak = true;
					NMSession.NextResultCode = NMResult.NMRESULT_CODE_USER_CANCEL;
					login.Login_Facebook();
					Assert.True(EngineHost.RunUntil(() => !wrapper.IsBreak, 10));
					Assert.Equal(NMResult.NMRESULT_CODE_USER_CANCEL, StatusManager.Instance.LastResult.Code);
					Assert.False(wrapper.isFBLogin);
					Assert.Equal("", StatusManager.Instance.FacebookID);
					Assert.Equal("", CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, ""));

					wrapper.IsBreak = true;
					login.Login_Facebook();
					Assert.True(EngineHost.RunUntil(() => !wrapper.IsBreak, 10));
					Assert.True(wrapper.isFBLogin);
					Assert.False(string.IsNullOrEmpty(StatusManager.Instance.FacebookID));
					Assert.Equal(StatusManager.Instance.FacebookID, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, ""));
				}
				finally
				{
					NMSession.NextResultCode = 0;
					NMSession.GetInstance().DisconnectFromChannel(NMChannel.Facebook, null);
				}
			});
		}
	}
}
