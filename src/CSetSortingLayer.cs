using UnityEngine;

/// <summary>
/// Only carries a sorting layer name, which is set in the inspector. Nothing in this class reads
/// it.
/// </summary>
public class CSetSortingLayer : MonoBehaviour
{
	public string m_slayerName = string.Empty;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
