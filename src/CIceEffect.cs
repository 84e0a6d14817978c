/*
 * Places an ice effect beside a parent cell with random jitter and size. On start it plays its
 * animation, rewinds and replays its scale tween, and shows one randomly chosen sprite.
 */
using UnityEngine;
using System;

public class CIceEffect : MonoBehaviour
{
	private		Transform									traMyTrans;
	private		Animator									aniMyAnimator;

	public void Init(Transform _traParent)
	{
		float fBlockHalfMoveSize= SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize;
		float fBlockMoveSize	= SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
		
		// These are the same offsets as the cell effect: half a block right with ±0.2 jitter, and
		// one block down plus 0.1 to 0.3.
		gameObject.transform.position = new Vector3( _traParent.transform.position.x + fBlockHalfMoveSize + UnityEngine.Random.Range(-0.2f,0.2f),
													 _traParent.transform.position.y - fBlockMoveSize + 0.1f + UnityEngine.Random.Range(0f,0.2f),
													 0f );
		
		gameObject.transform.parent = SingletonNotCreate<CGameManager>.Instance.lIceEffect;
		
		gameObject.transform.localScale = gameObject.transform.localScale * UnityEngine.Random.Range(1f,1.6f);
	}
	
	void Start()
	{
		traMyTrans	= transform.FindChild("offSet");
		aniMyAnimator= traMyTrans.GetComponent<Animator>();

		aniMyAnimator.Play("IceEffectAnimation");
		
		TweenScale tween = gameObject.GetComponent<TweenScale>();
		// Rewinding first makes the tween start from its initial scale even if it already ran.
		tween.ResetToBeginning();
		tween.PlayForward();
		
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length − 1.
		transform.FindChild("offSet").FindChild("effect").GetComponent<SpriteRenderer>().sprite = SingletonNotCreate<CImgManager>.Instance.sprIceEffect[UnityEngine.Random.Range(0, SingletonNotCreate<CImgManager>.Instance.sprIceEffect.Length)];
	}
	
	public void DoTheDestroy()
	{
	}
}
