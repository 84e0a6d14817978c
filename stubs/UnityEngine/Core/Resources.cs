// Stand-in for Unity 5 (engine): UnityEngine.Resources, called members only. Art that is not in
// the repository loads as null, as Unity does for a missing asset. Under the Resources folder
// (env var GAME_RESOURCES_PATH, else "Resources" in the repository root) a job's prefab may be
// "<path>.prefab.txt" in the object text format (ObjectText.cs: the root's components, children by
// path with their components, fields, array sizes), and a text asset
// "<path>.txt", ".json" or ".bytes"; a sprite sheet "<path>.sprites.txt" naming its (blank) sprites;
// a data asset (ScriptableObject) "<path>.asset.txt" naming its type on its first line (its fields
// keep their defaults: an empty table; a line "field[N]" gives that table N blank rows).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static string s_strRootPath;
		private static Dictionary<string, Object> s_dicLoaded = new Dictionary<string, Object>();

		internal static string RootPath
		{
			get
			{
				if (s_strRootPath == null)
				{
					string strPath = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
					if (string.IsNullOrEmpty(strPath))
						strPath = Path.Combine(FindRepoRoot(), "Resources");
					s_strRootPath = Path.GetFullPath(strPath);
				}
				return s_strRootPath;
			}
		}

		// The folder holding Game.csproj, found by walking up from the program's folder.
		private static string FindRepoRoot()
		{
			string strDir = AppContext.BaseDirectory;
			while (!string.IsNullOrEmpty(strDir))
			{
				if (File.Exists(Path.Combine(strDir, "Game.csproj")))
					return strDir;
				strDir = Path.GetDirectoryName(strDir.TrimEnd('/', '\\'));
			}
			return Directory.GetCurrentDirectory();
		}

		internal static void ClearCache()
		{
			s_dicLoaded.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			Type type = systemTypeInstance ?? typeof(Object);

			if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = LoadPrefab(path);
				if (!ReferenceEquals(prefab, null))
				{
					if (type.IsAssignableFrom(typeof(GameObject)))
						return prefab;
					return prefab.GetComponent(type);
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadTextAsset(path);
				if (!ReferenceEquals(text, null))
					return text;
			}
			if (type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type))
				return LoadDataAsset(path, type);
			return null;
		}

		private static GameObject LoadPrefab(string path)
		{
			string strKey = "prefab:" + path;
			Object cached;
			if (s_dicLoaded.TryGetValue(strKey, out cached) && !Object.IsNull(cached))
				return (GameObject)cached;
			string strFile = Path.Combine(RootPath, path + ".prefab.txt");
			if (!File.Exists(strFile))
				return null;
			GameObject prefab = ObjectText.BuildPrefab(Path.GetFileName(path), strFile);
			s_dicLoaded[strKey] = prefab;
			return prefab;
		}

		private static TextAsset LoadTextAsset(string path)
		{
			string strKey = "text:" + path;
			Object cached;
			if (s_dicLoaded.TryGetValue(strKey, out cached) && !Object.IsNull(cached))
				return (TextAsset)cached;
			foreach (string strExt in new string[] { ".txt", ".json", ".bytes" })
			{
				string strFile = Path.Combine(RootPath, path + strExt);
				if (File.Exists(strFile))
				{
					TextAsset asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(strFile));
					s_dicLoaded[strKey] = asset;
					return asset;
				}
			}
			return null;
		}

		private static Object LoadDataAsset(string path, Type type)
		{
			string strKey = "asset:" + path;
			Object cached;
			if (s_dicLoaded.TryGetValue(strKey, out cached) && !Object.IsNull(cached))
				return type.IsInstanceOfType(cached) ? cached : null;
			string strFile = Path.Combine(RootPath, path + ".asset.txt");
			if (!File.Exists(strFile))
				return null;
			string strType = File.ReadAllLines(strFile)[0].Trim();
			Type assetType = EngineHost.FindType(strType, typeof(ScriptableObject));
			if (assetType == null)
			{
				Debug.LogError("Resources.Load: unknown asset type '" + strType + "' in " + strFile);
				return null;
			}
			ScriptableObject asset = ScriptableObject.CreateInstance(assetType);
			asset.name = Path.GetFileName(path);
			// "field[N]": a table of N blank rows.
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				int nOpen = strLine.IndexOf('[');
				System.Reflection.FieldInfo field = nOpen > 0 ? assetType.GetField(strLine.Substring(0, nOpen).Trim()) : null;
				if (field == null || !field.FieldType.IsArray)
					continue;
				Array arr = Array.CreateInstance(field.FieldType.GetElementType(), int.Parse(strLine.Substring(nOpen + 1, strLine.IndexOf(']') - nOpen - 1)));
				for (int i = 0; i < arr.Length; i++)
					arr.SetValue(Activator.CreateInstance(field.FieldType.GetElementType()), i);
				field.SetValue(asset, arr);
			}
			s_dicLoaded[strKey] = asset;
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object obj in LoadAll(path, typeof(T)))
				list.Add((T)obj);
			return list.ToArray();
		}

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		// Every asset of the type in the folder (or the single asset at path).
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string strDir = Path.Combine(RootPath, path ?? "");
			// A sprite sheet: "<path>.sprites.txt" names its sprites, one a line (blank art).
			if (File.Exists(strDir + ".sprites.txt") && systemTypeInstance.IsAssignableFrom(typeof(Sprite)))
			{
				foreach (string strLine in File.ReadAllLines(strDir + ".sprites.txt"))
				{
					if (strLine.Trim().Length > 0 && !strLine.StartsWith("#"))
					{
						Sprite sprite = new Sprite();
						sprite.name = strLine.Trim();
						list.Add(sprite);
					}
				}
				return list.ToArray();
			}
			if (Directory.Exists(strDir))
			{
				HashSet<string> setNames = new HashSet<string>();
				foreach (string strFile in Directory.GetFiles(strDir))
				{
					string strName = Path.GetFileName(strFile);
					if (strName.EndsWith(".prefab.txt"))
						strName = strName.Substring(0, strName.Length - ".prefab.txt".Length);
					else
						strName = Path.GetFileNameWithoutExtension(strName);
					if (!setNames.Add(strName))
						continue;
					Object obj = Load(Path.Combine(path ?? "", strName).Replace('\\', '/'), systemTypeInstance);
					if (!Object.IsNull(obj))
						list.Add(obj);
				}
			}
			else
			{
				Object obj = Load(path, systemTypeInstance);
				if (!Object.IsNull(obj))
					list.Add(obj);
			}
			return list.ToArray();
		}

		// Loads at once; the request is already done.
		public static ResourceRequest LoadAsync(string path)
		{
			return LoadAsync(path, typeof(Object));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest();
			request.m_asset = Load(path, type);
			return request;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;

		public Object asset
		{
			get { return m_asset; }
		}
	}
}
