/*
 * Flings a pooled gold coin upward with a random sideways push, plays the coin sound only while
 * the last effect sequence runs, and returns the coin to the Gold pool after 1.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CCoin : MonoBehaviour {


	// Use this for initialization
	void Start () {
        if(SingletonNotCreate<CStageManger>.Instance.isLastFXStart == true)   CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_Block_coin);


        StartCoroutine(CorDestoryCoin());
	}

    public void DestoryCoin()
    {
        StartCoroutine(CorDestoryCoin());
    }

    public IEnumerator CorDestoryCoin()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        float num = Random.Range(-1.8f, 1.8f);
        // The integer Random.Range(-1, 1) yields -1 or 0, so the vertical speed is 8 or 9.
        GetComponent<Rigidbody2D>().velocity = new Vector2(num, 9 + Random.Range(-1, 1));
        yield return new WaitForSeconds(1.2f); 

        CPoolManager.Instance.Destroy(PoolType.Gold, gameObject);
    }
}
