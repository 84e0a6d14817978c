/*
 * Spins this object around the Z axis at 100 degrees per second, resetting the angle to 0 once it
 * reaches 360.
 */
using UnityEngine;

public class CBackEffectManager : MonoBehaviour {

    float m_Spin = 0f;

    void Start() {
	
	}
	
	void Update() {
        m_Spin += Time.deltaTime * 100.0f;
        this.transform.rotation = Quaternion.Euler(0f, 0f, m_Spin);
        if (m_Spin >= 360f) m_Spin = 0f;         
	}
}
