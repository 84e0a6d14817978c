/*
 * Singleton component whose only member is an empty Start method.
 */
using UnityEngine;

public class CFlySortManager: Singleton<CFlySortManager> 
{
    void Start() 
    {
	}
}
