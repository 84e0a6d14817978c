/*
 * Destroys every object whose collider enters this object's trigger.
 */
using UnityEngine;

public class CDestoryWall : MonoBehaviour
{
   void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
