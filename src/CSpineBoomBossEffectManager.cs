using UnityEngine;

/// <summary>
/// Puts the renderer on this object into the "Loading" layer at order 0. It needs a
/// SkeletonRenderer and a Renderer on the same object.
/// </summary>
public class CSpineBoomBossEffectManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
		transform.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingLayerName = "Loading";
		transform.GetComponent<SkeletonRenderer>().GetComponent<Renderer>().sortingOrder = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
