// Stand-in for the game's server, its CDN and its asset host: a small local program, not the real
// service. It listens on 127.0.0.1 only (HttpListener) and answers:
//   GET  <any path>.json  -> the CDN settings (game server and asset addresses point back here)
//   GET  /ab/<file>       -> an asset bundle, served as a blank file
//   GET  /ev/<no>/<file>  -> an event image, a blank PNG (StartUp.cs)
//   POST /gs              -> a game-server call, dispatched on the form field `type` to Handlers.T<type>
// Each player's state is a JSON object in a file of its own in the data folder (PlayerStore); the plain
// data it serves (stages, shop lists) are the JSON files of data/ (ServerData).
// Run: dotnet run --project stubs/GameServer -- <port> <dataFolder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		public const string GAME_PATH = "/gs";
		public const string BUNDLE_PATH = "/ab/";
		public const string EVENT_PATH = "/ev/";

		private HttpListener m_listener;
		private Thread m_thread;
		private string m_strBase;

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: GameServer <port> <dataFolder>");
				return 2;
			}
			Server server = Start(int.Parse(args[0]), args[1]);
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
			quit.WaitOne();
			server.Stop();
			return 0;
		}

		public static Server Start(int nPort, string strDataFolder)
		{
			PlayerStore.Open(strDataFolder);
			Server server = new Server();
			server.m_strBase = "http://127.0.0.1:" + nPort;
			server.m_listener = new HttpListener();
			server.m_listener.Prefixes.Add(server.m_strBase + "/");
			server.m_listener.Start();
			server.m_thread = new Thread(server.Loop);
			server.m_thread.IsBackground = true;
			server.m_thread.Start();
			Log("listening on " + server.m_strBase + ", data " + Path.GetFullPath(strDataFolder));
			return server;
		}

		public void Stop()
		{
			try
			{
				m_listener.Stop();
				m_listener.Close();
			}
			catch (Exception)
			{
			}
			m_thread.Join(2000);
			Log("stopped");
		}

		public static void Log(string strText)
		{
			Console.WriteLine("[server] " + strText);
		}

		// One request at a time: handlers need no locks.
		private void Loop()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Log("error: " + e);
					Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string strPath = request.Url.AbsolutePath;
			if (request.HttpMethod == "POST" && strPath == GAME_PATH)
			{
				string strBody;
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					strBody = reader.ReadToEnd();
				JsonObject reply = Dispatch(ParseForm(strBody));
				Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(reply.ToJsonString()));
			}
			else if (strPath.StartsWith(BUNDLE_PATH))
			{
				Log("GET " + strPath + " (blank bundle)");
				Reply(context, 200, "application/octet-stream", new byte[0]);
			}
			else if (strPath.StartsWith(EVENT_PATH))
			{
				Log("GET " + strPath + " (event image, blank)");
				Reply(context, 200, "image/png", Convert.FromBase64String(Handlers.EVENT_IMAGE));
			}
			else if (strPath.EndsWith(".json"))
			{
				Log("GET " + strPath + " (CDN)");
				Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(CdnReply().ToJsonString()));
			}
			else
			{
				Log(request.HttpMethod + " " + strPath + " (not here)");
				Reply(context, 404, "text/plain", new byte[0]);
			}
		}

		private static void Reply(HttpListenerContext context, int nStatus, string strType, byte[] arrBody)
		{
			try
			{
				context.Response.StatusCode = nStatus;
				context.Response.ContentType = strType;
				context.Response.ContentLength64 = arrBody.Length;
				context.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
			}
		}

		public static Dictionary<string, string> ParseForm(string strBody)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string strPair in strBody.Split('&'))
			{
				if (strPair.Length == 0)
					continue;
				int nEq = strPair.IndexOf('=');
				string strKey = nEq < 0 ? strPair : strPair.Substring(0, nEq);
				string strValue = nEq < 0 ? "" : strPair.Substring(nEq + 1);
				form[WebUtility.UrlDecode(strKey)] = WebUtility.UrlDecode(strValue);
			}
			return form;
		}

		// The player the request names (by uid, else by pid), the handler T<type>, the player saved after it.
		public static JsonObject Dispatch(Dictionary<string, string> form)
		{
			string strType;
			form.TryGetValue("type", out strType);
			JsonObject player = null;
			string strUid, strPid;
			if (form.TryGetValue("uid", out strUid) && strUid != "" && strUid != "-1")
				player = PlayerStore.Find(strUid);
			if (player == null && form.TryGetValue("pid", out strPid) && strPid != "")
				player = PlayerStore.FindByPid(strPid);

			MethodInfo method = typeof(Handlers).GetMethod("T" + strType, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			Log("POST type=" + strType + (player != null ? " uid=" + (string)player["uid"] : "") + (method == null ? " (no handler: {})" : ""));
			// The purse the client sends (SendUserDataSyc) is kept before anything answers from the player; not
			// on the login that loads an account on this device (auth "4444", CLoginGlobal.OnSelectChannelConnectOption):
			// the purse it sends is the device's previous account's.
			string strAuth;
			if (player != null && !(form.TryGetValue("auth", out strAuth) && strAuth == "4444"))
				Handlers.ApplyClientSync(form, player);
			JsonObject reply = null;
			try
			{
				if (method != null)
					reply = (JsonObject)method.Invoke(null, new object[] { form, player });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			if (player != null)
				PlayerStore.Save(player);
			return reply ?? new JsonObject();
		}

		private JsonObject CdnReply()
		{
			JsonObject cdn = new JsonObject();
			cdn["use"] = "1";
			cdn["gameServer"] = new JsonArray(m_strBase + GAME_PATH);
			cdn["android_url"] = "";
			cdn["timeoutGlobal"] = new JsonArray();
			cdn["assetsUrl"] = m_strBase + BUNDLE_PATH;
			cdn["itemUrl"] = m_strBase + "/item/";
			cdn["eventUrl"] = m_strBase + EVENT_PATH;
			cdn["applicationId"] = "local";
			cdn["webviewStatus"] = 0;
			cdn["friendReward"] = "N";
			cdn["itemMove"] = 5;
			cdn["continueMove"] = 5;
			cdn["guestEnable"] = "Y";
			cdn["couponEnable"] = "Y";
			foreach (string strLang in new[] { "English", "Korean", "Japanese", "Chinese", "Twiwan", "French", "German", "Italian", "Indonesian", "Portuguese", "Russian", "Spanish", "Thai", "Turkish" })
				cdn[strLang] = new JsonArray("The server cannot be reached.", "A new version is out.", "Checking data.", "");
			return cdn;
		}
	}
}
