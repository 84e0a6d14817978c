using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 사진 모드 튜토리얼. 페이지(CSnapShotTutorialPage)를 하나씩 띄우고, 끝난 페이지는 기록해 두어 다시 띄우지 않는다.
/// 버튼마다 붙은 CSnapShotTutorialTarget 을 모아 두었다가 페이지를 띄울 때 그 버튼을 가리킨다.
/// </summary>
public class CSnapShotTutorial : MonoBehaviour
{
	/// <summary>
	/// 페이지가 끝났을 때 부르는 함수.
	/// </summary>
	public delegate void PageComplete(SNAP_TUTO_PAGE page);

	[SerializeField]
	GameObject		m_PrefabPage;						// CSnapShotTutorialPage 프리팹

	[SerializeField]
	CTouchMasking	m_cMask;							// 가리킨 버튼 밖의 터치를 막는다

	const string	strPrefsKey = "SnapShotTutorialFinish";

	List<CSnapShotTutorialTarget>	_listTarget = new List<CSnapShotTutorialTarget>();
	CSnapShotTutorialPage			_currentPage;

	/// <summary>
	/// 튜토리얼 페이지가 떠 있는 동안 true.
	/// </summary>
	public bool IsTutorialOn
	{
		get { return null != _currentPage; }
	}

	public void AddTarget(CSnapShotTutorialTarget target)
	{
		if (null == target || _listTarget.Contains(target))
			return;
		_listTarget.Add(target);
	}

	private bool IsFinished(SNAP_TUTO_PAGE page)
	{
		int nFinish = PlayerPrefs.GetInt(strPrefsKey, 0);
		return (nFinish & (int)page) != 0;
	}

	private void SetFinished(SNAP_TUTO_PAGE page)
	{
		int nFinish = PlayerPrefs.GetInt(strPrefsKey, 0);
		PlayerPrefs.SetInt(strPrefsKey, nFinish | (int)page);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 아직 끝내지 않은 페이지를 띄운다. 다른 페이지가 떠 있으면 띄우지 않는다.
	/// </summary>
	public void CallPage(SNAP_TUTO_PAGE page, SNAP_TUTO_EXPRESSION expression, GameObject TargetObject, bool fullScreenActive)
	{
		if (IsFinished(page) || IsTutorialOn || null == m_PrefabPage)
			return;

		GameObject objPage = (GameObject)Instantiate(m_PrefabPage);
		objPage.transform.parent = this.transform;
		objPage.transform.localPosition = Vector3.zero;
		objPage.transform.localScale = Vector3.one;

		CSnapShotTutorialPage scrPage = objPage.GetComponent<CSnapShotTutorialPage>();
		if (null == scrPage)
		{
			Destroy(objPage);
			return;
		}

		// 가리킬 버튼을 먼저 정해 두어야 Init 이 NO_TARGET 으로 바꾸지 않는다.
		CSnapShotTutorialTarget target = FindTarget(TargetObject);
		if (null != target && expression != SNAP_TUTO_EXPRESSION.NO_TARGET)
		{
			scrPage.Target = target;
		}

		// 화면 전체를 덮는 콜라이더는 Init 이 페이지를 끄기 전에 찾는다 (꺼진 페이지에서는 찾지 못한다).
		if (fullScreenActive)
		{
			scrPage.CoverScreen();
		}
		scrPage.Init(page, expression, this.OnPageComplete, m_cMask);
		if (null != m_cMask && null != target && null != target.TouchArea)
		{
			m_cMask.gameObject.SetActive(true);
			m_cMask.SetMask(target.TouchArea);
		}

		_currentPage = scrPage;
		objPage.SetActive(true);
	}

	private CSnapShotTutorialTarget FindTarget(GameObject obj)
	{
		if (null == obj)
			return null;
		for (int i = 0; i < _listTarget.Count; i++)
		{
			if (null != _listTarget[i] && _listTarget[i].gameObject == obj)
				return _listTarget[i];
		}
		return obj.GetComponentInChildren<CSnapShotTutorialTarget>();
	}

	/// <summary>
	/// 페이지가 끝나면 기록하고 지운 뒤 다음 페이지를 정하도록 씬 매니져에 알린다.
	/// </summary>
	private void OnPageComplete(SNAP_TUTO_PAGE page)
	{
		SetFinished(page);
		if (null != _currentPage)
		{
			if (null != _currentPage.Target)
			{
				_currentPage.Target.CompleteEvent -= _currentPage.OnClickTarget;
			}
			_currentPage.DestroyPage();
			Destroy(_currentPage.gameObject);
			_currentPage = null;
		}
		if (null != m_cMask)
		{
			m_cMask.gameObject.SetActive(false);
		}
		if (null != CSnapShotSceneManager.Instance)
		{
			CSnapShotSceneManager.Instance.OnTutorialPageFinish(page);
		}
	}
}
