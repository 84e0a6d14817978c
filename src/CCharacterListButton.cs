using UnityEngine;

public class CCharacterListButton : MonoBehaviour {
    [SerializeField]
    UIButton _buttonCharacter = null;
    [SerializeField]
    UITexture _textureCharacter = null;
    [SerializeField]
    GameObject _objLoading = null;

    /// <summary>
    /// Only the serialized references are cleared; _objLoading is left as is.
    /// </summary>
    public void OnDestroy() {
        _buttonCharacter = null;
        _textureCharacter = null;

    }
	// Use this for initialization
	void Start () {
	
	    
	}
	
	// Update is called once per frame
	void Update () {
	}
}
