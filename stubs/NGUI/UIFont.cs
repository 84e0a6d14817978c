// Stand-in for NGUI (asset-store plug-in): UIFont, called members only.
using UnityEngine;

/// <summary>
/// A bitmap font asset (a prefab in NGUI). The game only loads it and hands it to labels.
/// </summary>
public class UIFont : MonoBehaviour
{
}
