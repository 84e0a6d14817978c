/*
 * Exposes the transform's position among its siblings as a property that reads it and moves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SiblingIndexChanger : MonoBehaviour
{

    public int m_SiblingIndex
    {
        get
        {
            return transform.GetSiblingIndex();
        }
        set
        {
            transform.SetSiblingIndex(value);
        }
    }
}
