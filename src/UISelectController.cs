/*
 * Keeps a list of (Index, GameObject) entries and marks one of them as selected. Select sends
 * SelectBehavior(true) to the chosen object and SelectBehavior(false) to every other entry, using
 * SendMessage, so any component with a SelectBehavior(bool) method reacts. PushControl rejects
 * null, objects that are already listed and, in the indexed overload, indices that are already
 * listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectController : MonoBehaviour {

	[System.Serializable]
	public struct SelectData
	{
		/// <summary>
		/// The key that Select(int) searches for.
		/// </summary>
		public int Index;
		public GameObject gameObject;
	}
	
	/// <summary>
	/// The object last passed to Select. Deselect sets it to null.
	/// </summary>
	public	GameObject selected;

	public List<SelectData>	listSelect = new List<SelectData>();
	
	void Awake () 
	{	
	
	}

	void Start () 
	{
	
	}

	public void PushControl(int index, GameObject go)
	{
		if (null == go)
		{
			return;
		}
		if (null == listSelect)
		{
			return;
		}
		if (listSelect.Exists(d => d.Index == index))
		{
			return;
		}
		
		if (listSelect.Exists(d => d.gameObject == go))
		{
			return;
		}
	
		SelectData	data;
		data.Index		= index;
		data.gameObject	= go;
		
		listSelect.Add(data);
	}

	public void PushControl(GameObject go)
	{
		if (null == go)
		{
			return;
		}
		if (null == listSelect)
		{
			return;
		}


		if (listSelect.Exists(d => d.gameObject == go))
		{
			return;
		}
	
		SelectData	data;
		// Every entry added through this overload gets index 0, so Select(0) finds whichever entry
		// with index 0 comes first.
		data.Index		= 0;
		data.gameObject	= go;
		
		listSelect.Add(data);
	}

	public void ClearControl()
	{
		if (null == listSelect)
		{
			return;
		}
		
		listSelect.Clear();
	}
	
	public void UpdateControl()
	{
		Select((GameObject)null);
	}
	
	public void FirstSelect()
	{
        Debug.Log("33333333333333333333333");
		// An empty list logs an error and nothing is selected.
		if (CRule.OutOfRange(0, listSelect))
		{
			Debug.LogError("List<GameObject> is OutOfRange // Index : 0");
			return;
		}
		
		Select(listSelect[0].gameObject);
	}
	
	public void Select(int index)
	{
		Debug.Log("Select "+index);
		// SelectData is a struct, so when no index matches, Find returns a default value whose
		// gameObject is null, and the check below catches that.
		SelectData	data = listSelect.Find(_data => _data.Index == index);
		if (null == data.gameObject)
		{
			Debug.LogError("SelectData GameObject is null // Index : " + index);
			return;
		}
		
		Select(data.gameObject);
	}

	public void Select(GameObject goSelect)
	{
		if (null == goSelect)
		{
			return;
		}
		
		// Set even when goSelect is not in the list. In that case every listed object receives
		// false.
		selected	= goSelect;
		
		foreach (SelectData data in listSelect)
		{
			GameObject go = data.gameObject;
			if (null == go)
			{
				continue;
			}

			// DontRequireReceiver skips objects that have no SelectBehavior method without raising
			// an error.
			go.SendMessage("SelectBehavior", go==goSelect, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Deselect()
	{
		selected	= null;
		
		foreach (SelectData data in listSelect)
		{
			GameObject go = data.gameObject;
			if (null == go)
			{
				continue;
			}
			
			go.SendMessage("SelectBehavior", false, SendMessageOptions.DontRequireReceiver);
		}
	}
}
