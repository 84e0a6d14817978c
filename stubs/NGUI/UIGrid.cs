// Stand-in for NGUI (asset-store plug-in): UIGrid, called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out its active children in rows or columns of cellWidth x cellHeight, starting at its own
/// origin and going right and down. It arranges them when it starts and whenever repositionNow is
/// set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;

	/// <summary>Children per row (Horizontal) or per column (Vertical); 0 means one line.</summary>
	public int maxPerLine = 0;

	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;

	/// <summary>Set to arrange the children on the next Update.</summary>
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Places the children, in their sibling order, into consecutive cells.</summary>
	public void Reposition()
	{
		Transform t = transform;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || (child != null && child.gameObject.activeSelf)) children.Add(child);
		}

		int x = 0;
		int y = 0;
		for (int i = 0; i < children.Count; ++i)
		{
			Transform child = children[i];
			float depth = child.localPosition.z;
			child.localPosition = (arrangement == Arrangement.Horizontal)
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
