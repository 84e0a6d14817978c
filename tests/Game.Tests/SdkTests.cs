using System.Collections.Generic;
using DraveLio.IAP;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 5: the SDK and store stand-ins as the game's own classes call them, and the native
	// secure-value library behind CNmssSvWrapper.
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

		// The combo mana lives in the native library behind a handle of ComboBomManager's own.
		[Fact]
		public void ComboManaIsKeptByHandleInTheNativeLibrary()
		{
			TestHost.Fresh();
			EngineHost.CreateSceneObject("CGameManager", typeof(CGameManager));
			CStageManger stage = EngineHost.CreateSceneObject("CStageManger", typeof(CStageManger)).GetComponent<CStageManger>();
			ComboBomManager combo = EngineHost.CreateSceneObject("ComboBomManager", typeof(ComboBomManager)).GetComponent<ComboBomManager>();
			ComboBomManager other = EngineHost.CreateSceneObject("ComboBomManager2", typeof(ComboBomManager)).GetComponent<ComboBomManager>();

			// Episode 1 is at nNotFxEp: no costume mana at start.
			stage.m_NowEpNum = 1;
			Drain(combo.CorStart());
			Drain(other.CorStart());
			Assert.Equal(0f, combo.S_fCurrectComboBomEnager);

			stage.m_NowEpNum = 5;
			combo.setComboBomCount(emBlockColors.emBlockColors_RED);
			combo.setComboBomCount(emBlockColors.emBlockColors_RED);
			combo.setComboBomCount((emBlockColors)((int)emBlockColors.emBlockColors_Back + 1));
			Assert.Equal(5f, combo.S_fCurrectComboBomEnager);
			Assert.Equal(0.1f, combo.m_sprNMana_P.fillAmount, 3);
			Assert.Equal(0f, other.S_fCurrectComboBomEnager);

			// A released handle holds nothing any more.
			Drain(combo.CorDestroy());
			Assert.Equal(0f, combo.S_fCurrectComboBomEnager);
		}

		static void Drain(System.Collections.IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}
}
