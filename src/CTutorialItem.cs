/*
 * Pairs an integer index with a scene object; the constructor sets both fields.
 */
using UnityEngine;

public class CTutorialItem
{
    [SerializeField]
    public int _index;
    [SerializeField]
    public GameObject _gameObject;

    public CTutorialItem(int index, GameObject go) {
        this._index = index;
        this._gameObject = go;
    }

}
