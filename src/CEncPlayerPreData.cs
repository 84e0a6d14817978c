using System.Globalization;
using UnityEngine;

/// <summary>
/// 암호화된 PlayerPrefs.
/// Each value is stored with PlayerPrefs.SetString under its own key, as the CEnc cipher text of
/// the value keyed by that key; a missing or unreadable key returns the default.
/// </summary>
public static class CEncPlayerPreData
{
	public static void SetEncString(string strKey, string strValue)
	{
		if (strValue == null)
		{
			PlayerPrefs.DeleteKey(strKey);
		}
		else
		{
			PlayerPrefs.SetString(strKey, CEnc.Encrypt(strKey, strValue, true));
		}
		PlayerPrefs.Save();
	}

	public static string GetEncString(string strKey, string strDefault = "")
	{
		if (!PlayerPrefs.HasKey(strKey))
			return strDefault;

		string strValue = CEnc.Decrypt(strKey, PlayerPrefs.GetString(strKey), true);
		return strValue ?? strDefault;
	}

	public static void SetEncInt(string strKey, int nValue)
	{
		SetEncString(strKey, nValue.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetEncInt(string strKey, int nDefault = 0)
	{
		string strValue = GetEncString(strKey, null);
		int nValue;
		if (strValue != null && int.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue))
			return nValue;
		return nDefault;
	}

	public static void SetEncFloat(string strKey, float fValue)
	{
		SetEncString(strKey, fValue.ToString("R", CultureInfo.InvariantCulture));
	}

	public static float GetEncFloat(string strKey, float fDefault = 0f)
	{
		string strValue = GetEncString(strKey, null);
		float fValue;
		if (strValue != null && float.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
			return fValue;
		return fDefault;
	}
}
