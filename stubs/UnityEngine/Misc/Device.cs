// Stand-in for Unity 5 (engine): SystemInfo, Handheld, FullScreenMovieControlMode, FullScreenMovieScalingMode,
// Network, NetworkPlayer, Caching, AndroidJavaClass, AndroidJavaObject, called members only.
// This is not a phone: no movie plays, the Java side is absent and calls into it do nothing.
using System;
using System.IO;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private const string ID_FILE = "device_unique_id";
		private static string s_strDeviceId;

		// Made once for this machine and kept under persistentDataPath, so it stays the same between runs.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_strDeviceId != null)
					return s_strDeviceId;
				string strPath = Path.Combine(Application.persistentDataPath, ID_FILE);
				try
				{
					if (File.Exists(strPath))
					{
						string strKept = File.ReadAllText(strPath).Trim();
						if (strKept.Length > 0)
						{
							s_strDeviceId = strKept;
							return s_strDeviceId;
						}
					}
					s_strDeviceId = Guid.NewGuid().ToString("N");
					Directory.CreateDirectory(Application.persistentDataPath);
					File.WriteAllText(strPath, s_strDeviceId);
				}
				catch (IOException e)
				{
					Debug.LogException(e);
					if (s_strDeviceId == null)
						s_strDeviceId = Guid.NewGuid().ToString("N");
				}
				catch (UnauthorizedAccessException e)
				{
					Debug.LogException(e);
					if (s_strDeviceId == null)
						s_strDeviceId = Guid.NewGuid().ToString("N");
				}
				return s_strDeviceId;
			}
		}

		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}

	public enum FullScreenMovieControlMode
	{
		Full = 0,
		Minimal = 1,
		CancelOnInput = 2,
		Hidden = 3
	}

	public enum FullScreenMovieScalingMode
	{
		None = 0,
		AspectFit = 1,
		AspectFill = 2,
		Fill = 3
	}

	public static class Handheld
	{
		// No screen to play on: returns at once, as a movie cancelled on the first touch.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			return true;
		}
	}

	public struct NetworkPlayer
	{
		public string ipAddress
		{
			get { return "127.0.0.1"; }
		}
	}

	public sealed class Network
	{
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer(); }
		}
	}

	public sealed class Caching
	{
		// Nothing is downloaded into a cache here, so there is nothing to clean.
		public static bool CleanCache()
		{
			return true;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		private readonly string m_strClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_strClassName = className;
		}

		// The Java side is absent: a call does nothing (unless a stand-in of stubs/Sdk plays that Java
		// side, AndroidJavaSide) and a value read is the type's default.
		public void Call(string methodName, params object[] args)
		{
			AndroidJavaSide.Call(m_strClassName, methodName, args);
		}

		// A static object field (the player's currentActivity ...) reads as a detached object, so calls on it do
		// nothing; any other field reads as its default.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(m_strClassName + "." + fieldName);
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	// The Java side of the app's plug-ins, where a stand-in under stubs/Sdk plays it (OnCall); else none.
	public static partial class AndroidJavaSide
	{
		static partial void OnCall(string strClass, string strMethod, object[] args);

		internal static void Call(string strClass, string strMethod, object[] args)
		{
			OnCall(strClass, strMethod, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
