using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 5: the SDK's sign-in as the game's own classes call it.
	public class SdkTests
	{
		// The title scene's managers, with CMainSceneManager kept from starting the title flow.
		static CMainSceneManager MakeMainScene()
		{
			CMainSceneManager main = EngineHost.CreateSceneObject("CMainSceneManager", typeof(CMainSceneManager)).GetComponent<CMainSceneManager>();
			main.enabled = false;
			main.m_bSendLog = false;
			EngineHost.CreateSceneObject("CLoginWrapper", typeof(CLoginWrapper));
			return main;
		}

		[Fact]
		public void SignInThroughTheLoginCodeStoresThePlayer()
		{
			TestHost.Fresh();
			// The SDK signs in over the network: with a connection (the server stand-in's address).
			TestHost.WithServer(() =>
			{
				MakeMainScene();
				CLoginGlobal login = EngineHost.CreateSceneObject("CLoginGlobal", typeof(CLoginGlobal)).GetComponent<CLoginGlobal>();
				CLoginWrapper wrapper = SingletonNotCreate<CLoginWrapper>.Instance;
				EngineHost.Step();

				login.StartCoroutine(login.corSignIn_DraveLio());
				Assert.True(wrapper.IsBreak);
				Assert.True(EngineHost.RunUntil(() => !wrapper.IsBreak, 10));

				Assert.True(wrapper.m_bDraveLioInitOk);
				Assert.True(wrapper.isFenretoLogin);
				Assert.False(string.IsNullOrEmpty(StatusManager.Instance.PlayerID));
				Assert.Equal(StatusManager.Instance.PlayerID, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, ""));
				Assert.Equal(StatusManager.Instance.GameToken, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, ""));
			});
		}

		// In game, a cancelled Facebook connection ends the wait without a Facebook account;
		// a connection that goes through stores the channel account.
		[Fact]
		public void FacebookConnectCancelledOrConnectedInGame()
		{
			TestHost.Fresh();
			// The SDK connects a channel over the network: with a connection (the server stand-in's address).
			TestHost.WithServer(() =>
			{
				MakeMainScene();
				CLoginGlobal login = EngineHost.CreateSceneObject("CLoginGlobal", typeof(CLoginGlobal)).GetComponent<CLoginGlobal>();
				CLoginWrapper wrapper = SingletonNotCreate<CLoginWrapper>.Instance;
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
