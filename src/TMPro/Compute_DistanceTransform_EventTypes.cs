/*
 * Two-state enum in which Processing is 0 and Completed is 1.
 */
using UnityEngine;
using TMPro;


namespace TMPro
{
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }
}
