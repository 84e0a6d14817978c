/*
 * Unity component holding a single integer wall type, defaulting to one.
 */
using UnityEngine;

public class CWall : MonoBehaviour
{
	public int m_ntype = 1;
}
