// Stand-in for NGUI (asset-store plug-in): UI2DSprite, called members only.
using UnityEngine;

/// <summary>
/// A widget that shows a Unity Sprite.
/// </summary>
public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D
	{
		get { return mSprite; }
		set { mSprite = value; }
	}
}
