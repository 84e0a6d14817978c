// Stand-in for NGUI (asset-store plug-in): UIRect, the common base of widgets and panels; called members only.
using UnityEngine;

/// <summary>
/// Base of UIWidget and UIPanel: something with an alpha that tweens can fade.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>Alpha of this rectangle (0..1).</summary>
	public abstract float alpha { get; set; }

	/// <summary>
	/// NGUI refreshes anchors and geometry here each frame. Nothing is drawn in this stand-in, so
	/// the kept values (size, colour, depth) are already what the widget shows.
	/// </summary>
	public void Update()
	{
	}
}
