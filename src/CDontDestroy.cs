using UnityEngine;

/// <summary>
/// Keeps its GameObject alive across scene loads, from Start on.
/// </summary>
public class CDontDestroy : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        DontDestroyOnLoad(this.gameObject);
	}
}
