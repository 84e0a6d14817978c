// Stand-in for NGUI (asset-store plug-in): UICamera, called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Put on a camera that looks at NGUI widgets. Each frame the first enabled UICamera casts the
/// pointer into the scene through every UICamera, reports the touched object (hoveredObject) and
/// sends it OnPress(true/false) and OnClick, the messages NGUI widgets and scripts listen for.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>Layers whose colliders receive events from this camera.</summary>
	public LayerMask eventReceiverMask = -1;

	/// <summary>The object under the pointer (or finger) in the last processed frame; null when none.</summary>
	public static GameObject hoveredObject;

	static readonly List<UICamera> mList = new List<UICamera>();
	static GameObject mPressed;

	/// <summary>Every enabled UICamera, in the order they were enabled.</summary>
	internal static List<UICamera> list { get { return mList; } }

	/// <summary>The camera of the first enabled UICamera (the one handling events), or null.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera handler = eventHandler;
			return handler != null ? handler.GetComponent<Camera>() : null;
		}
	}

	static UICamera eventHandler
	{
		get
		{
			for (int i = 0; i < mList.Count; ++i)
			{
				UICamera cam = mList[i];
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy) return cam;
			}
			return null;
		}
	}

	void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDisable()
	{
		mList.Remove(this);
	}

	void Update()
	{
		// only the event handler reads the input, once per frame for all UI cameras
		if (eventHandler != this) return;

		hoveredObject = Raycast(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
		{
			mPressed = hoveredObject;
			Notify(mPressed, "OnPress", true);
		}

		if (Input.GetMouseButtonUp(0))
		{
			GameObject pressed = mPressed;
			mPressed = null;

			if (pressed != null)
			{
				Notify(pressed, "OnPress", false);
				if (pressed == hoveredObject) Notify(pressed, "OnClick", null);
			}
		}
	}

	/// <summary>
	/// The object hit by a ray from the screen position through the UI cameras, each within its
	/// event mask; among several hits of one camera the widget drawn on top (highest depth) wins.
	/// </summary>
	static GameObject Raycast(Vector3 screenPos)
	{
		for (int i = 0; i < mList.Count; ++i)
		{
			UICamera uiCam = mList[i];
			if (uiCam == null || !uiCam.enabled || !uiCam.gameObject.activeInHierarchy) continue;

			Camera cam = uiCam.GetComponent<Camera>();
			if (cam == null || !cam.enabled) continue;

			RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(screenPos), float.PositiveInfinity, (int)uiCam.eventReceiverMask);
			if (hits == null || hits.Length == 0) continue;

			GameObject best = null;
			int bestDepth = int.MinValue;
			for (int h = 0; h < hits.Length; ++h)
			{
				if (hits[h].collider == null) continue;
				GameObject go = hits[h].collider.gameObject;
				UIWidget w = go.GetComponent<UIWidget>();
				int depth = w != null ? w.depth : int.MinValue + 1;
				if (best == null || depth > bestDepth)
				{
					best = go;
					bestDepth = depth;
				}
			}
			if (best != null) return best;
		}
		return null;
	}

	/// <summary>Sends a message to an active object; objects without a receiver ignore it.</summary>
	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
