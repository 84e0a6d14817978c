/*
 * At Start, indexes the inspector-assigned sprites by name in _dicTextureInfo for lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTextureInfoManager : MonoBehaviour
{
    public Dictionary<string, Sprite> _dicTextureInfo = new Dictionary<string, Sprite>();

    public Sprite[] m_sprMutil;


    // Use this for initialization
    void Start()
    {
	    // Add throws if two sprites share a name, so names in m_sprMutil must be unique.
	    for(int i=0 ; i<m_sprMutil.Length ; i++)
	       _dicTextureInfo.Add(m_sprMutil[i].name, m_sprMutil[i]); 
    }
    void OnDestroy()
    {
        _dicTextureInfo.Clear();
        _dicTextureInfo = null;
    }

}
