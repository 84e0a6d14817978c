using UnityEngine;


public class CAutoDestroy : MonoBehaviour {

    /// <summary>
    /// Lifetime in seconds, counted from Start.
    /// </summary>
    public float m_fDestroyTime;
    private float _fDestroyTime;


    // Use this for initialization
    void Start()
    {
        // Time.time follows Time.timeScale, so a paused game also pauses this countdown.
        _fDestroyTime = Time.time + m_fDestroyTime;
    }
	
	// Update is called once per frame
	void Update () {

        // Strictly greater: the object goes on the first frame after the deadline, never on the
        // exact one.
        if (Time.time > _fDestroyTime)
            Destroy(this.gameObject);

	}
}
