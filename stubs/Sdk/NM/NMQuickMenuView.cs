// Stand-in for the publisher SDK (NM*): NMQuickMenuView, the SDK's quick menu, which its own scene
// "NMQuickMenuView" holds (QuickMenuController loads that scene on top of its own).
using UnityEngine;

/// <summary>
/// There is no quick menu to draw here: the view says when its scene brings it up and when a scene
/// load takes it down.
/// </summary>
public class NMQuickMenuView : MonoBehaviour
{
	void Start()
	{
		Debug.Log("[NMQuickMenuView] opened");
	}

	void OnDestroy()
	{
		Debug.Log("[NMQuickMenuView] closed");
	}
}
