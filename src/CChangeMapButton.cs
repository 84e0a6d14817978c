/*
 * Holds a button sprite reference and, on enable, branches on whether the main scene manager
 * reports asset-bundle use.
 */
using UnityEngine;

public class CChangeMapButton : MonoBehaviour {

    public UISprite m_SpriteButton = null;

    void Start() {
	
	}

    void Update() {

    }

    void OnEnable() {
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle == true)
        {

        }
        else
        {

        }
    }
}
