/*
 * Keeps a UITexture showing water whose UV rectangle is copied every frame from the shared
 * CMapWaterEffectManager, so all water textures that read it scroll in step.
 */
using UnityEngine;


//----------------------------------------------------------------------------------
public class CMapWaterEffect : MonoBehaviour 
{
	private UITexture	_texNWater	= null;
	private Rect  		_recUV      = new Rect();

	public float        m_fMoveSpeed = 0.04f;

    //----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------

	// Use this for initialization
	void Awake() 
	{
		_texNWater = this.GetComponent<UITexture>();
	}

	// Update is called once per frame
	void Update() 
	{
		this._texNWater.uvRect = Singleton<CMapWaterEffectManager>.Instance.m_recUV;
	}
	//----------------------------------------------------------------------------------
	// 에리어 이미지 세팅 하기.
	public void	SetWaterTexture( Texture texWater )
	{
		this.gameObject.SetActive( true );

		if( null == _texNWater )
		{
		}

		if( null == _texNWater.mainTexture )
		{
		}

		// Setting a texture also activates the object, so its Update starts copying the shared UV
		// rectangle from the next frame.
		this._texNWater.mainTexture	= texWater;
	}

	public Rect GetRecX() 
	{ 
		return _recUV; 
	}
}

//----------------------------------------------------------------------------------
