// Stand-in for NGUI (asset-store plug-in): NGUITools, called members only.
using UnityEngine;

/// <summary>
/// Helpers for widgets and objects.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// Adds a child object with a new widget of type T, on the parent's layer, drawn above the
	/// widgets already under the parent.
	/// </summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);

		GameObject child = new GameObject(typeof(T).Name);
		if (go != null)
		{
			child.layer = go.layer;
			Transform t = child.transform;
			t.parent = go.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}

		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	/// <summary>One more than the highest widget depth on the object and under it.</summary>
	static int CalculateNextDepth(GameObject go)
	{
		if (go == null) return 0;
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		if (widgets != null)
		{
			for (int i = 0; i < widgets.Length; ++i)
			{
				if (widgets[i] != null && widgets[i].depth > depth) depth = widgets[i].depth;
			}
		}
		return depth + 1;
	}

	/// <summary>
	/// The camera that shows the layer: the camera of the first enabled UICamera whose event mask
	/// holds the layer, else the main camera.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (UICamera uiCam in UICamera.list)
		{
			if (uiCam == null || !uiCam.enabled) continue;
			if ((((int)uiCam.eventReceiverMask) & layerMask) == 0) continue;
			Camera cam = uiCam.GetComponent<Camera>();
			if (cam != null) return cam;
		}
		return Camera.main;
	}

	/// <summary>Whether the object exists and is active in the hierarchy.</summary>
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Activates or deactivates the object. When activating an object none of whose children is
	/// active, its children are activated as well (recursively), as NGUI does.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);

		for (int i = 0; i < t.childCount; ++i)
		{
			if (t.GetChild(i).gameObject.activeSelf) return;
		}
		for (int i = 0; i < t.childCount; ++i)
		{
			Activate(t.GetChild(i));
		}
	}
}
