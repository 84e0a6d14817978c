/*
 * Empty MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;




public class CPopupEventItem : MonoBehaviour 
{

	void Start ()
	{

	}



	void Update ()
	{

	}

}
