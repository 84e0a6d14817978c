// Stand-in for NGUI (asset-store plug-in): UIScrollView, called members only.
using UnityEngine;

/// <summary>
/// Makes the panel on the same object scrollable by dragging or with the mouse wheel.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	/// <summary>How far one notch of the mouse wheel scrolls.</summary>
	public float scrollWheelFactor = 0.25f;
}
