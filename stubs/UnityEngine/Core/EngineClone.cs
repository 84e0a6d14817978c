// Stand-in for Unity 5 (engine): what Object.Instantiate does. Not a Unity type.
// A GameObject is cloned with its components and children. Field values are copied the way Unity's
// serializer copies them: for scripts, the public and [SerializeField] fields of serializable types
// (other fields keep the values the constructor gave them); for the engine's own components
// (namespace UnityEngine...) every field. References to objects inside the cloned hierarchy are
// pointed at the clone's own parts; references outside it stay as they are. A stand-in component
// outside UnityEngine keeps its state across Instantiate only in public or [SerializeField] fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class EngineClone
	{
		private const BindingFlags kAllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int kMaxDepth = 7;

		// Returned by CloneValue for a value the serializer would not copy.
		private static readonly object s_skip = new object();

		internal static Object Clone(Object original, Transform parent, bool bSetPose, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject srcRoot = original as GameObject;
			Component srcComp = original as Component;
			if (ReferenceEquals(srcRoot, null) && !ReferenceEquals(srcComp, null))
				srcRoot = srcComp.m_gameObject;
			if (ReferenceEquals(srcRoot, null))
				return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
			List<KeyValuePair<Component, Component>> listPairs = new List<KeyValuePair<Component, Component>>();
			GameObject dstRoot = CloneTree(srcRoot, null, map, listPairs);

			foreach (KeyValuePair<Component, Component> pair in listPairs)
				CopyFields(pair.Key, pair.Value, map);

			dstRoot.m_strName = srcRoot.m_strName + "(Clone)";
			Transform srcTr = srcRoot.transform;
			Transform dstTr = dstRoot.transform;
			if (!ReferenceEquals(parent, null))
				dstTr.SetParent(parent, false);
			if (bSetPose)
			{
				dstTr.position = position;
				dstTr.rotation = rotation;
			}
			else if (ReferenceEquals(parent, null))
			{
				dstTr.position = srcTr.position;
				dstTr.rotation = srcTr.rotation;
			}

			// The clone wakes up (Awake, OnEnable) once it is complete.
			if (srcRoot.m_bActiveSelf)
			{
				dstRoot.m_bActiveSelf = true;
				if (dstRoot.activeInHierarchy)
					EngineHost.ActivateTree(dstRoot);
			}

			if (original is GameObject)
				return dstRoot;
			Object mapped;
			return map.TryGetValue(original, out mapped) ? mapped : null;
		}

		private static GameObject CloneTree(GameObject src, Transform dstParent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> listPairs)
		{
			GameObject dst = new GameObject(src.m_strName);
			// Kept inactive while it is built; the root is activated by Clone.
			dst.m_bActiveSelf = ReferenceEquals(dstParent, null) ? false : src.m_bActiveSelf;
			dst.m_strTag = src.m_strTag;
			dst.m_nLayer = src.m_nLayer;
			map[src] = dst;

			Transform srcTr = src.transform;
			Transform dstTr = srcTr is RectTransform ? dst.EnsureRectTransform() : dst.transform;
			dstTr.m_localPosition = srcTr.m_localPosition;
			dstTr.m_localRotation = srcTr.m_localRotation;
			dstTr.m_localScale = srcTr.m_localScale;
			if (!ReferenceEquals(dstParent, null))
			{
				dstTr.m_parent = dstParent;
				dstParent.m_listChildren.Add(dstTr);
			}
			map[srcTr] = dstTr;
			if (srcTr is RectTransform)
				listPairs.Add(new KeyValuePair<Component, Component>(srcTr, dstTr));

			for (int i = 1; i < src.m_listComponents.Count; i++)
			{
				Component comp = src.m_listComponents[i];
				if (comp.m_bDestroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(comp.GetType(), true);
				copy.m_gameObject = dst;
				dst.m_listComponents.Add(copy);
				EngineHost.RegisterComponent(copy);
				map[comp] = copy;
				listPairs.Add(new KeyValuePair<Component, Component>(comp, copy));
			}

			foreach (Transform child in srcTr.m_listChildren.ToArray())
			{
				if (!child.m_gameObject.m_bDestroyed)
					CloneTree(child.m_gameObject, dstTr, map, listPairs);
			}
			return dst;
		}

		// Fields that are the engine's own bookkeeping, never copied.
		private static bool IsBookkeepingType(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(GameObject);
		}

		private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type type = src.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				if (IsBookkeepingType(type))
					continue;
				CopyDeclaredFields(type, src, dst, map, EngineHost.IsEngineType(type), 0);
			}
		}

		private static void CopyDeclaredFields(Type type, object src, object dst, Dictionary<Object, Object> map, bool bCopyAll, int nDepth)
		{
			foreach (FieldInfo field in type.GetFields(kAllInstance))
			{
				if (field.IsStatic || field.IsLiteral)
					continue;
				if (!bCopyAll && !EngineHost.IsSerializedField(field))
					continue;
				object value = CloneValue(field.GetValue(src), field.FieldType, map, bCopyAll, nDepth);
				if (!ReferenceEquals(value, s_skip))
					field.SetValue(dst, value);
			}
		}

		// A copy of value as the serializer would make it, or s_skip.
		private static object CloneValue(object value, Type declared, Dictionary<Object, Object> map, bool bCopyAll, int nDepth)
		{
			if (typeof(Object).IsAssignableFrom(declared))
			{
				Object obj = value as Object;
				Object mapped;
				if (!ReferenceEquals(obj, null) && map.TryGetValue(obj, out mapped))
					return mapped;
				return value;
			}
			if (declared.IsPrimitive || declared.IsEnum || declared == typeof(string) || declared == typeof(decimal))
				return value;
			if (nDepth >= kMaxDepth)
				return bCopyAll ? value : s_skip;

			if (declared.IsArray)
			{
				Type elem = declared.GetElementType();
				// Only jagged arrays are left out here. A list of lists, a list of arrays or an
				// array of lists is still copied below, although Unity's serializer does not
				// serialize nested collections.
				if (declared.GetArrayRank() != 1 || (!bCopyAll && elem.IsArray))
					return bCopyAll ? value : s_skip;
				Array srcArr = value as Array;
				if (srcArr == null)
					return bCopyAll ? null : Array.CreateInstance(elem, 0);
				Array dstArr = Array.CreateInstance(elem, srcArr.Length);
				for (int i = 0; i < srcArr.Length; i++)
				{
					object item = CloneValue(srcArr.GetValue(i), elem, map, bCopyAll, nDepth + 1);
					if (ReferenceEquals(item, s_skip))
						return s_skip;
					dstArr.SetValue(item, i);
				}
				return dstArr;
			}

			if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type elem = declared.GetGenericArguments()[0];
				IList srcList = value as IList;
				if (srcList == null)
					return bCopyAll ? null : Activator.CreateInstance(declared);
				IList dstList = (IList)Activator.CreateInstance(declared);
				foreach (object itemValue in srcList)
				{
					object item = CloneValue(itemValue, elem, map, bCopyAll, nDepth + 1);
					if (ReferenceEquals(item, s_skip))
						return s_skip;
					dstList.Add(item);
				}
				return dstList;
			}

			if (bCopyAll && declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary srcDic = value as IDictionary;
				if (srcDic == null)
					return null;
				Type valueType = declared.GetGenericArguments()[1];
				IDictionary dstDic = (IDictionary)Activator.CreateInstance(declared);
				foreach (DictionaryEntry entry in srcDic)
					dstDic[entry.Key] = CloneValue(entry.Value, valueType, map, true, nDepth + 1);
				return dstDic;
			}

			bool bEngine = EngineHost.IsEngineType(declared);
			// .NET's own types (DateTime, Dictionary, StringBuilder ...) are not serialized.
			string strNamespace = declared.Namespace ?? "";
			if (!bEngine && (strNamespace == "System" || strNamespace.StartsWith("System.")))
				return bCopyAll ? value : s_skip;
			if (declared.IsValueType)
			{
				if (value == null)
					return s_skip;
				if (bEngine || bCopyAll)
					return value;
				if (!declared.IsSerializable || declared.IsGenericType)
					return s_skip;
				object boxed = RuntimeHelpers.GetUninitializedObject(declared);
				CopyDeclaredFieldsChain(declared, value, boxed, map, false, nDepth + 1);
				return boxed;
			}

			// A class that is not an engine object.
			if (declared.IsAbstract || declared.IsInterface || typeof(Delegate).IsAssignableFrom(declared) || declared == typeof(object))
				return bCopyAll ? value : s_skip;
			bool bSerializableClass = (declared.IsSerializable || bEngine) && !declared.IsGenericType;
			if (!bSerializableClass)
				return bCopyAll ? value : s_skip;
			// A value whose type is a subclass of the declared type is left out, so the clone
			// keeps its constructor value. Unity's serializer instead writes such a value as the
			// declared type and gives the clone a declared-type object.
			if (value != null && value.GetType() != declared)
				return bCopyAll ? value : s_skip;
			object copy = CreateInstance(declared);
			if (copy == null)
				return bCopyAll ? value : s_skip;
			if (value != null)
				CopyDeclaredFieldsChain(declared, value, copy, map, bCopyAll || bEngine, nDepth + 1);
			else if (bCopyAll)
				return null;
			return copy;
		}

		private static void CopyDeclaredFieldsChain(Type type, object src, object dst, Dictionary<Object, Object> map, bool bCopyAll, int nDepth)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				CopyDeclaredFields(t, src, dst, map, bCopyAll, nDepth);
		}

		private static object CreateInstance(Type type)
		{
			try
			{
				if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					return Activator.CreateInstance(type, true);
				return RuntimeHelpers.GetUninitializedObject(type);
			}
			catch (Exception)
			{
				return null;
			}
		}

		// An asset (Material, ScriptableObject, TextAsset ...): a copy of all its fields.
		private static Object CloneAsset(Object original)
		{
			Object copy = original.CloneShallow();
			copy.m_strName = original.m_strName + "(Clone)";
			return copy;
		}

		private sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object x, Object y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(Object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
