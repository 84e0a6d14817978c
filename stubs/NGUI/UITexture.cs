// Stand-in for NGUI (asset-store plug-in): UITexture, called members only.
using UnityEngine;

/// <summary>
/// A widget that shows a texture (or a material's texture) through a UV rectangle.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>The texture shown: the one set here, else the material's.</summary>
	public Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return mMat != null ? mMat.mainTexture : null;
		}
		set { mTexture = value; }
	}

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	/// <summary>Part of the texture shown, in UV units.</summary>
	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}
}
