/*
 * Hides the button's tweened highlight children when the stored SnapTuto value is 31; a click
 * shows the indicator and switches to the snapshot scene.
 */
using UnityEngine;

public class CSnapShotButton : MonoBehaviour
{
	private UITweener[]	 _sprLightImage;

	// Use this for initialization
	void Awake () 
	{
		this._sprLightImage	= this.GetComponentsInChildren<UITweener>();

		if( PlayerPrefs.GetInt( "SnapTuto" ) == 31 )
		{
			foreach( UITweener _objObject in _sprLightImage )
			{
				_objObject.gameObject.SetActive( false );
			}
		}
	}

	public void	OnSnapShotClick()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( true, false );
		SceneManager.SwitchScene( SceneManager.strSceneNameSnapShotScene );
	}
}
