using UnityEngine;

//Boss Effect에서 NcUvAnimation  구동
public class CBossEffectOffsetManager : MonoBehaviour
{
	public NcUvAnimation mAni;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//Boss Effect에서 NcUvAnimation  구동
		if (mAni.m_fOffsetY < -100.0f)
			mAni.m_fOffsetY = -1.0f;
	}
}
