// Stand-in for NGUI (asset-store plug-in): UIInput, called members only.
using UnityEngine;

/// <summary>
/// A text field: its value is shown by its label, and one input at a time is selected (has the
/// keyboard).
/// </summary>
public class UIInput : MonoBehaviour
{
	/// <summary>Label that shows the value.</summary>
	public UILabel label;

	static UIInput mSelection;

	[SerializeField] string mValue = "";

	/// <summary>The typed text; setting it also shows it on the label.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}

	/// <summary>Whether this input has the keyboard focus.</summary>
	public bool isSelected
	{
		get { return mSelection == this; }
		set
		{
			if (value) mSelection = this;
			else if (mSelection == this) mSelection = null;
		}
	}

	void OnDisable()
	{
		if (mSelection == this) mSelection = null;
	}
}
