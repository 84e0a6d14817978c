/*
 * Looks up sprites for this object's Image in a packed atlas held by the uGUISpritePackerManager
 * singleton. Awake hands the atlas to the manager, ReSet_AtlasImagePacker can hand it over again,
 * and OnDestroy releases it with UnusedAtlas. Every lookup goes through the manager and yields
 * nothing when no atlas is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackerSpriteChanger : MonoBehaviour
{
	public bool						    m_bSprtieChanged;
	
	public int                          m_nAtlasSpriteNum;

	public SimpleSpritePacker.SPInstance m_AtlasImagePacker;	

	public Sprite						m_SourceSprite;

    public int m_SiblingIndex
    {
        get
        {
            return transform.GetSiblingIndex();
        }
        set
        {
            transform.SetSiblingIndex(value);
        }
    }

	public Image						m_SourceImage
	{
		// GetComponent runs on each access; the result is not cached.
		get { return gameObject.GetComponent<Image>(); }
	}

	public string			SpriteName
	{
		set {
			// Sets both the Image and m_SourceSprite, so with no atlas both become null.
			m_SourceImage.sprite = m_SourceSprite = SetSpriteName(value);
		}
	}

	private void Awake()
	{
		if( m_AtlasImagePacker )
			SingletonNotCreate< uGUISpritePackerManager >.Instance.SetSpriteAtlas( m_AtlasImagePacker );
	}

	
	public void ReSet_AtlasImagePacker()
	{
		if( m_AtlasImagePacker ) 
			SingletonNotCreate< uGUISpritePackerManager >.Instance.SetSpriteAtlas( m_AtlasImagePacker );
	}

	private void OnDestroy()
	{
		// The manager is tested as well, so UnusedAtlas is skipped when the manager instance tests
		// null or destroyed.
		if ( m_AtlasImagePacker && SingletonNotCreate< uGUISpritePackerManager >.Instance )
			SingletonNotCreate<uGUISpritePackerManager>.Instance.UnusedAtlas(m_AtlasImagePacker);
	}

	public Sprite				GetSprite( string spriteName)
	{
		if( m_AtlasImagePacker )
		{
			return SingletonNotCreate< uGUISpritePackerManager >.Instance.GetSprite( m_AtlasImagePacker, spriteName );
		}
		else
		{
			// Only this lookup logs on a missing atlas; SetSprite and SetSpriteName stay silent.
			Debug.LogError("m_AtlasImagePacker is null");
			return null;
		}
	}

    public void SetSprite(string spriteName)
    {
        // With no atlas, nothing is logged and the Image keeps its current sprite.
        if (m_AtlasImagePacker)
        {
            m_SourceImage.sprite = SingletonNotCreate<uGUISpritePackerManager>.Instance.GetSprite(m_AtlasImagePacker, spriteName);
        }
    }

	public Sprite						SetSpriteName(string spriteName)
	{			
		if(m_AtlasImagePacker)
		{
			return SingletonNotCreate< uGUISpritePackerManager >.Instance.GetSprite( m_AtlasImagePacker, spriteName );
		}

		return null;
	}
}
