/*
 * On click, plays the button sound, stores "-1" under the user hash key through CEncPlayerPreData,
 * then restarts login through CLoginWrapper.
 */
using UnityEngine;

public class CPlayButton : MonoBehaviour {

	public void OnClick()
	{
		//PlaySound
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey,"-1");
		//로그인을 다시 시작한다.
		SingletonNotCreate<CLoginWrapper>.Instance.PlayStart();
	}

}
