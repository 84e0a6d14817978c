using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 맵의 이벤트 버튼: shows how many in-app events are running and hides itself when there are none.
/// </summary>
public class CEventButton : SingletonNotCreate<CEventButton>
{
	public Text m_TextEventCount;

	public void RenewalEventCount()
	{
		int nCount = 0;
		if (Singleton<MyGameInfo>.Instance.m_dicEventInapp != null)
			nCount = Singleton<MyGameInfo>.Instance.m_dicEventInapp.Count;

		if (m_TextEventCount != null)
			m_TextEventCount.text = nCount.ToString();
		gameObject.SetActive(nCount > 0);
	}
}
