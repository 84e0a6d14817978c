using UnityEngine;
using System.Collections.Generic;
using SimpleSpritePacker;

/// <summary>
/// uGUI 이미지가 쓰는 SimpleSpritePacker 아틀라스 관리자.
/// PackerSpriteChanger가 Awake에서 SetSpriteAtlas로 등록하고 OnDestroy에서 UnusedAtlas로 해제한다.
/// 아틀라스마다 쓰는 곳의 수를 세고, 이름으로 스프라이트를 찾을 수 있게 표를 만들어 둔다.
/// 마지막 사용처가 해제되면 그 표를 버린다.
/// </summary>
public class uGUISpritePackerManager : SingletonNotCreate<uGUISpritePackerManager>
{
	// 아틀라스별 사용 수
	private Dictionary<SPInstance, int> m_dicAtlasUseCount = new Dictionary<SPInstance, int>();
	// 아틀라스별 이름 -> 스프라이트 표
	private Dictionary<SPInstance, Dictionary<string, Sprite>> m_dicAtlasSprites = new Dictionary<SPInstance, Dictionary<string, Sprite>>();

	// CLocalizeManager가 읽어 온 TextMeshPro 폰트
	private TMPro.TextMeshProFont m_TextMeshFont = null;
	private TMPro.TextMeshProFont m_TextMeshFontB = null;

	/// <summary>
	/// 아틀라스 사용 등록. 처음 등록될 때 스프라이트 표를 만든다.
	/// </summary>
	public void SetSpriteAtlas(SPInstance atlas)
	{
		if (atlas == null)
			return;

		int nCount = 0;
		m_dicAtlasUseCount.TryGetValue(atlas, out nCount);
		m_dicAtlasUseCount[atlas] = nCount + 1;

		MakeSpriteTable(atlas);
	}

	/// <summary>
	/// 아틀라스 사용 해제. 쓰는 곳이 없어지면 표를 버린다.
	/// </summary>
	public void UnusedAtlas(SPInstance atlas)
	{
		if (atlas == null)
			return;

		int nCount = 0;
		if (!m_dicAtlasUseCount.TryGetValue(atlas, out nCount))
			return;

		if (nCount > 1)
		{
			m_dicAtlasUseCount[atlas] = nCount - 1;
			return;
		}

		m_dicAtlasUseCount.Remove(atlas);
		m_dicAtlasSprites.Remove(atlas);
	}

	/// <summary>
	/// 아틀라스에서 이름으로 스프라이트를 찾는다. 없으면 null.
	/// 등록되지 않은 아틀라스는 표만 만들고(사용 수는 세지 않는다) 찾는다.
	/// </summary>
	public Sprite GetSprite(SPInstance atlas, string strSpriteName)
	{
		if (atlas == null || string.IsNullOrEmpty(strSpriteName))
			return null;

		Dictionary<string, Sprite> dicSprites = MakeSpriteTable(atlas);

		Sprite sprite = null;
		if (!dicSprites.TryGetValue(strSpriteName, out sprite))
		{
			Debug.LogWarning("uGUISpritePackerManager : " + atlas.name + " has no sprite " + strSpriteName);
			return null;
		}
		return sprite;
	}

	/// <summary>
	/// CLocalizeManager가 언어별 TextMeshPro 폰트를 읽은 뒤 부른다. 새 폰트를 받아 둔다.
	/// </summary>
	public void SetFontAsset()
	{
		m_TextMeshFont = Singleton<CLocalizeManager>.Instance.TextMeshFont;
		m_TextMeshFontB = Singleton<CLocalizeManager>.Instance.TextMeshFontB;
	}

	private Dictionary<string, Sprite> MakeSpriteTable(SPInstance atlas)
	{
		Dictionary<string, Sprite> dicSprites = null;
		if (m_dicAtlasSprites.TryGetValue(atlas, out dicSprites))
			return dicSprites;

		dicSprites = new Dictionary<string, Sprite>();
		if (atlas.sprites != null)
		{
			for (int i = 0; i < atlas.sprites.Count; i++)
			{
				Sprite sprite = atlas.sprites[i];
				// 같은 이름이 두 번 있으면 앞의 것을 쓴다.
				if (sprite != null && !dicSprites.ContainsKey(sprite.name))
					dicSprites.Add(sprite.name, sprite);
			}
		}
		m_dicAtlasSprites[atlas] = dicSprites;
		return dicSprites;
	}
}
