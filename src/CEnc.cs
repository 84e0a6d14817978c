using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 저장 파일 필드 암호화.
/// Every save-file field is kept as the Base64 text of an AES-128-CBC cipher under one fixed key:
/// the save classes write a field under its name and read many back without it (iVerCode,
/// iSlotIndex ...), so the field name does not change the cipher. The bool argument is kept by
/// every caller and does not change it either, so a field written with one setting reads back with
/// the other.
/// </summary>
public static class CEnc
{
	// 저장 파일 형식 버전. A save written before the version field existed reads as this one.
	public const int VERCODE = 1;

	private const string SALT = "CEnc.Field";

	#region Encrypt

	public static string Encrypt(string strKey, string strValue, bool bFlag)
	{
		return EncryptText(strKey, strValue);
	}

	public static string Encrypt(string strKey, string strValue)
	{
		return EncryptText(strKey, strValue);
	}

	public static string Encrypt(string strKey, object value, bool bFlag)
	{
		return EncryptText(strKey, ToText(value));
	}

	public static string Encrypt(string strKey, object value)
	{
		return EncryptText(strKey, ToText(value));
	}

	public static string Encrypt(string strValue, bool bFlag)
	{
		return EncryptText(string.Empty, strValue);
	}

	public static string Encrypt(object value, bool bFlag)
	{
		return EncryptText(string.Empty, ToText(value));
	}

	#endregion

	#region Decrypt

	public static string Decrypt(string strKey, string strText, bool bFlag)
	{
		return DecryptText(strKey, strText);
	}

	public static string Decrypt(string strKey, string strText)
	{
		return DecryptText(strKey, strText);
	}

	public static string Decrypt(string strText, bool bFlag)
	{
		return DecryptText(string.Empty, strText);
	}

	#endregion

	#region MD5

	/// <summary>
	/// 문자열의 MD5 (소문자 16진수 32자리).
	/// </summary>
	public static string CalculateMD5Hash(string strInput)
	{
		if (strInput == null)
			strInput = string.Empty;

		using (MD5 md5 = MD5.Create())
		{
			return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(strInput)));
		}
	}

	/// <summary>
	/// 파일 내용의 MD5 (소문자 16진수 32자리). A missing file gives an empty string.
	/// </summary>
	public static string GetMD5OfFile(string strPath)
	{
		if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
			return string.Empty;

		using (MD5 md5 = MD5.Create())
		using (FileStream fs = File.OpenRead(strPath))
		{
			return ToHex(md5.ComputeHash(fs));
		}
	}

	#endregion

	private static string ToText(object value)
	{
		if (value == null)
			return null;
		IFormattable f = value as IFormattable;
		if (f != null)
			return f.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
		return value.ToString();
	}

	private static string ToHex(byte[] bytes)
	{
		StringBuilder sb = new StringBuilder(bytes.Length * 2);
		for (int i = 0; i < bytes.Length; i++)
			sb.Append(bytes[i].ToString("x2"));
		return sb.ToString();
	}

	private static void MakeKey(out byte[] key, out byte[] iv)
	{
		using (SHA256 sha = SHA256.Create())
		{
			byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(SALT));
			key = new byte[16];
			iv = new byte[16];
			Array.Copy(hash, 0, key, 0, 16);
			Array.Copy(hash, 16, iv, 0, 16);
		}
	}

	// null 은 null 로 남긴다 (저장되지 않은 필드).
	private static string EncryptText(string strKey, string strValue)
	{
		if (strValue == null)
			return null;

		byte[] key, iv;
		MakeKey(out key, out iv);
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			aes.IV = iv;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (ICryptoTransform enc = aes.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(strValue);
				return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
			}
		}
	}

	// 풀 수 없는 텍스트는 오류를 남기고 null 을 돌려준다.
	private static string DecryptText(string strKey, string strText)
	{
		if (strText == null)
			return null;
		if (strText.Length == 0)
			return string.Empty;

		byte[] key, iv;
		MakeKey(out key, out iv);
		try
		{
			byte[] cipher = Convert.FromBase64String(strText);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.IV = iv;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				using (ICryptoTransform dec = aes.CreateDecryptor())
				{
					return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipher, 0, cipher.Length));
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CEnc.Decrypt failed for field '" + strKey + "': " + e.Message);
			return null;
		}
	}
}
