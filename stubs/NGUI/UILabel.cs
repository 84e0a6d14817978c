// Stand-in for NGUI (asset-store plug-in): UILabel, called members only.
using UnityEngine;

/// <summary>
/// A text widget. It keeps its text, fonts, size, spacing and colours; nothing is rendered.
/// </summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	Font mTrueTypeFont;
	UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	/// <summary>Localization key of the text (this game's addition to the label).</summary>
	public string keyname;

	/// <summary>The text; null is kept as an empty string, as NGUI does.</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>Dynamic font. Setting it clears the bitmap font: a label uses one or the other.</summary>
	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set
		{
			mTrueTypeFont = value;
			if (value != null) mFont = null;
		}
	}

	/// <summary>Bitmap font. Setting it clears the dynamic font.</summary>
	public UIFont bitmapFont
	{
		get { return mFont; }
		set
		{
			mFont = value;
			if (value != null) mTrueTypeFont = null;
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value < 0 ? 0 : (value > 256 ? 256 : value); }
	}

	/// <summary>Extra pixels between characters.</summary>
	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; }
	}

	/// <summary>Most lines shown; 0 means no limit.</summary>
	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value < 0 ? 0 : value; }
	}

	/// <summary>Colour of the shadow or outline effect.</summary>
	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { mGradientBottom = value; }
	}
}
