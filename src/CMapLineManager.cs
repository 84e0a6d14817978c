/*
 * Draws one path segment of the stage map that covers 15 stages, and can spawn the 15 stage
 * buttons along it. Init_Line sets the segment's depth, sprite, alpha, scale and fixed position by
 * index, and creates the buttons when the segment is open. Open_Line creates them later for a
 * segment set up closed. Change_ButtonStar, Change_ButtonOpen and Change_Line then update the
 * existing buttons or sprite.
 */
using UnityEngine;

public class CMapLineManager : MonoBehaviour
{
	public GameObject m_ObjMapLine;

	private UISprite m_UISprite;
	
	/// <summary>
	/// Fifteen button slots, which stay null until Init_Line with an open segment, or Open_Line,
	/// fills them.
	/// </summary>
	private GameObject[] m_ObjMapButton;

	private int m_nStageLineIndex;
	
	void Awake()
	{
		m_UISprite = m_ObjMapLine.GetComponent<UISprite>();

		m_ObjMapButton = new GameObject[15];
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void Open_Line()
	{
		m_UISprite.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		
		for( int i=0; i<m_ObjMapButton.Length; ++i )
		{
			// Buttons come from CMapManager's prefab and are parented here at unit scale.
			m_ObjMapButton[i] = Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapStageButton, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
			m_ObjMapButton[i].transform.parent = this.transform;
			m_ObjMapButton[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			// Button i of segment n gets stage number n*15 + i + 1, so segment 2, button 0 is
			// stage 31.
			m_ObjMapButton[i].name = "Map_StageButton_" + ((m_nStageLineIndex *15 )+ i + 1 );
			
			if(CFileManger.mcd_userInfo.iStage_max >= (m_nStageLineIndex *15 )+ i + 1)
			{
				m_ObjMapButton[i].GetComponent<CMapStageButtonManager>().Init_Button( (m_nStageLineIndex *15 )+ i + 1, true);
			}
			else
			{
				m_ObjMapButton[i].GetComponent<CMapStageButtonManager>().Init_Button( (m_nStageLineIndex *15 )+ i + 1, true);
			}
		}
	}
	
	public void Init_Line(int nStageLineIndex, bool bStageOpen)
	{
		m_nStageLineIndex = nStageLineIndex;
		
		// Depth rises with the segment index, starting at 10 for the first, and is capped at 19
		// from index 9 on.
		int nDepth = 10 + m_nStageLineIndex;
		if( nDepth > 19 )
		{
			nDepth = 19;
		}
		
		m_UISprite.depth = nDepth;
		
		if(bStageOpen == true)
		{
			// An open segment is drawn at half alpha and a closed one at 0.2. Both use the sprite
			// numbered index+1, resized to its native atlas size.
			m_UISprite.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
			m_UISprite.spriteName = "s_stage_open_" + (m_nStageLineIndex+1);
			m_UISprite.SetDimensions(m_UISprite.GetAtlasSprite().width, m_UISprite.GetAtlasSprite().height);
		}
		else
		{
			m_UISprite.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
			m_UISprite.spriteName = "s_stage_open_" + (m_nStageLineIndex+1);
			m_UISprite.SetDimensions(m_UISprite.GetAtlasSprite().width, m_UISprite.GetAtlasSprite().height);
		}
		
		Vector3 vecScale = new Vector3(2.7f, 2.7f, 1.0f);
		
		Vector2 vecPosition = new Vector2(0.0f, 0.0f);
		
		// Each index from 0 to 14 has its own position, and index 5 also uses a larger 3.7 scale.
		// An index outside that range stays at the origin with scale 2.7, and the z position is
		// always kept.
		switch(nStageLineIndex)
		{
		case 0:
			{
				vecPosition = new Vector2(-2f, -630f);
				break;
			}
		case 1:
			{
				vecPosition = new Vector2(-172f, 294f);
				break;
			}
		case 2:
			{
				vecPosition = new Vector2(424f, 861f);
				break;
			}
		case 3:
			{
				vecPosition = new Vector2(5f, 1425f);
				break;
			}
		case 4:
			{
				vecPosition = new Vector2(-338f, 2385f);
				break;
			}
		case 5:
			{
				vecScale = new Vector3(3.7f, 3.7f, 1.0f);
				vecPosition = new Vector2(290f, 2503f);
				break;
			}
		case 6:
			{
				vecPosition = new Vector2(-43f, 3645f);
				break;
			}
		case 7:
			{
				vecPosition = new Vector2(-20f, 4345f);
				break;
			}
		case 8:
			{
				vecPosition = new Vector2(-46f, 5524f);
				break;
			}
		case 9:
			{
				vecPosition = new Vector2(10f, 6603f);
				break;
			}
		case 10:
			{
				vecPosition = new Vector2(141f, 6977f);
				break;
			}
		case 11:
			{
				vecPosition = new Vector2(-18f, 7977f);
				break;
			}
		case 12:
			{
				vecPosition = new Vector2(24f, 8768f);
				break;
			}
		case 13:
			{
				vecPosition = new Vector2(11f, 9539f);
				break;
			}
		case 14:
			{
				vecPosition = new Vector2(-11f, 10614f);
				break;
			}
		}
		
		m_ObjMapLine.transform.localScale = vecScale;
		m_ObjMapLine.transform.localPosition = new Vector3(vecPosition.x, vecPosition.y, m_ObjMapLine.transform.localPosition.z);
		
		if(bStageOpen == true)
		{
			for( int i=0; i<m_ObjMapButton.Length; ++i )
			{
				m_ObjMapButton[i] = Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapStageButton, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
				m_ObjMapButton[i].transform.parent = this.transform;
				m_ObjMapButton[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				m_ObjMapButton[i].name = "Map_StageButton_" + ((m_nStageLineIndex *15 )+ i + 1 );
				
				if(CFileManger.mcd_userInfo.iStage_max >= (m_nStageLineIndex *15 )+ i + 1)
				{
					m_ObjMapButton[i].GetComponent<CMapStageButtonManager>().Init_Button( (m_nStageLineIndex *15 )+ i + 1, true);
				}
				else
				{
					m_ObjMapButton[i].GetComponent<CMapStageButtonManager>().Init_Button( (m_nStageLineIndex *15 )+ i + 1, true);
				}	
			}
		}
	}
	
	public void Change_ButtonStar(int nStage)
	{
		// The stage number is reduced modulo 15 to a slot, so 17 gives slot 2; a slot that is
		// still null is skipped.
		int nStageIndex = nStage % 15;
		
		if(m_ObjMapButton[nStageIndex] != null)
		{
			m_ObjMapButton[nStageIndex].GetComponent<CMapStageButtonManager>().Change_Star();
		}
	}
	
	public void Change_ButtonOpen(int nStage)
	{
		int nStageIndex = nStage % 15;
		
		// Uses the same slot rule and null skip as Change_ButtonStar.
		if(m_ObjMapButton[nStageIndex] != null)
		{
			m_ObjMapButton[nStageIndex].GetComponent<CMapStageButtonManager>().Change_Button();
		}
	}
	
	/// <summary>
	/// Re-applies the open or closed look without touching position, depth or buttons.
	/// </summary>
	public void Change_Line(bool bStageOpen)
	{
		if(bStageOpen == true)
		{
			m_UISprite.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
			m_UISprite.spriteName = "s_stage_open_" + (m_nStageLineIndex+1);
			m_UISprite.SetDimensions(m_UISprite.GetAtlasSprite().width, m_UISprite.GetAtlasSprite().height);
		}
		else
		{
			m_UISprite.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
			m_UISprite.spriteName = "s_stage_open_" + (m_nStageLineIndex+1);
			m_UISprite.SetDimensions(m_UISprite.GetAtlasSprite().width, m_UISprite.GetAtlasSprite().height);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
