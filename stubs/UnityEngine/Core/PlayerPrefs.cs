// Stand-in for Unity 5 (engine): UnityEngine.PlayerPrefs, called members only. The values are kept
// in the file PlayerPrefs.txt under Application.persistentDataPath, loaded on first use and
// written on every change and on Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string kFileName = "PlayerPrefs.txt";

		private static Dictionary<string, object> s_dicValues;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, kFileName); }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_dicValues == null)
					Load();
				return s_dicValues;
			}
		}

		// One line a key: type letter (i, f, s), tab, key, tab, value; key and string values in Base64.
		private static void Load()
		{
			s_dicValues = new Dictionary<string, object>();
			string strPath = FilePath;
			if (!File.Exists(strPath))
				return;
			foreach (string strLine in File.ReadAllLines(strPath))
			{
				string[] parts = strLine.Split('\t');
				if (parts.Length != 3)
					continue;
				try
				{
					string strKey = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
					switch (parts[0])
					{
						case "i":
							s_dicValues[strKey] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							break;
						case "f":
							s_dicValues[strKey] = float.Parse(parts[2], CultureInfo.InvariantCulture);
							break;
						case "s":
							s_dicValues[strKey] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
							break;
					}
				}
				catch (FormatException)
				{
				}
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string strKey = Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Key));
				if (pair.Value is int)
					sb.Append("i\t").Append(strKey).Append('\t').Append(((int)pair.Value).ToString(CultureInfo.InvariantCulture));
				else if (pair.Value is float)
					sb.Append("f\t").Append(strKey).Append('\t').Append(((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
				else
					sb.Append("s\t").Append(strKey).Append('\t').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)pair.Value)));
				sb.Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		// Drops the values held in memory (tests); the file is read again on next use.
		internal static void ClearCache()
		{
			s_dicValues = null;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			if (Values.TryGetValue(key, out value) && value is int)
				return (int)value;
			return defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			if (Values.TryGetValue(key, out value) && value is float)
				return (float)value;
			return defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			if (Values.TryGetValue(key, out value) && value is string)
				return (string)value;
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// This stub rewrites the whole file on every SetInt, SetFloat, SetString, DeleteKey
			// and DeleteAll. Unity keeps changes in memory and writes them only on Save or when
			// the application quits.
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}
	}
}
