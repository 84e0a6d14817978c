// Stand-in for Unity 5 (engine): AssetBundle and AssetBundleRequest, called members only.
// No bundle data can be read here: a bundle opens only from a file that exists, and its assets are looked up by
// name among the project's resources (Resources.Load), where the stand-ins for missing art live: first in the
// bundle's own folder, AssetBundles/<bundle file name without extension>/, then by the bare name; any other
// asset is missing (null), as for a name the bundle does not hold.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private bool m_bUnloaded = false;

		private AssetBundle(string strName)
		{
			name = strName ?? "";
		}

		// Null when the file is not there, as in Unity.
		public static AssetBundle LoadFromFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return new AssetBundle(Path.GetFileName(path));
		}

		private static string AssetName(string strName)
		{
			if (string.IsNullOrEmpty(strName))
				return strName;
			string strFile = strName.Replace('\\', '/');
			int nDot = strFile.LastIndexOf('.');
			int nSlash = strFile.LastIndexOf('/');
			return nDot > nSlash ? strFile.Substring(0, nDot) : strFile;
		}

		public Object LoadAsset(string name, Type type)
		{
			if (m_bUnloaded || string.IsNullOrEmpty(name))
				return null;
			Object asset = Resources.Load("AssetBundles/" + AssetName(this.name) + "/" + AssetName(name), type ?? typeof(Object));
			return asset != null ? asset : Resources.Load(AssetName(name), type ?? typeof(Object));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return LoadAsset(name, typeof(T)) as T;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.m_asset = LoadAsset(name, type);
			return request;
		}

		// The named asset and the assets inside it; here only the asset itself is known.
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			T asset = LoadAsset<T>(name);
			return asset == null ? new T[0] : new T[] { asset };
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_bUnloaded = true;
		}
	}

	// Loads here finish at once, so isDone is true from the start.
	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal Object m_asset;

		public Object asset
		{
			get { return m_asset; }
		}
	}
}
