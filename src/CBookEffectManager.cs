/*
 * A repeating effect loop for a book block. Init, which must run before Start's coroutine reaches
 * the animator, creates an edge-effect object as a child of the book and caches the positions.
 * MakeBookffect then, in each cycle, triggers Show on the edge effect, spawns three pooled book
 * effects 0.3 s apart below the book, and triggers Hide. SetPos moves the anchor and the edge
 * effect when the book moves. HoldPosition puts this object back at the cached x with y -5.
 */
using UnityEngine;
using System.Collections;

public class CBookEffectManager : MonoBehaviour
{
	private Transform traParentBook;
	private CBlock parentBlockScript;
	private Vector3 vecStart;
	private GameObject objEffect;
	private int nEffectCnt;
	private Vector3 vecOriginalPos;
	private GameObject objBookEdgeEffect;
	private SpriteRenderer sprBookEdgeEffect;
	private Animator aniBookEdgeEffect;
	
	void Start()
	{
		nEffectCnt = 3;
		StartCoroutine(MakeBookffect());
	}
   
	public void Init(Transform _traParentBook)
	{
		traParentBook = _traParentBook;
		vecStart = traParentBook.transform.localPosition + new Vector3(0, -0.75f, 0);
		parentBlockScript = traParentBook.GetComponent<CBlock>();
		vecOriginalPos = new Vector3(transform.position.x, -5f, transform.position.z);
		
		objBookEdgeEffect = Instantiate( (GameObject)Resources.Load("Prefabs/GameScene/BookEdgeEffect") ) as GameObject;
		objBookEdgeEffect.transform.position = ((traParentBook.transform.position) + new Vector3(0.37f,-0.37f,0));
		objBookEdgeEffect.transform.parent = traParentBook;
		objBookEdgeEffect.gameObject.SetActive(true);
		sprBookEdgeEffect = objBookEdgeEffect.GetComponent<SpriteRenderer>();
		// The edge sprite starts with alpha 0 and keeps its RGB.
		sprBookEdgeEffect.color = new Color(sprBookEdgeEffect.color.r, sprBookEdgeEffect.color.g, sprBookEdgeEffect.color.b, 0);
		aniBookEdgeEffect = objBookEdgeEffect.GetComponent<Animator>();
	}
	public void SetPos(Transform _traParentBook)
	{
		traParentBook = _traParentBook;
		vecStart = traParentBook.transform.localPosition + new Vector3(0, -0.75f, 0);
		vecOriginalPos = new Vector3(transform.position.x, -5f, transform.position.z);
		objBookEdgeEffect.transform.position = ((traParentBook.transform.position) + new Vector3(0.37f,-0.37f,0));
	}
	private IEnumerator MakeBookffect()
	{
		while(true)
		{
			aniBookEdgeEffect.SetTrigger("Show");
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < nEffectCnt; ++i)
			{
				objEffect = null;
				// The spawn point is recomputed on each spawn from the book's current local
				// position, 0.36 right and 0.72 down, so the effects follow a moving book.
				vecStart = traParentBook.localPosition + new Vector3(0.36f, -0.72f, 0);
				objEffect = CPoolManager.Instance.Spawn(PoolType.BookEffect, vecStart);
				
				yield return new WaitForSeconds(0.3f);
			}
			// One full cycle lasts 0.5 + 3 × 0.3 + 1.5 + 3 = 5.9 s.
			yield return new WaitForSeconds(1.5f);
			aniBookEdgeEffect.SetTrigger("Hide");
		
			yield return new WaitForSeconds(3f);
		}
		
	}
	
	public void OnDestroy()
	{
		StopCoroutine(MakeBookffect());
	}
	
	public void HoldPosition()
	{
		transform.position = vecOriginalPos;
	}
	
}
