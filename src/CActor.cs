using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class CActor : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
