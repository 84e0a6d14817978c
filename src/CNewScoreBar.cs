using UnityEngine;
using System.Collections;

/// <summary>
/// 점수 별 게이지. 게이지는 z 회전으로 차오른다: StartZ 에서 시작해 Star1Z, Star2Z 를 지나 360(=0)도에서 별 셋이 된다.
/// 점수가 생기면 별이 그 자리에서 게이지로 날아가고 (CFlyStar), 도착하면 게이지를 돌리고 SetStar 를 부른다.
/// </summary>
public class CNewScoreBar : MonoBehaviour
{
	public static float StartZ = 180f;
	public static float Star1Z = 240f;
	public static float Star2Z = 300f;

	public GameObject[]	m_objStarOn;					// 별 1, 2, 3 켜짐 그림
	public GameObject	m_preLabelPoint;				// "+점수" 라벨 프리팹
	public Transform	m_traPointParent;				// "+점수" 라벨이 붙을 자리

	/// <summary>
	/// 게이지 전체 각도 (StartZ 에서 360 까지).
	/// </summary>
	public float MaxLength
	{
		get { return 360f - StartZ; }
	}

	/// <summary>
	/// 게이지를 비우고 별을 모두 끈다.
	/// </summary>
	public void InitVar()
	{
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, StartZ));
		Singleton<MyGameInfo>.Instance.flyStartCount = 0;
		if (m_objStarOn == null)
			return;
		for (int i = 0; i < m_objStarOn.Length; i++)
		{
			if (m_objStarOn[i] != null)
				m_objStarOn[i].SetActive(false);
		}
	}

	/// <summary>
	/// 지금 얻은 별 개수만큼 별을 켠다.
	/// </summary>
	public void SetStar()
	{
		if (m_objStarOn == null)
			return;
		int nStar = SingletonNotCreate<CGameManager>.Instance.S_numStar;
		for (int i = 0; i < m_objStarOn.Length; i++)
		{
			if (m_objStarOn[i] != null)
				m_objStarOn[i].SetActive(i < nStar);
		}
	}

	/// <summary>
	/// fromVec(메인 카메라 좌표)에서 점수 별을 날린다. 점수는 별이 도착할 때 더해진다.
	/// </summary>
	public IEnumerator CorMyUpdateScoreBar(Vector3 fromVec, int nPoint)
	{
		if (nPoint <= 0)
			yield break;

		GameObject objStar = CPoolManager.Instance.Spawn(PoolType.Star, fromVec);
		if (objStar == null)
			yield break;
		CFlyStar scrFlyStar = objStar.GetComponent<CFlyStar>();
		if (scrFlyStar == null)
			yield break;

		scrFlyStar.fromVec = fromVec;
		objStar.transform.position = fromVec;

		Transform traLabel = null;
		if (m_preLabelPoint != null)
		{
			traLabel = ((GameObject)Instantiate(m_preLabelPoint)).transform;
		}
		else
		{
			GameObject objLabel = new GameObject("LabelPoint");
			objLabel.AddComponent<UILabel>();
			traLabel = objLabel.transform;
		}
		traLabel.gameObject.SetActive(false);

		Transform traParent = m_traPointParent != null ? m_traPointParent : transform.parent;

		// 같은 때에 날아가는 별은 하나씩 느려져 잔상처럼 보인다.
		int nFlyCount = Singleton<MyGameInfo>.Instance.flyStartCount++;
		scrFlyStar.MoveFlyStar(nPoint, nFlyCount, MaxLength, traLabel, traParent);
		yield return 0;
	}
}
