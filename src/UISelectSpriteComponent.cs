/*
 * Switches a UIButton between two sprite names on SelectBehavior. It sets the normal, hover and
 * pressed names, and also sets the UISprite on the button's tweenTarget so the new name is applied
 * to that sprite directly. Start falls back to a UIButton on the same object when none is
 * assigned.
 */
using UnityEngine;

public class UISelectSpriteComponent : MonoBehaviour {

	[SerializeField]
	private UIButton _button;

	[SerializeField]
	private string _selectName;

	[SerializeField]
	private string _deselectName;

	// Use this for initialization
	void Start () {
		// Used when no button is assigned in the inspector.
		if (null == _button)
		{
			_button = gameObject.GetComponent<UIButton> ();
		}
	}
	
	private void SelectBehavior(bool isSelected)
	{
		if (isSelected)
		{
			_button.normalSprite = _selectName;
			_button.hoverSprite = _selectName;
			_button.pressedSprite = _selectName;

			// When the tweenTarget has no UISprite, only the button's state names change.
			UISprite sprite = _button.tweenTarget.GetComponent<UISprite> ();
			if (null == sprite)
			{
				return;
			}

			sprite.spriteName = _selectName;
		}
		else
		{
			_button.normalSprite = _deselectName;
			_button.hoverSprite = _deselectName;
			_button.pressedSprite = _deselectName;

			// Same steps as the selected branch, using _deselectName.
			UISprite sprite = _button.tweenTarget.GetComponent<UISprite> ();
			if (null == sprite)
			{
				return;
			}
			
			sprite.spriteName = _deselectName;
		}
	}
}
