using UnityEngine;
using System.Collections;

/// <summary>
/// 에피소드 사이의 잠금 버튼. 다음 에피소드가 열리면 풀림 연출을 보여주고 열린 모양으로 바뀐다.
/// </summary>
public class CMapLockButtonManager : MonoBehaviour
{
	public GameObject	m_ObjLock;			// 잠긴 모양
	public GameObject	m_ObjOpen;			// 열린 모양
	public SkeletonAnimation m_skaLock;		// 풀림 연출 스파인 (없으면 모양만 바꾼다)

	private int			_nIndex = -1;
	private bool		_bOpen = false;

	/// <summary>
	/// 잠금 버튼 초기화. 깬 에피소드가 이 잠금 너머까지 가면 열린 모양으로 시작한다.
	/// </summary>
	public void Init_Button(int nIndex, bool bReset)
	{
		_nIndex = nIndex;
		if (bReset)
		{
			_bOpen = false;
		}

		// 잠금 nIndex 는 에피소드 nIndex + 1 과 nIndex + 2 사이에 있다.
		int nMaxClearEpisode = SingletonNotCreate<CMapManager>.Instance.m_MaxClearEpisode;
		if (nMaxClearEpisode > nIndex + 1)
		{
			_bOpen = true;
		}
		Change_ButtonOpen(_bOpen);
	}

	public void Change_ButtonOpen(bool bOpen)
	{
		_bOpen = bOpen;
		if (m_ObjLock != null)
			m_ObjLock.SetActive(!bOpen);
		if (m_ObjOpen != null)
			m_ObjOpen.SetActive(bOpen);
	}

	/// <summary>
	/// 풀림 연출. 스파인이 있으면 끝날 때까지 기다린 뒤 열린 모양으로 바꾼다.
	/// </summary>
	public IEnumerator Show_Ani(int nIndex)
	{
		_nIndex = nIndex;
		if (m_skaLock != null && m_skaLock.state != null)
		{
			m_skaLock.gameObject.SetActive(true);
			m_skaLock.state.ClearTrack(0);
			m_skaLock.state.SetAnimation(0, "open", false);
			Spine.TrackEntry entry = m_skaLock.state.GetCurrent(0);
			yield return new WaitForSeconds(entry != null ? entry.EndTime : 0.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		Change_ButtonOpen(true);
		yield return 0;
	}
}
