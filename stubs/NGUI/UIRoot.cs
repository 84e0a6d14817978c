// Stand-in for NGUI (asset-store plug-in): UIRoot, called members only.
using UnityEngine;

/// <summary>
/// Top of an NGUI hierarchy: scales itself so that manualHeight UI pixels fill the screen height
/// (2 world units, the height of the orthographic UI camera's view).
/// </summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the screen in UI pixels.</summary>
	public int manualHeight = 720;

	void Start()
	{
		UpdateScale();
	}

	void Update()
	{
		UpdateScale();
	}

	void UpdateScale()
	{
		if (manualHeight <= 0) return;
		float size = 2f / manualHeight;
		Vector3 ls = transform.localScale;
		if (ls.x != size || ls.y != size || ls.z != size)
		{
			transform.localScale = new Vector3(size, size, size);
		}
	}
}
