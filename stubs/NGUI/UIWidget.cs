// Stand-in for NGUI (asset-store plug-in): UIWidget, called members only.
using UnityEngine;

/// <summary>
/// A rectangle of the UI with a colour, an alpha, a depth and a size in pixels.
/// </summary>
public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>The alpha channel of the colour.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	/// <summary>Draw order: higher depths are drawn above lower ones.</summary>
	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Width in pixels (NGUI keeps at least 2).</summary>
	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	/// <summary>Height in pixels (NGUI keeps at least 2).</summary>
	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Sizes the widget to its art's pixel size; widgets without art keep their size.</summary>
	public virtual void MakePixelPerfect()
	{
	}
}
