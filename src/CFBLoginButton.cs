/*
 * On click, plays the button sound, stores "-1" under the user hash key through SetEncString, then
 * calls FbLoginStart_AD on the login wrapper.
 */
using UnityEngine;
public class CFBLoginButton : MonoBehaviour
{
	public void OnClick()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
		SingletonNotCreate<CLoginWrapper>.Instance.FbLoginStart_AD();
	}
}
