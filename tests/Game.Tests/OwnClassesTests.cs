/*
 * Checks that the game's CDN settings download reaches a local web server and that its settings
 * are applied. LocalWeb serves one fixed answer on a free loopback port and points the game's WWW
 * base at it through an environment variable until disposed. Pump steps engine frames until a
 * condition holds. The test builds the needed managers, waits for CFileManger's start, and has
 * LocalWeb serve a settings JSON. It then runs GetCDNDataforGame until the login wrapper's break
 * flag clears and checks the applied values.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The project's own missing classes: the CDN settings' web call.
	public class OwnClassesTests
	{
		// A local web server for the test: every request answers m_strGetAnswer; the POSTs' bodies are kept.
		internal sealed class LocalWeb : IDisposable
		{
			readonly HttpListener m_listener = new HttpListener();
			public string m_strGetAnswer;
			public readonly System.Collections.Concurrent.ConcurrentQueue<string> m_queuePosts = new System.Collections.Concurrent.ConcurrentQueue<string>();

			public LocalWeb()
			{
				// Port 0 lets the system pick a free loopback port; the probe is stopped so the
				// listener can take that port under its HTTP prefix.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				string strBase = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				m_listener.Prefixes.Add(strBase + "/");
				m_listener.Start();
				Task.Run(Serve);
				// Set only once the listener has started, so game requests built from this
				// variable reach a running server.
				Environment.SetEnvironmentVariable(WWW.WEB_BASE_VARIABLE, strBase);
			}

			async Task Serve()
			{
				while (m_listener.IsListening)
				{
					HttpListenerContext ctx;
					try
					{
						// Closing the listener in Dispose makes the pending GetContextAsync throw,
						// which ends the serve loop.
						ctx = await m_listener.GetContextAsync();
					}
					catch (Exception)
					{
						return;
					}
					// Only requests with a body are queued, so plain GETs leave m_queuePosts
					// untouched.
					if (ctx.Request.HasEntityBody)
						m_queuePosts.Enqueue(new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd());
					byte[] bytes = Encoding.UTF8.GetBytes(m_strGetAnswer);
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
		internal static void Pump(Func<bool> done)
		{
			// At most 2000 frames with a 2 ms sleep each; if done never holds, the final assert
			// fails the test.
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
			// The country code is set and the download started only after CFileManger reports its
			// start finished.
			Pump(() => SingletonNotCreate<CFileManger>.Instance.m_bFinishStart);
			SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode = "JP";
			StringBuilder sb = new StringBuilder("{\"use\":\"1\",\"gameServer\":[\"http://game.example/s\"],\"android_url\":\"http://patch.example\",");
			sb.Append("\"timeoutGlobal\":[[\"KR\",10],[\"JP\",20]],\"assetsUrl\":\"http://assets.example/\",\"itemUrl\":\"http://items.example/\",");
			sb.Append("\"eventUrl\":\"e\",\"applicationId\":\"app\",\"webviewStatus\":\"1\",\"friendReward\":\"N\",\"itemMove\":3,\"continueMove\":5,");
			sb.Append("\"guestEnable\":\"N\",\"couponEnable\":\"N\"");
			// Adds one entry per language index 0 to 13 under Change_LangCode's key, which later
			// yields the 14 fan pages checked below.
			for (int i = 0; i < 14; i++)
				sb.Append(",\"" + SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i) + "\":[\"err\",\"update\",\"check\",\"http://fan.example/" + i + "\"]");
			sb.Append("}");
			try
			{
				using (LocalWeb web = new LocalWeb())
				{
					web.m_strGetAnswer = sb.ToString();
					// Pump below waits for this flag to turn false again, marking the download's
					// handling as finished.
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
				// fMaxTimeOut is static, so its old value is restored even when an assert fails,
				// keeping other tests unaffected.
				CWWWManager.fMaxTimeOut = fOldTimeOut;
			}
		}
	}
}
