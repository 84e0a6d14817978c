// Stand-in for Unity 5 (engine): UnityEngine.ScriptableObject, called members only.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject obj = (ScriptableObject)Activator.CreateInstance(type, true);
			EngineHost.CallIfPresent(obj, "Awake");
			EngineHost.CallIfPresent(obj, "OnEnable");
			return obj;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
