using UnityEngine;

/// <summary>
/// Holds inspector settings only; it has no behaviour of its own.
/// </summary>
public class uUIToggle : MonoBehaviour 
{
	public int Group;
	public bool StateOfNone = false;
	public bool startingState;
	public Sprite m_Sprite;
    public Animation m_Animation;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
