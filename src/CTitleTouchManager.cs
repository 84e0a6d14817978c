/*
 * Moves from the title to the map scene once. A release seen by OnPress or a call to OnPressTouch
 * both set m_MoveScene and start CorMoveMapSceneWithLoading, so later touches are ignored.
 */
using System.Collections;
using UnityEngine;
public class CTitleTouchManager : MonoBehaviour
{
	private bool m_MoveScene;

	private void Start()
	{
	}

	private void OnPress(bool isPress)
	{
		if (!isPress && !this.m_MoveScene)
		{
			this.m_MoveScene = true;
			base.StartCoroutine(this.CorMoveMapSceneWithLoading());
		}
	}

	public void OnPressTouch()
	{
		if (!this.m_MoveScene)
		{
			this.m_MoveScene = true;
			base.StartCoroutine(this.CorMoveMapSceneWithLoading());
		}
	}

	private IEnumerator CorMoveMapSceneWithLoading()
	{
		// When the FirstOneStageStart preference is still 0 and iStage_max is 1, the loading
		// screen finishes showing before the move.
		if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstOneStageStart, 0) == 0 && CFileManger.mcd_userInfo.iStage_max == 1)
		{
			yield return base.StartCoroutine(SingletonNotCreate<CLodingNotAniManager>.Instance.CorShowLoading(CSceneChageManager.emSceneType.MapToGameScene));
		}
		Singleton<MyInfo>.Instance.m_bTitleTouch = true;
		Singleton<MyInfo>.Instance.MoveMapScene();
		yield return 0;
	}
}
