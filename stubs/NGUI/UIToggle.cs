// Stand-in for NGUI (asset-store plug-in): UIToggle, called members only.
using UnityEngine;

/// <summary>
/// A check box: a click flips its value.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public bool startsActive = false;

	bool mIsActive;
	bool mStarted;

	void Awake()
	{
		if (!mStarted)
		{
			mIsActive = startsActive;
			mStarted = true;
		}
	}

	/// <summary>Whether the box is checked.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			mStarted = true;
			mIsActive = value;
		}
	}

	/// <summary>Message sent by UICamera (or the host) when the toggle is clicked.</summary>
	void OnClick()
	{
		if (enabled) value = !value;
	}
}
