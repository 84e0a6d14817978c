// Stand-in for NGUI (asset-store plug-in): UIPanel, called members only.
using UnityEngine;

/// <summary>
/// A panel groups widgets, fades them with its alpha and may clip them to a region.
/// </summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	/// <summary>Clip region: centre x, y, then width and height, in the panel's local space.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>Offset of the clip region, moved when the content scrolls.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}
}
