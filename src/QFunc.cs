using System;
using System.Globalization;

/// <summary>
/// 숫자 표시 도우미.
/// </summary>
public static class QFunc
{
	/// <summary>
	/// 1234567 -> "1,234,567".
	/// </summary>
	public static string CommaString(long nValue)
	{
		return nValue.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Puts thousands commas into every run of digits in the text, so "500x3" stays "500x3" and
	/// "12000x3" becomes "12,000x3".
	/// </summary>
	public static string CommaString(string strValue)
	{
		if (string.IsNullOrEmpty(strValue))
			return strValue;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int i = 0;
		while (i < strValue.Length)
		{
			if (char.IsDigit(strValue[i]))
			{
				int nStart = i;
				while (i < strValue.Length && char.IsDigit(strValue[i]))
					i++;
				long nNum;
				string strDigits = strValue.Substring(nStart, i - nStart);
				if (long.TryParse(strDigits, NumberStyles.None, CultureInfo.InvariantCulture, out nNum))
					sb.Append(CommaString(nNum));
				else
					sb.Append(strDigits);
			}
			else
			{
				sb.Append(strValue[i]);
				i++;
			}
		}
		return sb.ToString();
	}
}
