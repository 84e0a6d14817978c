// Stand-in for NGUI (asset-store plug-in): UIButton, called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clickable button: on OnClick (sent by UICamera or the host) it runs its onClick delegates.
/// It swaps the sprite of its tween target between the normal, hover, pressed and disabled names
/// when its state changes.
/// </summary>
public class UIButton : MonoBehaviour
{
	/// <summary>Object whose sprite shows the button state (the button itself if not set).</summary>
	public GameObject tweenTarget;

	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	/// <summary>Delegates called when the button is clicked.</summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	static UIButton mCurrent;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	/// <summary>
	/// Whether the button reacts: the component is enabled and its collider (if any) is on.
	/// Setting it turns the collider on or off and shows the normal or disabled sprite.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetSprite(value ? normalSprite : disabledSprite);
		}
	}

	void OnPress(bool isPressed)
	{
		if (isEnabled) SetSprite(isPressed ? pressedSprite : normalSprite);
	}

	void OnClick()
	{
		if (mCurrent == null && isEnabled)
		{
			mCurrent = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				mCurrent = null;
			}
		}
	}

	void SetSprite(string sp)
	{
		if (string.IsNullOrEmpty(sp)) return;
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		UISprite sprite = target.GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = sp;
	}
}
