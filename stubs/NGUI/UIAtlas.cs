// Stand-in for NGUI (asset-store plug-in): UIAtlas, called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite atlas (a prefab in NGUI): the list of sprites it holds, looked up by name.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	/// <summary>The sprite with this name, or null when the atlas has none (a blank atlas: a blank sprite).</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || mSprites == null) return null;
		// A blank atlas (its art is not here, no sprites listed) holds every name as a blank sprite.
		if (mSprites.Count == 0) return new UISpriteData { name = name };
		for (int i = 0; i < mSprites.Count; ++i)
		{
			UISpriteData sp = mSprites[i];
			if (sp != null && sp.name == name) return sp;
		}
		return null;
	}
}
