/*
 * Bursts a destroyed block into physics pieces and returns itself to the CFragment pool after
 * timeDestoryTime. Initialization fills four piece sprites chosen at random for emType, then
 * starts Action. For most types, Action launches m_nFragmentChildCount pooled FragmentChild
 * objects with random velocity, torque and tilt. The ball type keeps emitting coloured ball pieces
 * every 0.05 s until CorDestroy clears isCreatingFragment. The star type spawns nothing here.
 * Pieces return themselves to the pool through CFragmentChild.
 */
using UnityEngine;
using System.Collections;

public class CFragment : MonoBehaviour {
	public Material m_matMask;
	public Material m_matDefault;
	public emFragmentType emType;
	public emBlockColors emColor;
	
	private SpriteRenderer[] mySRs;
	
	/// <summary>
	/// Keeps the ball emission loop in Action running; CorDestroy sets it false.
	/// </summary>
	private bool isCreatingFragment;
	
	public int m_nFragmentChildCount = 4;
	/// <summary>
	/// Children take these sprites in order through count, one slot per spawned piece.
	/// </summary>
	private Sprite[] sprAction = new Sprite[4];
	
	public GameObject preFragment;
	float ballScale = 0.75f;
	float timeDestoryTime = 0.5f;

	void Start () {
	}
	
	public void Initialization ()
	{
		// Integer Random.Range excludes its maximum, so Range(0, 3) picks variants 0 to 2. The
		// ball type only changes the timer and leaves the sprites unset.
		for(int i=0; i<sprAction.Length;i++)
		{
			if(emType == emFragmentType.emFragmentType_choco)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprChoco_p[UnityEngine.Random.Range(0, 3)];
			}
			else if(emType == emFragmentType.emFragmentType_lock)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprLock_p[UnityEngine.Random.Range(0, 3)];
			}
			else if(emType == emFragmentType.emFragmentType_ball)
			{
				timeDestoryTime = 1.5f;
			}
			else if(emType == emFragmentType.emFragmentType_ice)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprIce_p[UnityEngine.Random.Range(0, 3)];
			}
			else if(emType == emFragmentType.emFragmentType_brick)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprBrick_p[UnityEngine.Random.Range(0, 3)];
			}
			else if(emType == emFragmentType.emFragmentType_Star)
			{
				timeDestoryTime = 1.5f;
				
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprStar;
			}
			else if(emType == emFragmentType.emFragmentType_Secret)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprBox_p[UnityEngine.Random.Range(0, 3)];
			}
			else if(emType == emFragmentType.emFragmentType_Oil)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprOil_p[UnityEngine.Random.Range(0, 2)];
			}
			else if(emType == emFragmentType.emFragmentType_BrickFactoryBlock)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprBrickFactoryBlock_p[UnityEngine.Random.Range(0, 2)];
			}
			else if(emType == emFragmentType.emFragmentType_Oil2)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprOil_p2[UnityEngine.Random.Range(0, 2)];
			}
			else if(emType == emFragmentType.emFragmentType_SpideWeb)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.m_sprSpideWeb_p[UnityEngine.Random.Range(0, 2)];
			}
			else if(emType == emFragmentType.emFragmentType_Honey)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.sprHoney_p[UnityEngine.Random.Range(0, 2)];
			}
			else if(emType == emFragmentType.emFragmentType_Statue)
			{
				sprAction[i] = SingletonNotCreate<CImgManager>.Instance.m_sprStatue_P[UnityEngine.Random.Range(0, 4)];
			}
		}
		
		StartCoroutine(Action());
	}

	IEnumerator Action () {
		
		// Short 0.1 s delay before any pieces appear.
		yield return new WaitForSeconds(0.1f);
	
		mySRs = GetComponentsInChildren<SpriteRenderer>();

		
		int count = 0;
		float x = 0;
		int nRandom = 0;
		Material tmpMaterial = null;
		if(emType != emFragmentType.emFragmentType_ball && emType != emFragmentType.emFragmentType_Star)
		{
			tmpMaterial = m_matDefault;
			for(int i=0; i<m_nFragmentChildCount; i++)
			{
				GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.FragmentChild, Vector3.zero);
				
				objFragment.transform.position = transform.position;
				
				var srTmp = objFragment.GetComponent<SpriteRenderer>();
				
				srTmp.sprite = sprAction[count];
				
				srTmp.material = tmpMaterial;
				x = UnityEngine.Random.Range(-2f, 2f);
				
				var rb2 = srTmp.GetComponent<Rigidbody2D>();
				// Types ordered at or after Star in the enum launch slower: Range(-1, 1) yields -1
				// or 0, giving a vertical speed of 2 or 3 with torque 5. Other types get 4 or 5
				// with torque 20 to 39.
				if((int)emType >= (int)emFragmentType.emFragmentType_Star)
				{
					rb2.velocity = new Vector2(x, 3 + UnityEngine.Random.Range(-1, 1));
					
					rb2.AddTorque(5);
					
					nRandom = UnityEngine.Random.Range(-75, 75);
					srTmp.transform.Rotate(new Vector3(0, 0, nRandom));
				}
				else
				{
					rb2.velocity = new Vector2(x, 5 + UnityEngine.Random.Range(-1, 1));
					
					nRandom = UnityEngine.Random.Range(20, 40);
					rb2.AddTorque(nRandom);
					
					nRandom = UnityEngine.Random.Range(-75, 75);
					srTmp.transform.Rotate(new Vector3(0, 0, nRandom));
				}
				
				count ++;
			}
			
			// Schedules the pool return and ends the coroutine; normal pieces need no further work
			// here.
			DestroyStart();
			
			yield break;
		}
		
		tmpMaterial = m_matMask;
		
		SpriteRenderer sr = null;
		
		
		// Star reaches here and simply waits for its 1.5 s timer.
		DestroyStart();
		
		if(emType != emFragmentType.emFragmentType_ball)
			yield break;
		
		isCreatingFragment = true;
		
		int nCount = 0;
		// With a 1.5 s timer and a 0.05 s interval, about 30 ball pieces are emitted before the
		// flag drops.
		while(isCreatingFragment)
		{
			nCount ++;
			yield return new WaitForSeconds(0.05f);
			
			GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.FragmentChild, Vector3.zero);
			
			objFragment.transform.position = transform.position;
			
			sr = objFragment.GetComponent<SpriteRenderer>();
			sr.material = tmpMaterial;
			// emColor - 1 indexes SprBall, so ball colours count from 1.
			sr.sprite = SingletonNotCreate<CImgManager>.Instance.SprBall[(int)emColor - 1];
			sr.transform.localScale = new Vector3(ballScale, ballScale, ballScale);
			// Integer ranges give x from -3 to 2 and an upward speed of 8 or 9.
			x = UnityEngine.Random.Range(-3, 3);
			var rb2 = sr.GetComponent<Rigidbody2D>();
			rb2.velocity = new Vector2(x, UnityEngine.Random.Range(8, 10));
			
			nRandom = UnityEngine.Random.Range(120, 300);
			rb2.AddTorque(nRandom);
		}

	}
		
	
	void DestroyStart()
	{
		StartCoroutine(CorDestroy());
	}

	/// <summary>
	/// Clears the flag to stop ball emission, then returns this object to the pool and reparents it
	/// to the pool layer.
	/// </summary>
	IEnumerator CorDestroy()
	{
		yield return new WaitForSeconds(timeDestoryTime);
		isCreatingFragment = false;
		
		CPoolManager.Instance.Destroy(PoolType.CFragment, gameObject);
		transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
	}
	
}
