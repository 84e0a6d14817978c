/*
 * Animates a pooled mini block of a given color from fromVec to toVec after an optional delay. Fly
 * sets the sprite and duration and starts CorFly. At the end, a non-fx block spawns a burst effect
 * and a combo-boom target reports its color to ComboBomManager. DestroyMiniBlock then restores the
 * defaults for the next use.
 */
using UnityEngine;
using System.Collections;

public class CFlyMiniBlock : MonoBehaviour {
	
	public SpriteRenderer 	m_sprBlock;
	public GameObject 		m_objEffect;
	
	private bool  isCreated;
	[HideInInspector] public bool isFx = false;		
    [HideInInspector] public bool isComboBoomTaget = false;
	[HideInInspector] public float delayTime = 0.0f;
	[HideInInspector] public Vector3 toVec = Vector3.zero;
	[HideInInspector] public Vector3 fromVec = Vector3.zero;
	[HideInInspector] public emBlockColors color = emBlockColors.emBlockColors_BLUE;
	
	private float flyTime = 1.0f;
	
	void Start() 
	{
		
	}
	
	public void Fly() 
	{
		m_sprBlock.enabled = true;
		// Sprites are read at the index one below the color's enum value.
		m_sprBlock.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)color - 1];
		
		transform.position = fromVec;
		isCreated = true;
		
		if (isFx) 
		{
			flyTime = 0.3f;
		} 
		else 
		{
			flyTime = 0.15f;
			float distance= (toVec - fromVec).magnitude;
			
			// Non-fx flights last 0.15 s plus 0.07 s for each of the first 12 multiples of
			// moveSize the distance exceeds; a distance of 2.5 moveSize gives 0.15 + 0.14 = 0.29
			// s, and the most is 0.99 s.
			for (int index=1; index<=12; index++) 
			{
				if (distance > Singleton<MyGameInfo>.Instance.moveSize * index) 
				{
					flyTime += 0.07f;
				}
			}
		}
		
		StartCoroutine (CorFly ());
	}
	
	private IEnumerator CorFly ()
	{
		while (!isCreated) 
		{
			yield return 0;
		}
		
		yield return new WaitForSeconds (delayTime);
		
		TweenPosition tweenMove = gameObject.GetComponent<TweenPosition>();
		if (tweenMove == null)
        {
            tweenMove = gameObject.AddComponent<TweenPosition>();
        }
		
		tweenMove.ResetToBeginning ();
		tweenMove.from = fromVec;
		tweenMove.to = toVec;
		tweenMove.duration = flyTime;
		tweenMove.ignoreTimeScale = false;
		tweenMove.method = UITweener.Method.EaseIn;
		tweenMove.Play ();
		
		yield return new WaitForSeconds (flyTime);

		
		m_sprBlock.enabled = false;
		
        // 플레이어가 이동시 불꽃(mimi block)이 터지는 연출
        if (!isFx)  
		{
            // The effect is placed at a random offset of up to 0.3 units in x and y from the
            // block.
            Vector3 vAddPos = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0.0f);
            GameObject objEffect = CPoolManager.Instance.Spawn(PoolType.MiniBlockEffect, transform.position + vAddPos);
			objEffect.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;  
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockMana);
			yield return new WaitForSeconds (0.75f);
		}
        
        if (isComboBoomTaget)
        {
            Singleton<ComboBomManager>.Instance.setComboBomCount(color);
        }
        
        DestroyMiniBlock();
	}
	
	private void DestroyMiniBlock ()
	{
        m_sprBlock.enabled = true;
        color = emBlockColors.emBlockColors_BLUE;
        m_sprBlock.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)color - 1];
        // Position goes back to fromVec before fromVec itself is cleared, returning the block to
        // where this flight began.
        transform.position = fromVec;
        isCreated = false;
        isComboBoomTaget = false;
        flyTime = 1.0f;
        isFx = false;
        toVec = Vector3.zero;
        fromVec = Vector3.zero;
        transform.parent = ObjectPoolsInitializers.Instance.traLayerPool; 
    }
}
