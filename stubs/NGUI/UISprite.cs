// Stand-in for NGUI (asset-store plug-in): UISprite, called members only.
using UnityEngine;

/// <summary>
/// A widget that shows one sprite of an atlas, by name; it keeps its atlas, sprite name and fill.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>How much of a filled sprite is shown (0..1).</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	/// <summary>The atlas entry of the current sprite name, or null when there is none.</summary>
	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	/// <summary>Takes the pixel size of the atlas entry.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp != null) SetDimensions(sp.width, sp.height);
	}
}
