/*
 * On click, returns early when the MapScene level is loaded but the scene manager reports another
 * scene type, and logs any exception.
 */
using UnityEngine;

public class CMapUIButtonManager : MonoBehaviour
{
	void OnClick()
	{
		try
		{
			// 메인씬에서만 터치되야 함!
			if(Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			{
				return;
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError(e);
		}
	}
}
