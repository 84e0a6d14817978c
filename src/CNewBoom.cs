using UnityEngine;
using System.Collections;

/// <summary>
/// 폭탄 블럭에 붙는 폭탄 그림과 폭발. 마지막 폭탄(isLastBoom)은 3x3, 콤보 폭탄은 모서리를 뺀 5x5 를 터트린다.
/// 빨간 폭탄(bRedBoom)은 크게 그려질 뿐 범위는 같다.
/// </summary>
public class CNewBoom : MonoBehaviour
{
	public bool				isLastBoom;
	public bool				bRedBoom = false;
	public Transform		m_traOffset;				// 폭탄 그림의 크기를 바꾸는 자리
	public SpriteRenderer	m_srBoom;
	public GameObject		m_objBoomPang;				// 터질 때 켜지는 연출
	public int				m_nIndex = 0;				// 마지막 폭탄 연쇄에서 몇 번째인지

	public Vector3			centerPos = Vector3.zero;

	private float			timeStartBoom = 0.5f;
	private float			delayTimeComboBoom = 0f;

	void Awake()
	{
		if (m_traOffset == null)
			m_traOffset = transform;
		if (m_srBoom == null)
			m_srBoom = GetComponentInChildren<SpriteRenderer>();
	}

	public IEnumerator ActionBoom(bool isMathed)
	{
		if (isLastBoom)
		{
			yield return new WaitForSeconds(timeStartBoom);
		}
		else
		{
			// 매치로 터지면 바로, 연쇄로 터지면 조금씩 늦게 터진다.
			if (isMathed)
				delayTimeComboBoom = 0f;
			else
				delayTimeComboBoom += Singleton<MyGameInfo>.Instance.fTimeComboBoomDelay;
			yield return new WaitForSeconds(delayTimeComboBoom);
		}

		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomDestroy);
		if (m_objBoomPang != null)
			m_objBoomPang.SetActive(true);
		if (m_srBoom != null)
			m_srBoom.enabled = false;

		float moveSize = Singleton<MyGameInfo>.Instance.moveSize;
		int nArea = isLastBoom ? 1 : 2;
		int nSide = nArea * 2 + 1;
		Transform myParent = transform.parent;

		for (int y = 0; y < nSide; y++)
		{
			for (int x = 0; x < nSide; x++)
			{
				// 5x5 의 네 모서리는 뺀다.
				if (!isLastBoom && (x == 0 || x == nSide - 1) && (y == 0 || y == nSide - 1))
					continue;

				Vector2 pos = new Vector2(centerPos.x + moveSize * (x - nArea), centerPos.y - moveSize * (y - nArea));
				RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
				if (!hit)
					continue;

				Transform tmpTrans = hit.transform;
				if (tmpTrans == myParent)
					continue;
				if (!tmpTrans.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) && !tmpTrans.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock))
					continue;

				CBlock scriptBlock = tmpTrans.GetComponent<CBlock>();
				// 공 블럭과 다른 마지막 폭탄은 터트리지 않는다.
				if (scriptBlock == null || scriptBlock.isLastBoom || scriptBlock.IsBall)
					continue;

				scriptBlock.StartDestory(isLastBoom ? emBlockDestoryType.emBlockDestoryType_toLastBoom : emBlockDestoryType.emBlockDestoryType_ComboBoom, false);
			}
		}

		// 마지막 폭탄 연쇄에서는 첫 폭탄만 화면을 흔든다.
		if (!isLastBoom || m_nIndex == 0)
		{
			SingletonNotCreate<CCamEffect>.Instance.ShakeCam(0.25f, 0.1f);
		}
		yield return 0;
	}
}
