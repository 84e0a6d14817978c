/*
 * Moves an object diagonally left and down, then wraps it back to x 640 at its starting height.
 */
using UnityEngine;

public class CMapEffectFishManager : MonoBehaviour {

	private Vector3 fish_Start_Pos;
	// Use this for initialization
	void Start () {
		this.fish_Start_Pos = this.transform.localPosition;	
	}
	
	// Update is called once per frame
	void Update () {
		// Starting at (640, 0), the target is (-650, -600), about 1423 units away, so x reaches
		// -640 after about 23.5 seconds at 60 units per second. An object starting at or left of
		// -640 never moves.
		if(this.transform.localPosition.x > -640.0f)
		{
			this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, new Vector3( -650.0f, this.fish_Start_Pos.y - 600.0f, 0.0f ), 60.0f * Time.deltaTime);
			if(this.transform.localPosition.x <= -640.0f)
			{
				this.transform.localPosition = new Vector3(640.0f, this.fish_Start_Pos.y, this.fish_Start_Pos.z);
			}
		}
	}
}
