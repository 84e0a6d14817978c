/*
 * Shows a simple reward popup. Init_Popup shrinks the board to 0.6, fills its text and bounces it
 * to full size. The OK button shrinks it back, and when that tween ends Destroy_Popup asks
 * CMainSceneManager to remove the popup.
 */
using UnityEngine;

public class CPopupGetHeart : MonoBehaviour {

	public GameObject	m_MainBoard;
	public UILabel		m_LabelOK;
	public UILabel		m_LabelText;


	void Start () {
	}

	#region default
	void Click_Button(GameObject mObj)
	{
		if ( mObj.name.Equals("Button_OK") )
		{
			//OK음 재생
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
			Move_LargeBoard( true );
		}
	}
	#endregion

	void Destroy_Popup()
	{
		CMainSceneManager.Instance.Destroy_PopupGetHeart();
	}
	
	public void Move_LargeBoard(bool isClose)
	{
		if( isClose == false )
		{
			transform.localPosition = Vector3.zero;
			
			// Bounces the board from 0.6 to full size over 0.5 s.
			TweenScale cTween = TweenScale.Begin( m_MainBoard , 0.5f , new Vector3 ( 1 , 1 , 1 ) );
			cTween.method = UITweener.Method.BounceIn;
			
		}
		else
		{
			TweenScale cTween = TweenScale.Begin( m_MainBoard , 0.1f , new Vector3 ( 0.6f , 0.6f , 0.6f ) );
			cTween.method = UITweener.Method.Linear;
			
			EventDelegate cEvent = new EventDelegate();
			// Destroy_Popup is hooked by name on this component, so removal waits for the 0.1 s
			// shrink to end.
			cEvent.Set( gameObject.GetComponent<CPopupGetHeart>() , "Destroy_Popup" );
			m_MainBoard.GetComponent<TweenScale>().SetOnFinished( cEvent );
			
			//슬라이드 업하고 없어지는 효과음을 재생
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
		}
	}
	
	public void Init_Popup()
	{
		m_MainBoard.transform.localScale = new Vector3(0.6f , 0.6f , 0.6f);

		CLocalizeManager.LocalizeLabel(m_LabelText , "ID_PopupGetHeart_RewardLife");

		Move_LargeBoard( false );
	}

	#region Unity Function

	void Update ()
	{
	}

	#endregion
}
