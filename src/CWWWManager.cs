using System;
using System.Collections;
using System.IO;
using System.Text;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 웹 통신 관리 (WWW).
/// GET and POST read a JSON answer, LOGPOST the raw text of the log server's answer, and the two
/// image calls a texture. Every request gives up after fMaxTimeOut seconds (emWWWResult_timeOut);
/// a network error or an answer that cannot be read ends in emWWWResult_Error. While
/// m_bWaitPatch is set (an update popup is up) new requests wait.
/// </summary>
public class CWWWManager : Singleton<CWWWManager>
{
	public delegate void FuncCallBack(JSONNode jsonData, emWWWResult result);
	public delegate void FuncCallBackText(string strData, emWWWResult result);
	public delegate void FuncCallBackImage(Texture2D img, emWWWResult result);

	// 요청 제한 시간 (초), CDN 설정으로 바뀐다.
	public static float fMaxTimeOut = 15.0f;

	// 패치 팝업이 떠 있는 동안 요청을 멈춘다.
	public static bool m_bWaitPatch = false;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	#region 요청

	public IEnumerator GET(string strUrl, FuncCallBack callBack = null)
	{
		WWW www = null;
		emWWWResult result = emWWWResult.emWWWResult_Error;
		yield return StartCoroutine(CorRequest(strUrl, (WWWForm)null, w => www = w, r => result = r));

		InvokeJson(www, result, callBack);
	}

	public IEnumerator POST(string strUrl, string strPostData, FuncCallBack callBack = null)
	{
		WWW www = null;
		emWWWResult result = emWWWResult.emWWWResult_Error;
		yield return StartCoroutine(CorRequest(strUrl, MakeForm(strPostData), w => www = w, r => result = r));

		InvokeJson(www, result, callBack);
	}

	/// <summary>
	/// 로그 서버 전송: the JSON text is posted as the body; the callback gets the answer's text.
	/// </summary>
	public IEnumerator LOGPOST(string strUrl, string strJsonData, FuncCallBackText callBack = null)
	{
		WWW www = null;
		emWWWResult result = emWWWResult.emWWWResult_Error;
		byte[] body = Encoding.UTF8.GetBytes(strJsonData ?? string.Empty);
		yield return StartCoroutine(CorRequest(strUrl, body, w => www = w, r => result = r));

		string strText = (result == emWWWResult.emWWWResult_OK) ? www.text : string.Empty;
		if (www != null)
			www.Dispose();
		if (callBack != null)
			callBack(strText, result);
	}

	/// <summary>
	/// 이미지를 받아 strFilePath 에 저장한다 (경로가 비었으면 저장하지 않는다).
	/// </summary>
	public IEnumerator GetIMGSaveFile(string strUrl, string strFilePath, FuncCallBackImage callBack = null)
	{
		WWW www = null;
		emWWWResult result = emWWWResult.emWWWResult_Error;
		yield return StartCoroutine(CorRequest(strUrl, (WWWForm)null, w => www = w, r => result = r));

		Texture2D tex = null;
		if (result == emWWWResult.emWWWResult_OK)
		{
			tex = www.texture;
			if (MyUtil.isErrorImage(tex))
			{
				tex = null;
				result = emWWWResult.emWWWResult_FailLoadTexture;
			}
			else if (!string.IsNullOrEmpty(strFilePath))
			{
				try
				{
					string strDir = Path.GetDirectoryName(strFilePath);
					if (!string.IsNullOrEmpty(strDir) && !Directory.Exists(strDir))
						Directory.CreateDirectory(strDir);
					File.WriteAllBytes(strFilePath, www.bytes);
				}
				catch (Exception e)
				{
					Debug.LogError("CWWWManager.GetIMGSaveFile : " + e.Message);
				}
			}
		}
		if (www != null)
			www.Dispose();
		if (callBack != null)
			callBack(tex, result);
	}

	public IEnumerator GetIMGNoSaveFile(string strUrl, FuncCallBackImage callBack = null)
	{
		yield return StartCoroutine(GetIMGSaveFile(strUrl, string.Empty, callBack));
	}

	#endregion

	#region 내부

	// "a=1&b=2" 형태의 post 문자열을 폼으로.
	private static WWWForm MakeForm(string strPostData)
	{
		WWWForm form = new WWWForm();
		if (string.IsNullOrEmpty(strPostData))
		{
			form.AddField("", "");
			return form;
		}

		string[] pairs = strPostData.Split('&');
		for (int i = 0; i < pairs.Length; i++)
		{
			if (pairs[i].Length == 0)
				continue;
			int nEq = pairs[i].IndexOf('=');
			if (nEq < 0)
				form.AddField(pairs[i], "");
			else
				form.AddField(pairs[i].Substring(0, nEq), pairs[i].Substring(nEq + 1));
		}
		return form;
	}

	private IEnumerator CorRequest(string strUrl, WWWForm form, Action<WWW> setWWW, Action<emWWWResult> setResult)
	{
		while (m_bWaitPatch)
			yield return null;

		WWW www = (form == null) ? new WWW(strUrl) : new WWW(strUrl, form);
		yield return StartCoroutine(CorWait(www, setWWW, setResult));
	}

	private IEnumerator CorRequest(string strUrl, byte[] body, Action<WWW> setWWW, Action<emWWWResult> setResult)
	{
		while (m_bWaitPatch)
			yield return null;

		WWW www = (body == null) ? new WWW(strUrl) : new WWW(strUrl, body);
		yield return StartCoroutine(CorWait(www, setWWW, setResult));
	}

	// 완료 또는 제한 시간까지 기다린다.
	private IEnumerator CorWait(WWW www, Action<WWW> setWWW, Action<emWWWResult> setResult)
	{
		float fStart = Time.realtimeSinceStartup;
		while (!www.isDone)
		{
			if (Time.realtimeSinceStartup - fStart > fMaxTimeOut)
			{
				Debug.LogWarning("CWWWManager time out : " + www.url);
				www.Dispose();
				setWWW(null);
				setResult(emWWWResult.emWWWResult_timeOut);
				yield break;
			}
			yield return null;
		}

		setWWW(www);
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogWarning("CWWWManager error : " + www.url + " : " + www.error);
			setResult(emWWWResult.emWWWResult_Error);
		}
		else
		{
			setResult(emWWWResult.emWWWResult_OK);
		}
	}

	private static void InvokeJson(WWW www, emWWWResult result, FuncCallBack callBack)
	{
		JSONNode json = null;
		if (result == emWWWResult.emWWWResult_OK)
		{
			try
			{
				json = JSON.Parse(www.text);
			}
			catch (Exception e)
			{
				Debug.LogWarning("CWWWManager json : " + e.Message);
				json = null;
			}
			if (json == null)
				result = emWWWResult.emWWWResult_Error;
		}
		if (www != null)
			www.Dispose();
		if (callBack != null)
			callBack(json, result);
	}

	#endregion
}
