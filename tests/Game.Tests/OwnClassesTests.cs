using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 6: the project's own missing classes: the web calls and the scene changes.
	public class OwnClassesTests
	{
		// A local web server for the test: GET answers JSON, POST echoes its body as JSON,
		// /text answers a cut-off JSON text (an unclosed string), /hang never answers.
		sealed class LocalWeb : IDisposable
		{
			readonly HttpListener m_listener = new HttpListener();
			public readonly string m_strBase;
			// When set, every GET answers this text.
			public string m_strGetAnswer;

			public LocalWeb()
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				m_strBase = "http://127.0.0.1:" + nPort;
				m_listener.Prefixes.Add(m_strBase + "/");
				m_listener.Start();
				Task.Run(Serve);
				Environment.SetEnvironmentVariable(WWW.WEB_BASE_VARIABLE, m_strBase);
			}

			async Task Serve()
			{
				while (m_listener.IsListening)
				{
					HttpListenerContext ctx;
					try
					{
						ctx = await m_listener.GetContextAsync();
					}
					catch (Exception)
					{
						return;
					}
					string strPath = ctx.Request.Url.AbsolutePath;
					if (strPath == "/hang")
						continue;
					string strBody;
					using (StreamReader reader = new StreamReader(ctx.Request.InputStream))
						strBody = reader.ReadToEnd();
					string strAnswer;
					if (strPath == "/text")
						strAnswer = "{\"use\":\"1";
					else if (m_strGetAnswer != null && ctx.Request.HttpMethod == "GET")
						strAnswer = m_strGetAnswer;
					else if (ctx.Request.HttpMethod == "POST")
						strAnswer = "{\"method\":\"POST\",\"body\":\"" + strBody + "\"}";
					else
						strAnswer = "{\"method\":\"GET\",\"use\":\"1\",\"query\":\"" + ctx.Request.Url.Query + "\"}";
					byte[] bytes = Encoding.UTF8.GetBytes(strAnswer);
					ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
					ctx.Response.Close();
				}
			}

			public void Dispose()
			{
				Environment.SetEnvironmentVariable(WWW.WEB_BASE_VARIABLE, null);
				m_listener.Close();
			}
		}

		// Runs frames (with a little real time for the request thread) until done.
		static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 2000 && !done(); i++)
			{
				EngineHost.Step();
				Thread.Sleep(2);
			}
			Assert.True(done());
		}

		// The launch settings from the CDN, through the game's own CDataManager.GetCDNDataforGame: the
		// request goes to this machine, the settings are applied and login may go on.
		[Fact]
		public void CdnSettingsAreFetchedAndApplied()
		{
			TestHost.Fresh();
			float fOldTimeOut = CWWWManager.fMaxTimeOut;
			EngineHost.CreateSceneObject("CMainSceneManager", typeof(CMainSceneManager), typeof(CScreenManager));
			EngineHost.CreateSceneObject("CFileManger", typeof(CFileManger));
			EngineHost.CreateSceneObject("CLoginWrapper", typeof(CLoginWrapper));
			EngineHost.CreateSceneObject("CLocaleManager", typeof(CLocaleManager));
			Pump(() => SingletonNotCreate<CFileManger>.Instance.m_bFinishStart);
			SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode = "JP";
			StringBuilder sb = new StringBuilder("{\"use\":\"1\",\"gameServer\":[\"http://game.example/s\"],\"android_url\":\"http://patch.example\",");
			sb.Append("\"timeoutGlobal\":[[\"KR\",10],[\"JP\",20]],\"assetsUrl\":\"http://assets.example/\",\"itemUrl\":\"http://items.example/\",");
			sb.Append("\"eventUrl\":\"e\",\"applicationId\":\"app\",\"webviewStatus\":\"1\",\"friendReward\":\"N\",\"itemMove\":3,\"continueMove\":5,");
			sb.Append("\"guestEnable\":\"N\",\"couponEnable\":\"N\"");
			for (int i = 0; i < 14; i++)
				sb.Append(",\"" + SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i) + "\":[\"err\",\"update\",\"check\",\"http://fan.example/" + i + "\"]");
			sb.Append("}");
			try
			{
				using (LocalWeb web = new LocalWeb())
				{
					web.m_strGetAnswer = sb.ToString();
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					CDataManager data = Singleton<CDataManager>.Instance;
					data.StartCoroutine(data.GetCDNDataforGame());
					Pump(() => !SingletonNotCreate<CLoginWrapper>.Instance.IsBreak);
				}
				// The timeout of the player's country, not the first entry's.
				Assert.Equal(20f, CWWWManager.fMaxTimeOut);
				Assert.Equal("http://assets.example/", BundleDefine.MCS_ASSETBUNDLE_URL);
				Assert.Equal("http://assets.example/", CEncPlayerPreData.GetEncString("assetsUrl", ""));
				Assert.False(SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset);
				Assert.Equal(14, SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Count);
				Assert.Equal(3, SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iItemMove_Count);
			}
			finally
			{
				CWWWManager.fMaxTimeOut = fOldTimeOut;
			}
		}

		[Fact]
		public void WebGetAndPostReachTheLocalServer()
		{
			TestHost.Fresh();
			float fOldTimeOut = CWWWManager.fMaxTimeOut;
			CWWWManager.fMaxTimeOut = 600f;
			try
			{
				using (new LocalWeb())
				{
					CWWWManager web = Singleton<CWWWManager>.Instance;
					JSONNode getJson = null, postJson = null;
					emWWWResult getResult = emWWWResult.emWWWResult_Error, postResult = emWWWResult.emWWWResult_Error;
					bool bGet = false, bPost = false;

					// The address the code names is replaced by the local base; path and query are kept.
					web.StartCoroutine(web.GET("http://cdn.example.com/block/cdn.json?v=3", (j, r) => { getJson = j; getResult = r; bGet = true; }));
					web.StartCoroutine(web.POST("http://203.0.113.5/server", "type=10022&id=ab", (j, r) => { postJson = j; postResult = r; bPost = true; }));
					Pump(() => bGet && bPost);

					Assert.Equal(emWWWResult.emWWWResult_OK, getResult);
					Assert.Equal("GET", (string)getJson["method"]);
					Assert.Equal("1", (string)getJson["use"]);
					Assert.Equal("?v=3", (string)getJson["query"]);
					Assert.Equal(emWWWResult.emWWWResult_OK, postResult);
					Assert.Equal("POST", (string)postJson["method"]);
					Assert.Equal("type=10022&id=ab", (string)postJson["body"]);
				}
			}
			finally
			{
				CWWWManager.fMaxTimeOut = fOldTimeOut;
			}
		}

		[Fact]
		public void WebErrorsReachTheCallbackAsErrorOrTimeOut()
		{
			TestHost.Fresh();
			CWWWManager web = Singleton<CWWWManager>.Instance;

			// No local base: no network, as on a phone without a connection.
			JSONNode json = JSON.Parse("{\"a\":1}");
			emWWWResult result = emWWWResult.emWWWResult_OK;
			bool bDone = false;
			web.StartCoroutine(web.GET("http://cdn.example.com/block/cdn.json", (j, r) => { json = j; result = r; bDone = true; }));
			Pump(() => bDone);
			Assert.Equal(emWWWResult.emWWWResult_Error, result);
			Assert.Null(json);

			float fOldTimeOut = CWWWManager.fMaxTimeOut;
			try
			{
				using (new LocalWeb())
				{
					// An answer that cannot be read is an error.
					bDone = false;
					result = emWWWResult.emWWWResult_OK;
					web.StartCoroutine(web.POST("http://203.0.113.5/text", "a=1", (j, r) => { json = j; result = r; bDone = true; }));
					CWWWManager.fMaxTimeOut = 600f;
					Pump(() => bDone);
					Assert.Equal(emWWWResult.emWWWResult_Error, result);
					Assert.Null(json);

					// A server that never answers: the request gives up after fMaxTimeOut seconds.
					CWWWManager.fMaxTimeOut = 1f;
					bDone = false;
					web.StartCoroutine(web.GET("http://203.0.113.5/hang", (j, r) => { json = j; result = r; bDone = true; }));
					EngineHost.Run(20);
					Assert.False(bDone);
					EngineHost.Run(20);
					Assert.True(bDone);
					Assert.Equal(emWWWResult.emWWWResult_timeOut, result);
				}
			}
			finally
			{
				CWWWManager.fMaxTimeOut = fOldTimeOut;
			}
		}

		[Fact]
		public void SceneChangeLoadsTheSceneOfItsKindAndKeepsTheManagers()
		{
			TestHost.Fresh();
			string strLoaded = null;
			Action<string> onLoad = s => strLoaded = s;
			EngineHost.SceneLoading += onLoad;
			try
			{
				CSceneChageManager change = EngineHost.CreateSceneObject("CSceneChageManager", typeof(CSceneChageManager)).GetComponent<CSceneChageManager>();
				GameObject sceneOnly = new GameObject("SceneOnly");

				change.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
				EngineHost.Step();

				Assert.Equal(SceneManager.strSceneNameMapScene, strLoaded);
				Assert.Equal(SceneManager.strSceneNameMapScene, SceneManager.GetCurrentSceneName());
				Assert.True(sceneOnly == null);
				Assert.True(change != null);
				Assert.Same(change, SingletonNotCreate<CSceneChageManager>.Instance);
				Assert.Equal(CSceneChageManager.emSceneType.MapScene, change.emType);

				// Every way into a game goes to the one game scene.
				strLoaded = null;
				change.ChageInitScene(CSceneChageManager.emSceneType.MapToGameScene);
				EngineHost.Step();
				string strGameScene = strLoaded;
				strLoaded = null;
				change.ChageInitScene(CSceneChageManager.emSceneType.GameToGameScene);
				EngineHost.Step();
				Assert.NotNull(strGameScene);
				Assert.Equal(strGameScene, strLoaded);
				Assert.NotEqual(SceneManager.strSceneNameMapScene, strGameScene);
			}
			finally
			{
				EngineHost.SceneLoading -= onLoad;
			}
		}
	}
}
