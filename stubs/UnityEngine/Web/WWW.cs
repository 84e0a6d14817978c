// Stand-in for Unity 5 (engine): WWW and WWWForm, called members only.
// Requests are real HTTP, but only to this machine: the environment variable GAME_WEB_BASE (for example
// http://127.0.0.1:8080) takes the place of the URL's scheme, host and port, and the path and query are kept.
// Without it a request ends at once with "Cannot resolve destination host", as on a phone with no connection.
// A file:// URL reads the local file. The request runs on a background task; a coroutine that yields the WWW
// waits until isDone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		public const string WEB_BASE_VARIABLE = "GAME_WEB_BASE";
		private const string NO_HOST_ERROR = "Cannot resolve destination host";

		private static HttpClient s_Client;
		// Requests on the wire: while there are any, a frame takes at least its simulated step of
		// real time (PaceFrame), so a wait measured in game time is a true wait on the network.
		private static int s_nInFlight;
		private static readonly System.Diagnostics.Stopwatch s_FrameClock = System.Diagnostics.Stopwatch.StartNew();
		private int m_nInFlight;

		private readonly string m_strUrl;
		private readonly object m_lock = new object();
		private volatile bool m_bDone = false;
		private string m_strError;
		private byte[] m_arrBytes = new byte[0];
		private CancellationTokenSource m_Cancel = new CancellationTokenSource();
		private Texture2D m_Texture;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_strUrl = url ?? "";
			Start(postData, headers);
		}

		public string url
		{
			get { return m_strUrl; }
		}

		public bool isDone
		{
			get { return m_bDone; }
		}

		public float progress
		{
			get { return m_bDone ? 1f : 0f; }
		}

		// Null when the request went well.
		public string error
		{
			get
			{
				lock (m_lock)
					return m_strError;
			}
		}

		public byte[] bytes
		{
			get
			{
				lock (m_lock)
					return m_arrBytes;
			}
		}

		public string text
		{
			get
			{
				byte[] arr = bytes;
				if (arr == null || arr.Length == 0)
					return "";
				return Encoding.UTF8.GetString(arr);
			}
		}

		// A new texture from the downloaded image each time (8x8 when the data is not an image).
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				m_Texture = tex;
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex == null)
				return;
			tex.LoadImage(bytes);
		}

		internal override bool KeepWaiting
		{
			get { return !m_bDone; }
		}

		public void Dispose()
		{
			if (!m_bDone)
			{
				try
				{
					m_Cancel.Cancel();
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public static string EscapeURL(string s)
		{
			if (s == null)
				return null;
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			if (s == null)
				return null;
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		internal static void PaceFrame(float fStep)
		{
			int nWait = (int)(fStep * 1000f - s_FrameClock.Elapsed.TotalMilliseconds);
			if (Volatile.Read(ref s_nInFlight) > 0 && nWait > 0)
			{
				Thread.Sleep(nWait);
				// under faketime (./play's GAME_CLOCK) a timed wait returns at once: the rest of the step is spun out
				while (s_FrameClock.Elapsed.TotalMilliseconds < fStep * 1000f)
					Thread.Yield();
			}
			s_FrameClock.Restart();
		}

		private void Finish(string strError, byte[] arrBytes)
		{
			if (Interlocked.Exchange(ref m_nInFlight, 0) == 1)
				Interlocked.Decrement(ref s_nInFlight);
			lock (m_lock)
			{
				m_strError = strError;
				m_arrBytes = arrBytes ?? new byte[0];
			}
			m_bDone = true;
		}

		// The address the request really goes to: the local base with the URL's path and query, or null.
		internal static string MapToLocal(string strUrl)
		{
			string strBase = Environment.GetEnvironmentVariable(WEB_BASE_VARIABLE);
			if (string.IsNullOrEmpty(strBase))
				return null;
			// Only this machine: any other base is refused, as no address.
			Uri baseUri;
			if (!Uri.TryCreate(strBase, UriKind.Absolute, out baseUri) || !baseUri.IsLoopback)
			{
				Debug.LogError(WEB_BASE_VARIABLE + " is not this machine: " + strBase);
				return null;
			}
			Uri uri;
			if (!Uri.TryCreate(strUrl, UriKind.Absolute, out uri))
				return null;
			return strBase.TrimEnd('/') + uri.PathAndQuery;
		}

		private void Start(byte[] postData, Dictionary<string, string> headers)
		{
			if (m_strUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile();
				return;
			}
			string strTarget = MapToLocal(m_strUrl);
			if (strTarget == null)
			{
				Finish(NO_HOST_ERROR, null);
				return;
			}

			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, strTarget);
			if (postData != null)
			{
				ByteArrayContent content = new ByteArrayContent(postData);
				content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				request.Content = content;
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> pair in headers)
				{
					if (request.Content != null && pair.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(pair.Key);
						request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
					}
					else
						request.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
				}
			}

			if (s_Client == null)
				s_Client = new HttpClient();
			Interlocked.Exchange(ref m_nInFlight, 1);
			Interlocked.Increment(ref s_nInFlight);
			HttpClient client = s_Client;
			CancellationToken token = m_Cancel.Token;
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.SendAsync(request, token).ConfigureAwait(false))
					{
						byte[] arrBody = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						string strError = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
						Finish(strError, arrBody);
					}
				}
				catch (OperationCanceledException)
				{
					Finish("Request aborted", null);
				}
				catch (HttpRequestException e)
				{
					Finish(e.Message, null);
				}
				catch (Exception e)
				{
					Finish(e.Message, null);
				}
			});
		}

		private void ReadFile()
		{
			string strPath;
			try
			{
				strPath = new Uri(m_strUrl).LocalPath;
			}
			catch (UriFormatException)
			{
				strPath = m_strUrl.Substring("file://".Length);
			}
			try
			{
				Finish(null, File.ReadAllBytes(strPath));
			}
			catch (Exception e)
			{
				if (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
					Finish("Couldn't open file " + strPath, null);
				else
					throw;
			}
		}
	}

	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_listFields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_listFields.Add(new KeyValuePair<string, string>(fieldName ?? "", value ?? ""));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> dic = new Dictionary<string, string>();
				dic["Content-Type"] = "application/x-www-form-urlencoded";
				return dic;
			}
		}

		// Url-encoded fields.
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < m_listFields.Count; i++)
				{
					if (i > 0)
						sb.Append('&');
					sb.Append(WWW.EscapeURL(m_listFields[i].Key)).Append('=').Append(WWW.EscapeURL(m_listFields[i].Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
