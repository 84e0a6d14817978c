/*
 * Holds an inspector-assigned array of audio clips for other code.
 */
using UnityEngine;

public class CTmpSoundPrefab : MonoBehaviour
{
	public AudioClip[] SE_ThemSound;
}
