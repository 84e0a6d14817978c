using UnityEngine;
using UnityEngine.UI;

// Law of Demeter is not applicable in the Unity world
// Makes colors on a sprite (image) gradient based on a slider value
// Useful for health, power, charge and other such items you
// want to visibly communicate their values.
// Remember to configure your Slider prefab to use either a min of 1 (vertical) or a min of 0 (horizontal)
// Max slider values are always set to 1.

public class uUISliderColors:MonoBehaviour
{
	public Image theSpriteHolder; // make sure you give it a default sprite reference, such as a plain whiteSquare or something.
	public Color[] colors = new Color[] {Color.red, Color.yellow, Color.green};
	
	private Slider mSlider;
	UISprite mSprite;

    void Awake()
    {
        mSlider = gameObject.GetComponent<Slider>();
        // Overwrites any inspector value with the slider fill's Image.
        theSpriteHolder = mSlider.fillRect.gameObject.GetComponent<Image>();
    }
	void Start ()
	{
		mSlider = GetComponent<Slider>();
		mSprite = GetComponent<UISprite>();
        
		Update();
	}
	
	void Update ()
	{
		if (theSpriteHolder == null || colors.Length == 0)
		{
			return;
		}

		// Falls back to the UISprite fill amount when there is no Slider.
		float val = (mSlider != null) ? mSlider.value : mSprite.fillAmount;
		val *= (colors.Length - 1);
		// With three colours and value 0.75, val is 1.5, x is 1 and r is 0.5: halfway from yellow
		// to green. A value of 1 gives x 2, the last colour.
		int x = Mathf.FloorToInt(val);
		
		Color endResult = colors[0];
		
		// A negative value leaves the first colour in place.
		if ( x >= 0 )
		{
			if ( x+1 < colors.Length )
			{
				float r = val - x;
                endResult = Color.Lerp(colors[x], colors[x + 1], r);
			}
			else if ( x < colors.Length )
			{
                endResult = colors[x];
			}
			else
			{
                endResult = colors[colors.Length - 1];
			}
		}
		
		// Only the hue follows the slider; the Image keeps its own alpha.
		endResult.a = theSpriteHolder.color.a;
		
		theSpriteHolder.color = endResult;
	}
}
