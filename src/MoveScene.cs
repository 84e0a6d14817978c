using UnityEngine;

public class MoveScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads MapScene as soon as this object starts, so the scene holding it only passes
		// through.
		Application.LoadLevel("MapScene");
	}
}
