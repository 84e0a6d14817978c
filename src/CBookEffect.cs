/*
 * Places a spine animation half a cell right and half a cell down from its parent, moves the book
 * effect child to the play layer, and destroys itself after the end time of track 0's current
 * animation.
 */
using UnityEngine;
using System.Collections;

public class CBookEffect : MonoBehaviour
{
    public SkeletonAnimation m_sAni;
	public Transform traBookFx;
	private Transform _traThis;
    
    private IEnumerator Start()
    {
		_traThis = transform;
		_traThis.localPosition = new Vector3(Singleton<MyGameInfo>.Instance.moveHalfSize, -1*Singleton<MyGameInfo>.Instance.moveHalfSize, 0);
		traBookFx.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		yield return new WaitForSeconds(m_sAni.state.GetCurrent(0).EndTime);
		Destroy(gameObject);
    }
}
