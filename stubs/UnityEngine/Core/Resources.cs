// Stand-in for Unity 5 (engine): UnityEngine.Resources, called members only. Art that is not in
// the repository loads as null, as Unity does for a missing asset. Under the Resources folder
// (env var GAME_RESOURCES_PATH, else "Resources" in the repository root) a job's prefab may be
// "<path>.prefab.txt" in the object text format (ObjectText.cs: the root's components, children by
// path with their components, fields, array sizes), and a text asset
// "<path>.txt", ".json" or ".bytes"; a sprite sheet "<path>.sprites.txt" naming its (blank) sprites;
// a data asset (ScriptableObject) "<path>.asset.txt" naming its type on its first line (its fields
// keep their defaults: an empty table); each further line "field<TAB>name=value<TAB>..." adds one
// row to that array field, its fields set by name; a placeholder picture "<path>.png" loads as a Texture2D (other art loads as null).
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
			if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(Path.Combine(RootPath, path + ".png")))
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(Path.Combine(RootPath, path + ".png")));
				tex.name = Path.GetFileName(path);
				return tex;
			}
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
			foreach (string strLine in File.ReadAllLines(strFile))
				AddDataRow(asset, strLine.Split('\t'));
			s_dicLoaded[strKey] = asset;
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		// One row of a data asset's table: the array field named first, then name=value pairs.
		private static void AddDataRow(ScriptableObject asset, string[] arrParts)
		{
			System.Reflection.FieldInfo field = arrParts.Length > 1 ? asset.GetType().GetField(arrParts[0]) : null;
			if (field == null || !field.FieldType.IsArray)
				return;
			Type rowType = field.FieldType.GetElementType();
			object row = Activator.CreateInstance(rowType);
			for (int i = 1; i < arrParts.Length; i++)
			{
				int nEq = arrParts[i].IndexOf('=');
				System.Reflection.FieldInfo rowField = nEq > 0 ? rowType.GetField(arrParts[i].Substring(0, nEq), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) : null;
				if (rowField != null)
					rowField.SetValue(row, Convert.ChangeType(arrParts[i].Substring(nEq + 1), rowField.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
			Array arrOld = (Array)field.GetValue(asset) ?? Array.CreateInstance(rowType, 0);
			Array arrNew = Array.CreateInstance(rowType, arrOld.Length + 1);
			Array.Copy(arrOld, arrNew, arrOld.Length);
			arrNew.SetValue(row, arrOld.Length);
			field.SetValue(asset, arrNew);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object obj in LoadAll(path, typeof(T)))
				list.Add((T)obj);
			return list.ToArray();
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
