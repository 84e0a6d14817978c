/*
 * A Singleton component whose Start method does nothing.
 */
using UnityEngine;

public class CScreenShotManager : Singleton<CScreenShotManager>
{
	void Start ()
	{

	}
}
