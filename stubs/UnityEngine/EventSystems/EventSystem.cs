// Stand-in for Unity 5 UI (UnityEngine.EventSystems): EventSystem, called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		private static readonly List<EventSystem> s_listSystems = new List<EventSystem>();

		private GameObject m_CurrentSelected;

		// The enabled EventSystem of the scene. A scene with uGUI always holds one; when no scene object
		// gave it, one is made here in its place.
		public static EventSystem current
		{
			get
			{
				for (int i = s_listSystems.Count - 1; i >= 0; i--)
				{
					if (s_listSystems[i] == null)
						s_listSystems.RemoveAt(i);
				}
				if (s_listSystems.Count > 0)
					return s_listSystems[s_listSystems.Count - 1];
				GameObject go = new GameObject("EventSystem");
				EventSystem es = go.AddComponent<EventSystem>();
				if (!s_listSystems.Contains(es))
					s_listSystems.Add(es);
				return es;
			}
			set
			{
				if (value == null)
					return;
				s_listSystems.Remove(value);
				s_listSystems.Add(value);
			}
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		private void OnEnable()
		{
			if (!s_listSystems.Contains(this))
				s_listSystems.Add(this);
		}

		private void OnDisable()
		{
			s_listSystems.Remove(this);
		}
	}
}
