// Stand-in for Unity 5 (engine): the host loop that plays the engine's part. Not a Unity type;
// the console Player and the tests drive it. One Step() is one frame:
//   Time advances by 1/30 s (scaled by timeScale); Start for new behaviours; FixedUpdate (with the
//   WaitForFixedUpdate coroutines); Update; Invokes; coroutines waiting for a frame, for seconds or
//   for a yield instruction; LateUpdate; WaitForEndOfFrame coroutines; the destroys that are due;
//   the quit request; the scene load asked for during the frame.
// Life-cycle methods are found by name through reflection (private ones too), like Unity. An
// exception in a callback is logged with Debug.LogException and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal enum WaitKind
		{
			None,
			Frame,
			Seconds,
			EndOfFrame,
			FixedUpdate,
			Instruction
		}

		private enum Phase
		{
			Idle,
			Start,
			Fixed,
			Update,
			AfterUpdate,
			LateUpdate,
			EndOfFrame,
			Cleanup
		}

		private class InvokeEntry
		{
			public MonoBehaviour m_owner;
			public string m_strMethod;
			public float m_fTime;
			public float m_fRepeat;
			public bool m_bCancelled;
		}

		private class DestroyEntry
		{
			public Object m_obj;
			public float m_fTime;
		}

		private const BindingFlags kAllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static List<GameObject> s_listGameObjects = new List<GameObject>();
		private static List<Component> s_listComponents = new List<Component>();
		private static List<MonoBehaviour> s_listBehaviours = new List<MonoBehaviour>();
		private static List<Coroutine> s_listCoroutines = new List<Coroutine>();
		private static List<InvokeEntry> s_listInvokes = new List<InvokeEntry>();
		private static List<DestroyEntry> s_listDestroys = new List<DestroyEntry>();
		private static Dictionary<ValueTuple<Type, string, int, Type>, MethodInfo> s_dicMethods = new Dictionary<ValueTuple<Type, string, int, Type>, MethodInfo>();

		private static Phase s_ePhase = Phase.Idle;
		private static string s_strPendingScene = null;
		private static bool s_bPendingAdditive = false;
		private static bool s_bQuitRequested = false;
		private static bool s_bQuitSent = false;
		private static float s_fFixedAccumulator = 0f;
		private static int s_nFixedStepCount = 0;
		// While above zero, AddComponent does not call Awake / OnEnable (a scene object being built).
		internal static int s_nSuppressAwake = 0;
		// The scene objects made by a SceneLoading handler, woken once the handler returns.
		private static List<GameObject> s_listSceneBatch = null;

		// Raised after a scene load has dropped the old scene's objects, with the new scene's name,
		// so that the Player can create the objects the scene holds.
		public static event Action<string> SceneLoading;

		// When set, each Start call and each coroutine started is written to the console (the
		// Player's log of the steps it went through).
		public static bool Trace = false;

		// True once Application.Quit() was called.
		public static bool QuitRequested
		{
			get { return s_bQuitRequested; }
		}

		// ---- Frame loop --------------------------------------------------------------------------

		public static void Step()
		{
			WWW.PaceFrame(Time.kFrameStep);
			Time.Advance();

			s_ePhase = Phase.Start;
			StartPending();

			s_ePhase = Phase.Fixed;
			s_fFixedAccumulator += Time.s_fDeltaTime;
			int nFixedSteps = 0;
			while (s_fFixedAccumulator >= Time.s_fFixedDeltaTime && nFixedSteps < 10)
			{
				s_fFixedAccumulator -= Time.s_fFixedDeltaTime;
				nFixedSteps++;
				s_nFixedStepCount++;
				Time.s_bInFixedUpdate = true;
				try
				{
					CallOnAll("FixedUpdate");
					RunCoroutines(Phase.Fixed);
				}
				finally
				{
					Time.s_bInFixedUpdate = false;
				}
			}
			if (nFixedSteps == 10)
				s_fFixedAccumulator = 0f;

			s_ePhase = Phase.Update;
			StartPending();
			CallOnAll("Update");

			s_ePhase = Phase.AfterUpdate;
			RunInvokes();
			RunCoroutines(Phase.AfterUpdate);

			s_ePhase = Phase.LateUpdate;
			StartPending();
			CallOnAll("LateUpdate");

			GUI.s_listDrawn.Clear();
			CallOnAll("OnGUI");

			s_ePhase = Phase.EndOfFrame;
			RunCoroutines(Phase.EndOfFrame);

			s_ePhase = Phase.Cleanup;
			RunDestroys();
			if (s_bQuitRequested && !s_bQuitSent)
			{
				s_bQuitSent = true;
				CallOnAll("OnApplicationQuit", false, false, null);
			}
			if (s_strPendingScene != null)
				PerformSceneLoad();
			Compact();
			s_ePhase = Phase.Idle;
		}

		// Presses the immediate-mode (OnGUI) button with that label (the nAt-th of several, 0 the first) in the
		// next frame; false if no OnGUI pass drew it.
		public static bool PressGuiButton(string strLabel, int nAt = 0)
		{
			GUI.s_strPressed = strLabel;
			GUI.s_nPressedAt = nAt;
			Step();
			bool bPressed = GUI.s_strPressed == null;
			GUI.s_strPressed = null;
			return bPressed;
		}

		// The labels of the buttons the last OnGUI pass drew.
		public static string[] GuiButtons
		{
			get { return GUI.s_listDrawn.ToArray(); }
		}

		// Nothing is left to do: no coroutine, Invoke, destroy or scene load is waiting.
		public static bool Idle
		{
			get
			{
				if (s_strPendingScene != null || s_listDestroys.Count > 0)
					return false;
				foreach (Coroutine co in s_listCoroutines)
				{
					if (!co.m_bDone && !co.m_owner.m_bDestroyed && co.m_owner.m_gameObject.activeInHierarchy)
						return false;
				}
				foreach (InvokeEntry entry in s_listInvokes)
				{
					if (!entry.m_bCancelled && !entry.m_owner.m_bDestroyed)
						return false;
				}
				return true;
			}
		}

		// Runs the given number of frames (fewer if the application quits).
		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !s_bQuitRequested; i++)
				Step();
		}

		// Runs frames until done() is true (checked before each frame); false if maxFrames passed
		// or the application quit first.
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done())
					return true;
				if (s_bQuitRequested)
					return false;
				Step();
			}
			return done();
		}

		// Drops every object (also those kept with DontDestroyOnLoad) and resets time, the scene name
		// and the PlayerPrefs held in memory. For tests.
		public static void Reset()
		{
			foreach (GameObject go in s_listGameObjects.ToArray())
			{
				if (!go.m_bDestroyed && ReferenceEquals(go.transform.m_parent, null))
					DestroyNow(go);
			}
			foreach (Component comp in s_listComponents.ToArray())
				comp.m_bDestroyed = true;
			s_listGameObjects.Clear();
			s_listComponents.Clear();
			s_listBehaviours.Clear();
			s_listCoroutines.Clear();
			s_listInvokes.Clear();
			s_listDestroys.Clear();
			s_strPendingScene = null;
			s_bPendingAdditive = false;
			s_nSuppressAwake = 0;
			s_listSceneBatch = null;
			s_bQuitRequested = false;
			s_bQuitSent = false;
			s_fFixedAccumulator = 0f;
			s_nFixedStepCount = 0;
			s_ePhase = Phase.Idle;
			Time.Reset();
			Input.Reset();
			Random.ResetSeed();
			Application.s_strLoadedLevelName = "";
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
			SceneLoading = null;
			Trace = false;
		}

		// ---- Scene objects and prefabs -----------------------------------------------------------

		// Makes an active root GameObject with the components, the way a scene holds it: each
		// component's serialized references (public or [SerializeField] fields of an engine-object
		// type that are still null) get a blank object of their type first, one level deep; then
		// Awake and OnEnable run. Called from a SceneLoading handler, the Awake / OnEnable calls wait
		// until the handler has made all of the scene's objects, so that (as in Unity) every object
		// of the scene can be found from any Awake.
		public static GameObject CreateSceneObject(string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			s_nSuppressAwake++;
			try
			{
				List<Component> listAdded = new List<Component>();
				if (components != null)
				{
					foreach (Type type in components)
					{
						Component comp = go.AddComponent(type);
						if (!ReferenceEquals(comp, null))
							listAdded.Add(comp);
					}
				}
				foreach (Component comp in listAdded)
					FillSerializedReferences(comp);
			}
			finally
			{
				s_nSuppressAwake--;
			}
			if (s_listSceneBatch != null)
				s_listSceneBatch.Add(go);
			else if (go.activeInHierarchy)
				ActivateTree(go);
			return go;
		}

		// A scene object made from a scene file: woken with the scene's other objects (in a SceneLoading
		// handler) or at once.
		internal static void WakeSceneObject(GameObject go)
		{
			if (s_listSceneBatch != null)
				s_listSceneBatch.Add(go);
			else if (go.activeInHierarchy)
				ActivateTree(go);
		}

		// The type of that full or short name deriving from baseType (a component named in a prefab
		// file or in the Player's scene table, a data asset's type).
		public static Type FindType(string strName, Type baseType)
		{
			Type found = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type == null || !baseType.IsAssignableFrom(type))
						continue;
					if (type.FullName == strName)
						return type;
					if (type.Name == strName && found == null)
						found = type;
				}
			}
			return found;
		}

		internal static bool IsSerializedField(FieldInfo field)
		{
			if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsNotSerialized)
				return false;
			return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
		}

		public static bool IsEngineType(Type type)
		{
			string strNamespace = type.Namespace;
			return strNamespace != null && (strNamespace == "UnityEngine" || strNamespace.StartsWith("UnityEngine."));
		}

		private static void FillSerializedReferences(Component comp)
		{
			FillSerializedReferences(comp, true);
		}

		// bRefs false: only the empty arrays, lists and strings (a blank component of a placeholder).
		internal static void FillSerializedReferences(Component comp, bool bRefs)
		{
			for (Type type = comp.GetType(); type != null && !IsEngineType(type); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(kAllInstance))
				{
					if (!IsSerializedField(field) || field.IsDefined(typeof(HideInInspector), true) || !IsSerializableShape(field.FieldType))
						continue;
					// Unity's serializer never leaves a serialized array, list or string null: it
					// is empty until the editor sized it.
					if (field.GetValue(comp) == null)
					{
						if (field.FieldType.IsArray && field.FieldType.GetArrayRank() == 1)
							field.SetValue(comp, Array.CreateInstance(field.FieldType.GetElementType(), 0));
						else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
							field.SetValue(comp, Activator.CreateInstance(field.FieldType));
						else if (field.FieldType == typeof(string))
							field.SetValue(comp, "");
						else
							field.SetValue(comp, CreateSerializable(field.FieldType, 0));
					}
					if (!bRefs || !typeof(Object).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(Object))
						continue;
					if (!Object.IsNull((Object)field.GetValue(comp)))
						continue;
					Object blank = CreateBlank(field.FieldType, field.Name, comp.gameObject);
					if (!ReferenceEquals(blank, null))
						field.SetValue(comp, blank);
				}
			}
		}

		// A [Serializable] class of the project's own, as Unity's serializer creates it for a serialized
		// field: never null, its own serialized fields filled the same way (to Unity's depth limit of 7).
		private static object CreateSerializable(Type type, int nDepth)
		{
			if (nDepth >= 7 || !type.IsClass || type.IsAbstract || type.IsGenericType || typeof(Object).IsAssignableFrom(type)
				|| !type.IsDefined(typeof(SerializableAttribute), false) || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			object obj = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!IsSerializedField(field) || field.GetValue(obj) != null)
					continue;
				if (field.FieldType == typeof(string))
					field.SetValue(obj, "");
				else if (field.FieldType.IsArray && field.FieldType.GetArrayRank() == 1)
					field.SetValue(obj, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(obj, Activator.CreateInstance(field.FieldType));
				else
					field.SetValue(obj, CreateSerializable(field.FieldType, nDepth + 1));
			}
			return obj;
		}


		// Unity's serializer keeps no array or list of arrays or lists (List<T[]> stays None).
		private static bool IsSerializableShape(Type type)
		{
			Type elemType = type.IsArray ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			return elemType == null || !(elemType.IsArray || (elemType.IsGenericType && elemType.GetGenericTypeDefinition() == typeof(List<>)));
		}

		// An object file's "field[N]:Type" (or "field[N]"): the array field of a component of the object gets
		// N blank elements: children field0.. with the component, or blanks of the element type.
		internal static bool SizeArrayField(GameObject root, string strField, int nCount, Type compType)
		{
			foreach (Component comp in root.GetComponents<Component>())
			{
				FieldInfo field = null;
				for (Type type = comp.GetType(); type != null && field == null; type = type.BaseType)
					field = type.GetField(strField, kAllInstance);
				if (field == null || !field.FieldType.IsArray)
					continue;
				Type elemType = field.FieldType.GetElementType();
				Array arr = Array.CreateInstance(elemType, nCount);
				for (int i = 0; i < nCount; i++)
				{
					if (elemType == typeof(string))
						arr.SetValue("", i);
					// A [Serializable] class of the project's: made as Unity's serializer makes it
					// (no constructor runs), its own arrays empty (an object file's "field.sub[N]" sizes them).
					if (elemType.IsClass && elemType != typeof(string) && !typeof(Object).IsAssignableFrom(elemType) && elemType.IsDefined(typeof(SerializableAttribute), false))
					{
						object elem = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(elemType);
						foreach (FieldInfo sub in elemType.GetFields(BindingFlags.Instance | BindingFlags.Public))
						{
							if (sub.FieldType.IsArray && sub.FieldType.GetArrayRank() == 1)
								sub.SetValue(elem, Array.CreateInstance(sub.FieldType.GetElementType(), 0));
						}
						arr.SetValue(elem, i);
					}
					if (!typeof(Object).IsAssignableFrom(elemType))
						continue;
					if (compType == null)
					{
						arr.SetValue(CreateBlank(elemType, strField + i, root), i);
						continue;
					}
					GameObject child = new GameObject(strField + i);
					child.transform.SetParent(root.transform, false);
					Component added = child.AddComponent(compType);
					if (elemType == typeof(GameObject))
						arr.SetValue(child, i);
					else if (elemType == typeof(Transform))
						arr.SetValue(child.transform, i);
					else
						arr.SetValue(child.GetComponent(elemType), i);
					if (!ReferenceEquals(added, null))
						FillSerializedReferences(added, false);
				}
				field.SetValue(comp, arr);
				return true;
			}
			return false;
		}

		private static Object CreateBlank(Type type, string strName, GameObject parent)
		{
			if (type.IsAbstract || type.ContainsGenericParameters)
				return null;
			try
			{
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					GameObject child = new GameObject(strName);
					child.transform.SetParent(parent.transform, false);
					if (type == typeof(GameObject))
						return child;
					if (type == typeof(Transform))
						return child.transform;
					Component blank = child.AddComponent(type);
					if (!ReferenceEquals(blank, null))
						FillSerializedReferences(blank, false);
					return blank;
				}
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					ScriptableObject so = ScriptableObject.CreateInstance(type);
					so.m_strName = strName;
					return so;
				}
				if (type.GetConstructor(Type.EmptyTypes) != null)
				{
					Object obj = (Object)Activator.CreateInstance(type);
					obj.m_strName = strName;
					return obj;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// ---- Registry and Find -------------------------------------------------------------------

		internal static void RegisterGameObject(GameObject go)
		{
			s_listGameObjects.Add(go);
			s_listComponents.Add(go.transform);
		}

		// [RequireComponent] on a type being added: the required components come first.
		internal static void AddRequiredComponents(GameObject go, Type componentType)
		{
			foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent req = (RequireComponent)attr;
				foreach (Type reqType in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (reqType == null || reqType == typeof(Transform) || reqType == componentType)
						continue;
					if (reqType == typeof(RectTransform))
						go.EnsureRectTransform();
					else if (!reqType.IsAbstract && ReferenceEquals(go.GetComponent(reqType), null))
						go.AddComponent(reqType);
				}
			}
		}

		internal static void RegisterComponent(Component comp)
		{
			s_listComponents.Add(comp);
			MonoBehaviour mb = comp as MonoBehaviour;
			if (!ReferenceEquals(mb, null))
				s_listBehaviours.Add(mb);
		}

		// The first object of the type on an active GameObject.
		internal static Object FindObjectOfType(Type type)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_listGameObjects)
				{
					if (go.activeInHierarchy)
						return go;
				}
				return null;
			}
			for (int i = 0; i < s_listComponents.Count; i++)
			{
				Component comp = s_listComponents[i];
				if (!comp.m_bDestroyed && type.IsInstanceOfType(comp) && comp.m_gameObject.activeInHierarchy)
					return comp;
			}
			return null;
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_listGameObjects)
				{
					if (go.activeInHierarchy)
						list.Add(go);
				}
				return list;
			}
			for (int i = 0; i < s_listComponents.Count; i++)
			{
				Component comp = s_listComponents[i];
				if (!comp.m_bDestroyed && type.IsInstanceOfType(comp) && comp.m_gameObject.activeInHierarchy)
					list.Add(comp);
			}
			return list;
		}

		// GameObject.Find: an active object by name, or by a path of names separated by '/'.
		internal static GameObject FindGameObject(string strName)
		{
			if (strName == null)
				return null;
			if (strName.IndexOf('/') < 0)
			{
				foreach (GameObject go in s_listGameObjects)
				{
					if (go.m_strName == strName && go.activeInHierarchy)
						return go;
				}
				return null;
			}
			string strPath = strName.TrimStart('/');
			int nSlash = strPath.IndexOf('/');
			string strRoot = nSlash < 0 ? strPath : strPath.Substring(0, nSlash);
			string strRest = nSlash < 0 ? "" : strPath.Substring(nSlash + 1);
			foreach (GameObject go in s_listGameObjects)
			{
				if (go.m_strName != strRoot || !ReferenceEquals(go.transform.m_parent, null) || !go.activeInHierarchy)
					continue;
				Transform found = strRest.Length == 0 ? go.transform : go.transform.Find(strRest);
				if (!ReferenceEquals(found, null) && found.m_gameObject.activeInHierarchy)
					return found.m_gameObject;
			}
			return null;
		}

		internal static List<GameObject> FindGameObjectsWithTag(string strTag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_listGameObjects)
			{
				if (go.m_strTag == strTag && go.activeInHierarchy)
					list.Add(go);
			}
			return list;
		}

		// ---- Reflection --------------------------------------------------------------------------

		// The instance method of that name, from the most derived class up (private ones too).
		// nArgs 0: a method without parameters (life cycle, Invoke); 1: one parameter preferred,
		// none accepted (SendMessage with a value); -1: none preferred, one accepted. Of overloads that take one
		// parameter, the one that takes argType (the value's type) comes first (CPopupBoast's CorMyPicture has two).
		internal static MethodInfo FindMethod(Type type, string strName, int nArgs, Type argType = null)
		{
			ValueTuple<Type, string, int, Type> key = new ValueTuple<Type, string, int, Type>(type, strName, nArgs, argType);
			MethodInfo found;
			if (s_dicMethods.TryGetValue(key, out found))
				return found;
			found = null;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
			{
				MethodInfo other = null;
				MethodInfo fallback = null;
				foreach (MethodInfo method in t.GetMethods(kAllInstance))
				{
					if (method.Name != strName || method.IsGenericMethodDefinition)
						continue;
					int nParams = method.GetParameters().Length;
					if (nParams > 1)
						continue;
					if (nParams == Math.Max(nArgs, 0))
					{
						if (nParams == 0 || argType == null || method.GetParameters()[0].ParameterType.IsAssignableFrom(argType))
						{
							found = method;
							break;
						}
						other = other ?? method;
						continue;
					}
					if (nArgs != 0)
						fallback = method;
				}
				if (found == null)
					found = other ?? fallback;
			}
			s_dicMethods[key] = found;
			return found;
		}

		// Calls a method on target; an exception in it is logged. Returns the method's result.
		private static object CallMethod(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + method.Name + " of class " + target.GetType().Name + ": " + e.Message);
			}
			catch (TargetParameterCountException e)
			{
				Debug.LogError("Failed to call function " + method.Name + " of class " + target.GetType().Name + ": " + e.Message);
			}
			return null;
		}

		private static object[] MakeArgs(MethodInfo method, object value)
		{
			ParameterInfo[] pars = method.GetParameters();
			if (pars.Length == 0)
				return null;
			if (value == null && pars[0].ParameterType.IsValueType)
				value = Activator.CreateInstance(pars[0].ParameterType);
			return new object[] { value };
		}

		internal static bool CallIfPresent(object target, string strName)
		{
			MethodInfo method = FindMethod(target.GetType(), strName, 0);
			if (method == null)
				return false;
			CallMethod(target, method, MakeArgs(method, null));
			return true;
		}

		// SendMessage / Invoke: calls the named method if the behaviour has it.
		internal static bool InvokeMessage(MonoBehaviour mb, string strName, object value, bool bHasValue)
		{
			MethodInfo method = FindMethod(mb.GetType(), strName, value != null ? 1 : -1, value != null ? value.GetType() : null);
			if (method == null)
				return false;
			CallMethod(mb, method, MakeArgs(method, value));
			return true;
		}

		// ---- Life cycle --------------------------------------------------------------------------

		// Awake (once) and OnEnable for a behaviour whose object is active.
		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.m_bDestroyed)
				return;
			if (!mb.m_bAwakeCalled)
			{
				mb.m_bAwakeCalled = true;
				CallIfPresent(mb, "Awake");
			}
			if (mb.m_bDestroyed || !mb.m_bEnabled || mb.m_bOnEnableCalled || !mb.m_gameObject.activeInHierarchy)
				return;
			mb.m_bOnEnableCalled = true;
			CallIfPresent(mb, "OnEnable");
		}

		internal static void DisableBehaviour(MonoBehaviour mb)
		{
			if (!mb.m_bOnEnableCalled)
				return;
			mb.m_bOnEnableCalled = false;
			CallIfPresent(mb, "OnDisable");
		}

		private static void CollectTree(GameObject go, List<GameObject> list, bool bActiveSelfOnly)
		{
			list.Add(go);
			foreach (Transform child in go.transform.m_listChildren.ToArray())
			{
				if (!bActiveSelfOnly || child.m_gameObject.m_bActiveSelf)
					CollectTree(child.m_gameObject, list, bActiveSelfOnly);
			}
		}

		// The object has just become active in the hierarchy: Awake and OnEnable below it.
		internal static void ActivateTree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			CollectTree(root, list, true);
			foreach (GameObject go in list)
			{
				if (go.m_bDestroyed || !go.activeInHierarchy)
					continue;
				foreach (Component comp in go.m_listComponents.ToArray())
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && !mb.m_bDestroyed && go.activeInHierarchy)
						AwakeAndEnable(mb);
				}
			}
		}

		// The object has just become inactive: OnDisable below it, and its coroutines stop. For a destroy
		// (bDestroy) the whole tree, inactive parts too, and its Invokes are cancelled as well.
		internal static List<GameObject> DeactivateTree(GameObject root, bool bDestroy = false)
		{
			List<GameObject> list = new List<GameObject>();
			CollectTree(root, list, !bDestroy);
			foreach (GameObject go in list)
			{
				foreach (Component comp in go.m_listComponents.ToArray())
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (ReferenceEquals(mb, null) || mb.m_bDestroyed)
						continue;
					StopAllCoroutines(mb);
					if (bDestroy)
						CancelInvoke(mb, null);
					DisableBehaviour(mb);
				}
			}
			return list;
		}

		private static void StartPending()
		{
			for (int i = 0; i < s_listBehaviours.Count; i++)
			{
				MonoBehaviour mb = s_listBehaviours[i];
				if (mb.m_bStartCalled || mb.m_bDestroyed || !mb.m_bOnEnableCalled)
					continue;
				mb.m_bStartCalled = true;
				MethodInfo method = FindMethod(mb.GetType(), "Start", 0);
				if (method == null)
					continue;
				if (Trace)
					Console.WriteLine("[trace] " + mb.GetType().Name + ".Start");
				IEnumerator routine = CallMethod(mb, method, MakeArgs(method, null)) as IEnumerator;
				if (routine != null && !mb.m_bDestroyed && mb.m_gameObject.activeInHierarchy)
					StartCoroutine(mb, routine, null);
			}
		}

		private static void CallOnAll(string strName)
		{
			CallOnAll(strName, true, false, null);
		}

		// Calls the method on every enabled behaviour of an active object that has it.
		private static void CallOnAll(string strName, bool bStartedOnly, bool bHasArg, object arg)
		{
			int nCount = s_listBehaviours.Count;
			for (int i = 0; i < nCount; i++)
			{
				MonoBehaviour mb = s_listBehaviours[i];
				if (mb.m_bDestroyed || !mb.m_bOnEnableCalled || (bStartedOnly && !mb.m_bStartCalled))
					continue;
				MethodInfo method = FindMethod(mb.GetType(), strName, bHasArg ? 1 : 0);
				if (method == null)
					continue;
				CallMethod(mb, method, MakeArgs(method, arg));
			}
		}

		// ---- Coroutines --------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string strMethodName)
		{
			if (Trace && routine != null)
			{
				string strName = routine.GetType().Name;
				int nEnd = strName.IndexOf('>');
				if (strName.StartsWith("<") && nEnd > 0 && routine.GetType().DeclaringType != null)
					Console.WriteLine("[trace] coroutine " + routine.GetType().DeclaringType.Name + "." + strName.Substring(1, nEnd - 1));
			}
			Coroutine co = new Coroutine();
			co.m_owner = owner;
			co.m_routine = routine;
			co.m_strMethodName = strMethodName;
			co.m_stack.Push(routine);
			s_listCoroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string strMethodName)
		{
			foreach (Coroutine co in s_listCoroutines)
			{
				if (co.m_bDone || !ReferenceEquals(co.m_owner, owner))
					continue;
				if ((routine != null && ReferenceEquals(co.m_routine, routine))
					|| (coroutine != null && ReferenceEquals(co, coroutine))
					|| (strMethodName != null && co.m_strMethodName == strMethodName))
					co.m_bDone = true;
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_listCoroutines)
			{
				if (ReferenceEquals(co.m_owner, owner))
					co.m_bDone = true;
			}
		}

		private static bool IsReady(Coroutine co, Phase ePhase)
		{
			int nFrame = Time.s_nFrameCount;
			switch (co.m_eWait)
			{
				case WaitKind.Frame:
					return ePhase == Phase.AfterUpdate && nFrame >= co.m_nWaitFrame;
				case WaitKind.Seconds:
					return ePhase == Phase.AfterUpdate && nFrame >= co.m_nWaitFrame && Time.s_fTime >= co.m_fWaitUntilTime;
				case WaitKind.EndOfFrame:
					return ePhase == Phase.EndOfFrame && nFrame >= co.m_nWaitFrame;
				case WaitKind.FixedUpdate:
					return ePhase == Phase.Fixed && s_nFixedStepCount >= co.m_nWaitFrame;
				case WaitKind.Instruction:
					{
						if (ePhase != Phase.AfterUpdate || nFrame < co.m_nWaitFrame)
							return false;
						YieldInstruction yi = co.m_waitObject as YieldInstruction;
						return yi == null || !yi.KeepWaiting;
					}
			}
			return false;
		}

		private static void RunCoroutines(Phase ePhase)
		{
			int nCount = s_listCoroutines.Count;
			for (int i = 0; i < nCount; i++)
			{
				Coroutine co = s_listCoroutines[i];
				if (co.m_bDone)
					continue;
				MonoBehaviour owner = co.m_owner;
				if (owner.m_bDestroyed || !owner.m_gameObject.activeInHierarchy)
				{
					co.m_bDone = true;
					continue;
				}
				if (IsReady(co, ePhase))
					Advance(co);
			}
		}

		// Runs the coroutine to its next yield and records what it waits for.
		private static void Advance(Coroutine co)
		{
			int nFrame = Time.s_nFrameCount;
			while (!co.m_bDone)
			{
				IEnumerator top = co.m_stack.Peek();
				bool bMoved;
				try
				{
					bMoved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_bDone = true;
					return;
				}
				if (co.m_bDone)
					return;
				if (!bMoved)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0)
					{
						co.m_bDone = true;
						return;
					}
					continue;
				}

				object yielded = top.Current;
				co.m_waitObject = null;
				if (yielded == null)
				{
					co.m_eWait = WaitKind.Frame;
					co.m_nWaitFrame = nFrame + 1;
					return;
				}
				WaitForSeconds wfs = yielded as WaitForSeconds;
				if (wfs != null)
				{
					co.m_eWait = WaitKind.Seconds;
					co.m_nWaitFrame = nFrame + 1;
					co.m_fWaitUntilTime = Time.s_fTime + wfs.m_fSeconds;
					return;
				}
				if (yielded is WaitForEndOfFrame)
				{
					co.m_eWait = WaitKind.EndOfFrame;
					co.m_nWaitFrame = s_ePhase >= Phase.EndOfFrame ? nFrame + 1 : nFrame;
					return;
				}
				if (yielded is WaitForFixedUpdate)
				{
					// m_nWaitFrame counts fixed steps here: the next one.
					co.m_eWait = WaitKind.FixedUpdate;
					co.m_nWaitFrame = s_nFixedStepCount + 1;
					return;
				}
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					co.m_stack.Push(nested);
					continue;
				}
				YieldInstruction yi = yielded as YieldInstruction;
				if (yi != null)
				{
					co.m_eWait = WaitKind.Instruction;
					co.m_waitObject = yi;
					co.m_nWaitFrame = nFrame + 1;
					return;
				}
				// Anything else (a number, a string ...) waits one frame, as in Unity.
				co.m_eWait = WaitKind.Frame;
				co.m_nWaitFrame = nFrame + 1;
				return;
			}
		}

		// ---- Invoke ------------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour owner, string strMethod, float fTime, float fRepeat)
		{
			InvokeEntry entry = new InvokeEntry();
			entry.m_owner = owner;
			entry.m_strMethod = strMethod;
			entry.m_fTime = Time.s_fTime + Math.Max(fTime, 0f);
			entry.m_fRepeat = fRepeat;
			s_listInvokes.Add(entry);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string strMethod)
		{
			foreach (InvokeEntry entry in s_listInvokes)
			{
				if (ReferenceEquals(entry.m_owner, owner) && (strMethod == null || entry.m_strMethod == strMethod))
					entry.m_bCancelled = true;
			}
		}

		private static void RunInvokes()
		{
			int nCount = s_listInvokes.Count;
			for (int i = 0; i < nCount; i++)
			{
				InvokeEntry entry = s_listInvokes[i];
				if (entry.m_bCancelled || entry.m_fTime > Time.s_fTime)
					continue;
				if (entry.m_owner.m_bDestroyed)
				{
					entry.m_bCancelled = true;
					continue;
				}
				if (entry.m_fRepeat > 0f)
					entry.m_fTime += entry.m_fRepeat;
				else
					entry.m_bCancelled = true;
				MethodInfo method = FindMethod(entry.m_owner.GetType(), entry.m_strMethod, 0);
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + entry.m_owner.GetType().Name + "." + entry.m_strMethod + " couldn't be called.");
					continue;
				}
				CallMethod(entry.m_owner, method, MakeArgs(method, null));
			}
		}

		// ---- Destroy -----------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float fDelay)
		{
			DestroyEntry entry = new DestroyEntry();
			entry.m_obj = obj;
			entry.m_fTime = Time.s_fTime + Math.Max(fDelay, 0f);
			s_listDestroys.Add(entry);
		}

		private static void RunDestroys()
		{
			if (s_listDestroys.Count == 0)
				return;
			List<DestroyEntry> listDue = new List<DestroyEntry>();
			for (int i = s_listDestroys.Count - 1; i >= 0; i--)
			{
				if (s_listDestroys[i].m_fTime <= Time.s_fTime)
				{
					listDue.Add(s_listDestroys[i]);
					s_listDestroys.RemoveAt(i);
				}
			}
			for (int i = listDue.Count - 1; i >= 0; i--)
			{
				if (!listDue[i].m_obj.m_bDestroyed)
					DestroyNow(listDue[i].m_obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_bDestroyed)
				return;
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				DestroyGameObject(go);
				return;
			}
			Component comp = obj as Component;
			if (!ReferenceEquals(comp, null))
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (!ReferenceEquals(mb, null))
				{
					StopAllCoroutines(mb);
					CancelInvoke(mb, null);
					DisableBehaviour(mb);
					if (mb.m_bAwakeCalled)
						CallIfPresent(mb, "OnDestroy");
				}
				comp.m_bDestroyed = true;
				if (!ReferenceEquals(comp.m_gameObject, null))
					comp.m_gameObject.m_listComponents.Remove(comp);
				comp.OnEngineDestroyed();
				return;
			}
			obj.m_bDestroyed = true;
			obj.OnEngineDestroyed();
		}

		private static void DestroyGameObject(GameObject root)
		{
			// OnDisable for everything that was enabled, then OnDestroy for everything that awoke.
			List<GameObject> list = DeactivateTree(root, true);
			foreach (GameObject go in list)
			{
				foreach (Component comp in go.m_listComponents.ToArray())
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && !mb.m_bDestroyed && mb.m_bAwakeCalled)
						CallIfPresent(mb, "OnDestroy");
				}
			}
			foreach (GameObject go in list)
			{
				foreach (Component comp in go.m_listComponents.ToArray())
				{
					if (comp.m_bDestroyed)
						continue;
					comp.m_bDestroyed = true;
					comp.OnEngineDestroyed();
				}
				go.m_bDestroyed = true;
				go.OnEngineDestroyed();
			}
			root.transform.DetachFromParent();
		}

		// ---- Scene loading and quit --------------------------------------------------------------

		internal static void RequestSceneLoad(string strName, bool bAdditive)
		{
			s_strPendingScene = strName ?? "";
			s_bPendingAdditive = bAdditive;
		}

		// Loads a scene now (the Player's first scene); otherwise a load happens at the end of a frame.
		public static void LoadScene(string name)
		{
			RequestSceneLoad(name, false);
			PerformSceneLoad();
		}

		private static void PerformSceneLoad()
		{
			string strName = s_strPendingScene;
			bool bAdditive = s_bPendingAdditive;
			s_strPendingScene = null;
			s_bPendingAdditive = false;
			if (!bAdditive)
			{
				foreach (GameObject go in s_listGameObjects.ToArray())
				{
					if (go.m_bDestroyed || go.m_bDontDestroyOnLoad || go.m_bIsAsset || !ReferenceEquals(go.transform.m_parent, null))
						continue;
					DestroyNow(go);
				}
				Application.s_strLoadedLevelName = strName;
			}
			Debug.Log("[EngineHost] Loaded scene " + strName + (bAdditive ? " (additive)" : ""));
			Action<string> handler = SceneLoading;
			if (handler != null)
			{
				List<GameObject> listBatch = new List<GameObject>();
				s_listSceneBatch = listBatch;
				try
				{
					handler(strName);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					s_listSceneBatch = null;
				}
				foreach (GameObject go in listBatch)
				{
					if (!go.m_bDestroyed && go.activeInHierarchy)
						ActivateTree(go);
				}
			}
		}

		// The active scene's root objects: every root in the scene that is not kept across loads
		// (objects of an additive load join the scene they were loaded into, as in Unity 5.0-5.2).
		internal static GameObject[] SceneRoots()
		{
			return s_listGameObjects.FindAll(go => !go.m_bDestroyed && !go.m_bDontDestroyOnLoad && !go.m_bIsAsset && ReferenceEquals(go.transform.m_parent, null)).ToArray();
		}

		internal static void RequestQuit()
		{
			s_bQuitRequested = true;
		}

		private static void Compact()
		{
			s_listGameObjects.RemoveAll(go => go.m_bDestroyed);
			s_listComponents.RemoveAll(comp => comp.m_bDestroyed);
			s_listBehaviours.RemoveAll(mb => mb.m_bDestroyed);
			s_listCoroutines.RemoveAll(co => co.m_bDone);
			s_listInvokes.RemoveAll(entry => entry.m_bCancelled);
		}
	}
}
