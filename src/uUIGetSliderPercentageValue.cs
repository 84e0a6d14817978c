/*
 * Each frame writes the slider value as a truncated percentage, so 0.999 shows 99%.
 */
using UnityEngine;
using UnityEngine.UI;

public class uUIGetSliderPercentageValue : MonoBehaviour 
{
	public Slider sliderObject; 
	private Text textObject;
	
	void Awake()
	{
		textObject = gameObject.GetComponent<Text>();
	}
	
	void Update()
	{
		textObject.text = (int)(sliderObject.value*100) +"%";
	}
}
