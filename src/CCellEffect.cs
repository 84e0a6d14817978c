/*
 * Places a pooled effect beside a parent cell with random jitter and size, randomizes its
 * animation speed once it starts, and hands itself to the CellEffect pool when done.
 */
using UnityEngine;
using System;

public class CCellEffect : MonoBehaviour
{
	private		Transform									traMyTrans;
	private		Animator									aniMyAnimator;

	public void Init(Transform _traParent)
	{
		float fBlockHalfMoveSize= SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize;
		float fBlockMoveSize	= SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
		
		// X is the parent's x plus half a block step, ±0.2. Y is one block step lower, plus 0.1 to
		// 0.3. With a block step of 1, a parent at (2, 5) lands between x 2.3–2.7 and y 4.1–4.3.
		gameObject.transform.position = new Vector3( _traParent.transform.position.x + fBlockHalfMoveSize + UnityEngine.Random.Range(-0.2f,0.2f),
													 _traParent.transform.position.y - fBlockMoveSize + 0.1f + UnityEngine.Random.Range(0f,0.2f),
													 0f );
		
		gameObject.transform.parent = SingletonNotCreate<CGameManager>.Instance.lCellEffect;
		
		gameObject.transform.localScale = gameObject.transform.localScale * UnityEngine.Random.Range(1f,2f);
	}
	
	void Start()
	{
		traMyTrans	= transform.FindChild("effect");
		aniMyAnimator= traMyTrans.GetComponent<Animator>();

		aniMyAnimator.speed = UnityEngine.Random.Range(0.8f,1.2f);
	}
	
	public void DoTheDestroy()
	{
		CPoolManager.Instance.Destroy(PoolType.CellEffect, gameObject);
	}
}
