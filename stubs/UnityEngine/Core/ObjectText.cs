// Stand-in for Unity 5 (engine): the plain text that stands in for a prefab's or a scene's objects, which
// are not in the repository (not a Unity type). One parser for the prefab files (Resources/<path>.prefab.txt,
// one root: the prefab) and the Player's scene files (Player/Scenes/<Scene>.txt, roots headed [Name]).
// One entry a line; paths are names separated by '/' below the root, made when missing (the blank object
// that fills a serialized reference is the child named after its field; the other entries: README, "Object text format"):
//   [path/]field[N][:Type]   a serialized array sized N: children field0.. with Type, or blanks of the
//                            element type; [path/]field.sub[N]: in each element of that array (a
//                            [Serializable] class), its array sub sized N with blanks
//   [path/]member = value    a field or property of the object's components (first that has it), or its
//                            tag, layer (number or name) or active. value: None (the field left None, its
//                            blank dropped), a number, true/false, an enum name, "text", x,y[,z] (a vector),
//                            @path (that object: below the root, else from a root of the same file; a field
//                            of a component type gets that component), new Type (a child of that concrete
//                            type, e.g. for an abstract field), prefab Path (the prefab file
//                            Resources/Path.prefab.txt, as the editor's reference to a prefab asset)
// A component a line adds gets what a scene's component gets: each serialized reference that is still None
// a blank object of its type, one level deep; its serialized arrays, lists and strings empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class ObjectText
	{
		private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Regex s_regArray = new Regex(@"^(.*?)\[(\d+)\]$");

		// The prefab asset of a prefab file: not in the scene, no life cycle.
		internal static GameObject BuildPrefab(string strName, string strFile)
		{
			List<GameObject> list = Build(File.ReadAllLines(strFile), strFile, strName);
			return list.Count > 0 ? list[0] : null;
		}

		// The root objects of a scene file. From a SceneLoading handler they wake (Awake, OnEnable) once
		// the handler returns, else at once.
		public static List<GameObject> BuildScene(string strFile)
		{
			return Build(File.ReadAllLines(strFile), strFile, null);
		}

		// strPrefab: the one root's name (a prefab asset); null: a scene's roots, each headed [Name].
		public static List<GameObject> Build(string[] arrLines, string strFile, string strPrefab)
		{
			List<KeyValuePair<string, List<string>>> listRoots = new List<KeyValuePair<string, List<string>>>();
			if (strPrefab != null)
				listRoots.Add(new KeyValuePair<string, List<string>>(strPrefab, new List<string>()));
			foreach (string strRaw in arrLines)
			{
				string strLine = strRaw.Trim();
				if (strLine.Length == 0 || strLine.StartsWith("#"))
					continue;
				if (strPrefab == null && strLine.StartsWith("[") && strLine.EndsWith("]"))
					listRoots.Add(new KeyValuePair<string, List<string>>(strLine.Substring(1, strLine.Length - 2).Trim(), new List<string>()));
				else if (listRoots.Count > 0)
					listRoots[listRoots.Count - 1].Value.Add(strLine);
				else
					Debug.LogError(strFile + ": '" + strLine + "' before the first [Name]");
			}
			List<GameObject> listMade = new List<GameObject>();
			foreach (KeyValuePair<string, List<string>> root in listRoots)
			{
				GameObject go = new GameObject(root.Key);
				go.m_bIsAsset = strPrefab != null;
				listMade.Add(go);
				EngineHost.s_nSuppressAwake++;
				try
				{
					// The root's components first, all of them before any is filled.
					List<Component> listAdded = new List<Component>();
					foreach (string strLine in root.Value)
					{
						if (strLine.IndexOfAny(new char[] { ':', '=', '[' }) >= 0)
							continue;
						Type type = EngineHost.FindType(strLine, typeof(Component));
						if (type == null)
							Debug.LogError(strFile + ": no component '" + strLine + "' in the build");
						else
						{
							Component comp = go.AddComponent(type);
							if (!ReferenceEquals(comp, null))
								listAdded.Add(comp);
						}
					}
					foreach (Component comp in listAdded)
						EngineHost.FillSerializedReferences(comp, true);
					foreach (string strLine in root.Value)
					{
						if (strLine.IndexOfAny(new char[] { ':', '=', '[' }) >= 0 && !ApplyLine(go, strLine, listMade))
							Debug.LogError(strFile + ": cannot apply '" + strLine + "' to " + root.Key);
					}
				}
				finally
				{
					EngineHost.s_nSuppressAwake--;
				}
				if (strPrefab == null)
					EngineHost.WakeSceneObject(go);
			}
			return listMade;
		}

		private static bool ApplyLine(GameObject root, string strLine, List<GameObject> listRoots)
		{
			int nEq = strLine.IndexOf('=');
			if (nEq > 0)
			{
				string strTarget = strLine.Substring(0, nEq).Trim();
				int nSlash = strTarget.LastIndexOf('/');
				GameObject go = nSlash < 0 ? root : Child(root, strTarget.Substring(0, nSlash), true);
				return Assign(go, strTarget.Substring(nSlash + 1), strLine.Substring(nEq + 1).Trim(), root, listRoots);
			}
			int nColon = strLine.IndexOf(':');
			string strLeft = (nColon < 0 ? strLine : strLine.Substring(0, nColon)).Trim();
			Type type = null;
			if (nColon >= 0)
			{
				type = EngineHost.FindType(strLine.Substring(nColon + 1).Trim(), typeof(Component));
				if (type == null)
					return false;
			}
			Match match = s_regArray.Match(strLeft);
			if (match.Success && match.Groups[1].Value.Contains("."))
				return SizeElementArrays(root, match.Groups[1].Value, int.Parse(match.Groups[2].Value));
			if (match.Success)
			{
				string strPath = match.Groups[1].Value;
				int nSlash = strPath.LastIndexOf('/');
				GameObject go = nSlash < 0 ? root : Child(root, strPath.Substring(0, nSlash), true);
				return EngineHost.SizeArrayField(go, strPath.Substring(nSlash + 1), int.Parse(match.Groups[2].Value), type);
			}
			if (type == null)
				return false;
			GameObject child = Child(root, strLeft, true);
			Component comp = child.GetComponent(type);
			if (ReferenceEquals(comp, null) || comp.GetType() != type)
				comp = child.AddComponent(type);
			if (ReferenceEquals(comp, null))
				return false;
			EngineHost.FillSerializedReferences(comp, true);
			return true;
		}

		// "[path/]field.sub[N]": in each element of the array field (a [Serializable] class), the array sub
		// gets N blanks of its element type.
		private static bool SizeElementArrays(GameObject root, string strLeft, int nCount)
		{
			int nSlash = strLeft.LastIndexOf('/');
			GameObject go = nSlash < 0 ? root : Child(root, strLeft.Substring(0, nSlash), true);
			string[] arrNames = strLeft.Substring(nSlash + 1).Split('.');
			foreach (Component comp in go.GetComponents<Component>())
			{
				FieldInfo field = null;
				for (Type type = comp.GetType(); type != null && field == null; type = type.BaseType)
					field = type.GetField(arrNames[0], kAll);
				Array arr = field == null ? null : field.GetValue(comp) as Array;
				if (arr == null)
					continue;
				foreach (object elem in arr)
				{
					FieldInfo sub = elem == null ? null : elem.GetType().GetField(arrNames[1], kAll);
					if (sub == null || !sub.FieldType.IsArray)
						return false;
					Type elemType = sub.FieldType.GetElementType();
					Array subArr = Array.CreateInstance(elemType, nCount);
					for (int i = 0; i < nCount; i++)
						subArr.SetValue(elemType.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(elemType) : null, i);
					sub.SetValue(elem, subArr);
				}
				return true;
			}
			return false;
		}

		// The object at the path below root (made when missing and bCreate).
		private static GameObject Child(GameObject root, string strPath, bool bCreate)
		{
			Transform current = root.transform;
			foreach (string strName in strPath.Split('/'))
			{
				if (strName.Length == 0)
					continue;
				Transform next = current.Find(strName);
				if (ReferenceEquals(next, null))
				{
					if (!bCreate)
						return null;
					next = new GameObject(strName).transform;
					next.SetParent(current, false);
				}
				current = next;
			}
			return current.gameObject;
		}

		private static bool Assign(GameObject go, string strMember, string strValue, GameObject root, List<GameObject> listRoots)
		{
			if (strMember == "tag")
			{
				go.tag = Unquote(strValue);
				return true;
			}
			if (strMember == "layer")
			{
				int nLayer;
				go.layer = int.TryParse(strValue, out nLayer) ? nLayer : LayerMask.NameToLayer(Unquote(strValue));
				return go.layer >= 0;
			}
			if (strMember == "active")
			{
				go.SetActive(strValue == "true");
				return true;
			}
			foreach (Component comp in go.GetComponents<Component>())
			{
				for (Type type = comp.GetType(); type != null; type = type.BaseType)
				{
					FieldInfo field = type.GetField(strMember, kAll | BindingFlags.DeclaredOnly);
					PropertyInfo prop = field == null ? type.GetProperty(strMember, kAll | BindingFlags.DeclaredOnly) : null;
					if (field == null && (prop == null || !prop.CanWrite))
						continue;
					Type memberType = field != null ? field.FieldType : prop.PropertyType;
					object oldValue = field != null ? field.GetValue(comp) : null;
					object value = Value(memberType, strValue, go, strMember, root, listRoots);
					// A blank made for the field goes when the field gets another value.
					Object oldObject = oldValue as Object;
					if (!Object.IsNull(oldObject) && !ReferenceEquals(oldObject, value))
					{
						GameObject oldGo = oldObject as GameObject ?? (oldObject is Component ? ((Component)oldObject).gameObject : null);
						if (oldGo != null && oldGo.name == strMember && oldGo.transform.parent == go.transform)
							Object.DestroyImmediate(oldGo);
					}
					if (field != null)
						field.SetValue(comp, value);
					else
						prop.SetValue(comp, value, null);
					return true;
				}
			}
			return false;
		}

		private static object Value(Type type, string strValue, GameObject go, string strMember, GameObject root, List<GameObject> listRoots)
		{
			if (strValue == "None" || strValue == "null")
				return null;
			if (strValue.StartsWith("new "))
			{
				Type concrete = EngineHost.FindType(strValue.Substring(4).Trim(), typeof(Component));
				GameObject child = new GameObject(strMember);
				child.transform.SetParent(go.transform, false);
				Component comp = child.AddComponent(concrete);
				EngineHost.FillSerializedReferences(comp, true);
				return FromObject(type, child);
			}
			if (strValue.StartsWith("prefab "))
			{
				GameObject prefab = Resources.Load(strValue.Substring(7).Trim(), typeof(GameObject)) as GameObject;
				return prefab == null ? null : FromObject(type, prefab);
			}
			if (strValue.StartsWith("@"))
			{
				string strPath = strValue.Substring(1);
				GameObject target = Child(root, strPath, false);
				foreach (GameObject other in listRoots)
				{
					if (target == null && strPath.Split('/')[0] == other.name)
						target = strPath.Contains("/") ? Child(other, strPath.Substring(strPath.IndexOf('/') + 1), false) : other;
				}
				if (target == null)
					target = GameObject.Find(strPath);
				return target == null ? null : FromObject(type, target);
			}
			strValue = Unquote(strValue);
			if (type == typeof(string))
				return strValue;
			if (type.IsEnum)
				return Enum.Parse(type, strValue);
			if (type == typeof(Vector2) || type == typeof(Vector3))
			{
				string[] arr = strValue.Split(',');
				float[] arrF = new float[3];
				for (int i = 0; i < arr.Length && i < 3; i++)
					arrF[i] = float.Parse(arr[i].Trim(), CultureInfo.InvariantCulture);
				if (type == typeof(Vector2))
					return new Vector2(arrF[0], arrF[1]);
				return new Vector3(arrF[0], arrF[1], arrF[2]);
			}
			return Convert.ChangeType(strValue, type, CultureInfo.InvariantCulture);
		}

		// The object as a value of that type: the object, its transform or its component.
		private static object FromObject(Type type, GameObject go)
		{
			if (type.IsAssignableFrom(typeof(GameObject)))
				return go;
			if (type == typeof(Transform))
				return go.transform;
			return go.GetComponent(type);
		}

		private static string Unquote(string strValue)
		{
			return strValue.Length >= 2 && strValue.StartsWith("\"") && strValue.EndsWith("\"") ? strValue.Substring(1, strValue.Length - 2) : strValue;
		}
	}
}
