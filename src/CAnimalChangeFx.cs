/*
 * Moves the effect object to local position (0, 100, 0) when it starts.
 */
using UnityEngine;

public class CAnimalChangeFx : MonoBehaviour
{
    private void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        this.transform.localPosition = new Vector3(0,100,0);
    }
}
