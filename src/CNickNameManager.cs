/*
 * Handles a single-line NGUI text input that keeps at most four characters. OnChange and OnSubmit
 * truncate the value and store it, with NGUI symbols stripped, in m_strCoupon. m_bSuccessLabel,
 * set by OnChange, reports whether four characters were reached.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
[AddComponentMenu("NGUI/Examples/Chat Input")]
public class CNickNameManager : MonoBehaviour 
{
	private UIInput mInput;
	public bool m_bSuccessLabel = false;

	public string m_strCoupon = string.Empty;

    void Start ()
	{
		m_bSuccessLabel = false;
		mInput = GetComponent<UIInput>();
		mInput.label.maxLineCount = 1;
		CLocalizeManager.LocalizeLabel(mInput.label, "ID_CNickName_Label");
	}

	public void Show_Keyboard()
	{
		// Fetched again so this works even if called before Start.
		mInput = GetComponent<UIInput>();
		mInput.label.maxLineCount = 1;
		mInput.isSelected = true;
	}

	public void Init_Label()
	{
		mInput.value = string.Empty;
		m_bSuccessLabel = false;
	}

	void Update()
	{
	}

	public void OnSubmit()
	{
		string text = NGUIText.StripSymbols(mInput.value);
		
		if (!string.IsNullOrEmpty(text))
		{	
			m_strCoupon = text;

			// Length is tested on the raw value, so typing "ABCDE" is cut to "ABCD" before
			// stripping.
			if( mInput.value.Length >= 4 )
			{
				mInput.value = mInput.value.Substring(0, 4);
				m_strCoupon = NGUIText.StripSymbols(mInput.value);
			}
			
			mInput.isSelected = false;
		}
	}
	
	public void OnChange()
	{
		if( mInput.value.Length >= 4 )
		{
			mInput.value = mInput.value.Substring(0, 4);
			m_strCoupon = NGUIText.StripSymbols(mInput.value);
			m_bSuccessLabel = true;
		}
		else
		{
			m_bSuccessLabel = false;
		}
	}
}
