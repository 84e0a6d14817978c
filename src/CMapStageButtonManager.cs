using UnityEngine;


public class CMapStageButtonManager : MonoBehaviour
{
	#region public member variable

	public GameObject	m_ObjMapStageButton;
	public UISprite		m_SpriteButtonShadow;
	/// <summary>
	/// Awake copies the UISprite from each entry into m_SprStar, which has exactly three slots, so
	/// at most three star objects are expected here.
	/// </summary>
	public GameObject[] m_ObjMapStar;
	public UILabel		m_LabelStageNumber;
	public UILabel		m_LabelShotCutStageNumber;
	public UISprite		m_SprButtonBar;
	#endregion

	#region private member variable

	/// <summary>
	/// Indexes 0 to 2 are addressed directly by every star switch, so all three must be filled by
	/// Awake.
	/// </summary>
	private UISprite[]							m_SprStar 				= new UISprite[3];
	private UISprite							m_SprButton 			= null;

	/// <summary>
	/// Recomputed from the stage's iStage_type by Init_Button and Change_Button; it falls back to
	/// Off when the stage is not open.
	/// </summary>
	private Map_Define.emStageMode          	m_StageMode 			= Map_Define.emStageMode.emStageMode_Off;

	private Map_Define.emStageRank				m_StageRank;

	/// <summary>
	/// While true, OnPress returns before any touch handling. Init_Empty sets it, and so does any
	/// path that resolves the stage mode to Off.
	/// </summary>
	private bool								m_bCloseButton			= false;
	/// <summary>
	/// Only 0 to 3 change the star sprites; any other value matches no switch case and leaves them
	/// as they were.
	/// </summary>
	private int									m_nStarCount			= 0;
	/// <summary>
	/// One-based stage number; every table lookup reads listStageMapInfo[m_nButtonIndex - 1].
	/// </summary>
	private int									m_nButtonIndex			= 0;

	private UICamera							m_MapCamera 			= null;

	private BoxCollider							m_BoxCollider			= null;

    private UICamera 							_MapUICamera 			= null;

	private RaycastHit[] 						hitUI;

	
	/// <summary>
	/// True only between a press that landed inside this button's bounds and its release, unless
	/// Update cleared it because the map was dragged.
	/// </summary>
	bool 										m_InTouch				= false;

	/// <summary>
	/// Map camera local positions at press time and during the hold; the distance between them
	/// separates a tap from a drag.
	/// </summary>
	Vector3										mStartVec 				= Vector3.zero;
	Vector3										mEndVec 				= Vector3.zero;
	#endregion

	#region MonoBehaviour

	/// <summary>
	/// Runs before any Init or Change call and caches the cameras from CMapManager and the button
	/// and star sprites those methods write to.
	/// </summary>
	void Awake()
	{
		m_MapCamera 	= SingletonNotCreate<CMapManager>.Instance.m_MapCamera;
        _MapUICamera 	= SingletonNotCreate<CMapManager>.Instance.m_MapUICamera;
		m_SprButton 	= m_ObjMapStageButton.GetComponent<UISprite>();
		m_BoxCollider 	= gameObject.GetComponent<BoxCollider>();

		for (int i = 0; i < m_ObjMapStar.Length; ++i) 
		{
			m_SprStar[i] = m_ObjMapStar[i].GetComponent<UISprite>();
		}
        
    }

    /// <summary>
    /// Drops the serialized and cached references when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_ObjMapStageButton = null;
        m_ObjMapStar = null;
        m_SpriteButtonShadow = null;
        m_LabelStageNumber = null;
        m_LabelShotCutStageNumber = null;
        m_SprButton = null;
        m_SprButtonBar = null;
        m_SprStar = null;
        m_MapCamera = null;
        m_BoxCollider = null;
    }

	/// <summary>
	/// NGUI calls this with selected true on press and false on release. The guards run in order:
	/// disabled map camera, shop flag, closed button, blocked stage touch, map not created, active
	/// popup, UI under the touch, and map effect playing. Any one of them returns without changing
	/// m_InTouch.
	/// </summary>
	void OnPress(bool selected)
	{
        if (SingletonNotCreate<CMapManager>.Instance.m_MapCamera.enabled == false)
        {
            return;
        }
        
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bPushShop == true)
        {
            return;
        }
        
		if( m_bCloseButton == true )
			return;
            
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch == true)
            return;

        if (SingletonNotCreate<CMapManager>.Instance.ISCreateMap == false)
        {
            return;
        }
        
		if( SingletonNotCreate<CMainSceneManager>.Instance.Check_ActivePopup() == true )
		{
			return;
		}

		if( CheckTouchAble() == false )
			return;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect == true)
        {
            return;
        }

		// The collider bounds are in world space, so the screen touch is converted with the camera
		// that renders this object's layer before the containment test.
		Bounds 		tBounds = m_BoxCollider.bounds;

		Touch[] 	tTouches = Input.touches;
		// Only the first touch is read, taken from Input.touches rather than from the NGUI event.
		Vector2 	tTouch = tTouches [0].position;
        Vector3 	tTouchPos = new Vector3(tTouch.x, tTouch.y, 0);
        
		Camera cam = NGUITools.FindCameraForLayer(this.gameObject.layer);
		tTouchPos = cam.ScreenToWorldPoint(tTouchPos);
        
		if ( selected )
		{
			// The camera position at press time is the baseline that Update compares against.
			mStartVec = SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition;

			if ( tBounds.Contains(tTouchPos) )
			{
				m_InTouch = true;

				if( SingletonNotCreate<CMapUIManager>.Instance != null )
				{
					SingletonNotCreate<CMapUIManager>.Instance.Close_GoogleButton();
				}
			}
		}
		else
		{
			if( tBounds.Contains (tTouchPos) )
			{
				// The popup opens only if the press also began inside the button and Update has
				// not cancelled it as a drag.
				if( m_InTouch ) 
				{
					CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );


					SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady( m_nButtonIndex, false, false );

					// Invoke looks the method up by its name string, so renaming Init_MapCamera
					// would quietly stop this delayed call.
					Invoke ("Init_MapCamera", 0.2f );
				}

				m_InTouch 	= false;
			}
			else
			{
				// A release outside the button cancels the tap but still schedules the camera
				// restore.
				m_InTouch 	= false;
				Invoke ("Init_MapCamera", 0.2f );
			}

		}
	}


	/// <summary>
	/// Hands the map camera reset to CMapUIManager, then sets the NGUI event receiver mask to a
	/// fixed layer mask value.
	/// </summary>
	void Init_MapCamera()
	{
		SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();


		m_MapCamera.eventReceiverMask = 262656;
	}

	// Use this for initialization
	void Start () 
	{

	}

	/// <summary>
	/// Casts a ray from the UI camera through the first touch, up to 10000 units, against only the
	/// layer named by layerStrUGUILayer. Any hit returns false. For example, a popup collider on
	/// that layer covering the button gives hitUI.Length 1, and the press is ignored.
	/// </summary>
	bool CheckTouchAble( )
	{
		bool bTouch 			= true;
		// Converts the layer number into a single-bit mask; a layer number of 3 gives 1 << 3 = 8.
		int 	layerMask 		= 1 << LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerStrUGUILayer);
		
		Vector3 pos = Input.touches[0].position;
		// The ray is cast from the touch position on screen.
		hitUI = Physics.RaycastAll(_MapUICamera.GetComponent<Camera>().ScreenPointToRay( pos ), 10000f, layerMask);
		if (hitUI.Length > 0)
		{
			bTouch 	= false;
		}
		else
		{
			bTouch 	= true;
		}
		
		return bTouch;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While a tap is held, it measures how far the map camera has moved since the press. A
		// move of (6, 8, 0) has length 10, which is not above the limit, so the tap survives. A
		// move of (9, 9, 0) has length of about 12.7, which cancels it.
		if( m_InTouch == true )
		{
			Touch[] 	tTouches = Input.touches;
			int 	tCount = tTouches.Length;
			if ( tCount > 0 )
			{
				Vector2 	tTouch = tTouches [0].position;
				Vector3 	tTouchPos = new Vector3(tTouch.x, tTouch.y, 0);

				Camera cam = NGUITools.FindCameraForLayer(this.gameObject.layer);
				tTouchPos = cam.ScreenToWorldPoint(tTouchPos);

				mEndVec = SingletonNotCreate<CMapManager>.Instance.m_MapCamera.transform.localPosition;

				Vector3 delVec = mEndVec - mStartVec;

				float 	delLen 		= delVec.magnitude;

				if( delLen > 10.0f )
				{					
					m_InTouch 	= false;

				}
			}
		}
	}
	
	/// <summary>
	/// Shows the button as locked: the off sprites, no shadow, hidden stars and m_bCloseButton set.
	/// It still shows the stage number and moves the button to its table position, and it applies
	/// the same depths as an initial Init_Button.
	/// </summary>
	public void Init_Empty( int nButtonIndex )
	{
		m_nButtonIndex 			= nButtonIndex;

		m_SpriteButtonShadow.gameObject.SetActive( false );
		m_StageMode 			= Map_Define.emStageMode.emStageMode_Off;
		m_bCloseButton 			= true;

		gameObject.GetComponent<UIButton>().normalSprite = "b_stage_off";
		m_SprButton.spriteName 	= "b_stage_off";
		
		m_SprButtonBar.spriteName = "bg_stage_1";
				
		m_SprButtonBar.depth 	= 19;
		m_SprButton.depth 		= 20;
		m_SpriteButtonShadow.depth = 16;

		m_SprStar[0].enabled = false;
		m_SprStar[1].enabled = false;
		m_SprStar[2].enabled = false;
		
		m_LabelStageNumber.depth = 25;
		m_LabelStageNumber.enabled = true;
        m_LabelShotCutStageNumber.enabled = false;

	
		m_LabelStageNumber.text 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].strLine_Number;

		m_LabelShotCutStageNumber.depth = 25;     
        m_LabelShotCutStageNumber.enabled = false;


		// The button is placed at the table's iButton_PosX and iButton_PosY, with z fixed at 0.
		transform.localPosition 	= new Vector3(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iButton_PosX,
			SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iButton_PosY, 0);
	}


	/// <summary>
	/// While the map effect plays, the stage being revealed is drawn as empty and the method
	/// returns early. With m_nShowUnlockItemIndex above -1 that stage is iStage_current + 1,
	/// otherwise it is iStage_current. For example, with iStage_current 4, button 5 is emptied in
	/// the first case and button 4 in the second.
	/// </summary>
	public void Init_Button(int nButtonIndex, bool bInit)
	{	
		m_nButtonIndex 			= nButtonIndex;

		if( SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect == true )
		{
			if( SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 )
			{
				int nstage_current 	= CFileManger.mcd_userInfo.iStage_current + 1;

				if( nstage_current == nButtonIndex )
				{
					Init_Empty( nstage_current );

					return;
				}
			}
			else
			{
				int nstage_current 	= CFileManger.mcd_userInfo.iStage_current;

				if( nstage_current == nButtonIndex )
				{
					Init_Empty( nButtonIndex );
					return;
				}
			}
		}

		m_SpriteButtonShadow.gameObject.SetActive( false );

		// Stage 1 always counts as open; every other stage reads iStage_Open from its table entry.
		int nStage_Open 		= 1;

		if( nButtonIndex != 1 )
		{
			nStage_Open 	= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_Open;
		}

		if( nStage_Open > 0 )
		{
			int nStageMode 		= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_type;
			m_StageMode 		= (Map_Define.emStageMode)nStageMode;
		}
		else
		{
			m_StageMode 		= Map_Define.emStageMode.emStageMode_Off;
		}

		// The episode chooses the sprite set: 1 gives set 1, 2–3 give set 2, 4–5 give set 3, 6–7
		// give set 4 and 8–9 give set 5. Episodes 10 and 11 reach the later branches and get set
		// 4. An episode outside 1–11 leaves the sprites and m_bCloseButton unchanged.
		int nEpisodeNumber 		= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iEpisode_Number;

		if( nEpisodeNumber == 1 )
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_1";
			m_SprButton.spriteName 	= "b_stage_1";
			
			m_SprButtonBar.spriteName = "bg_stage_1";

			
		}
		else if( nEpisodeNumber == 2 || nEpisodeNumber == 3 )
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_2";

			m_SprButton.spriteName 	= "b_stage_2";
			
			m_SprButtonBar.spriteName = "bg_stage_2";

		}
		else if( nEpisodeNumber == 4 || nEpisodeNumber == 5 )
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_3";

			m_SprButton.spriteName 	= "b_stage_3";
			
			m_SprButtonBar.spriteName = "bg_stage_3";
		}
		else if( nEpisodeNumber == 6 || nEpisodeNumber == 7 )
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_4";

			m_SprButton.spriteName 	= "b_stage_4";
			
			m_SprButtonBar.spriteName = "bg_stage_4";

		}
		else if( nEpisodeNumber == 8 || nEpisodeNumber == 9 )
		{		
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_5";

			m_SprButton.spriteName 	= "b_stage_5";
			
			m_SprButtonBar.spriteName = "bg_stage_5";
		}
		else if( nEpisodeNumber == 9  || nEpisodeNumber == 10 )
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_4";

			m_SprButton.spriteName 	= "b_stage_4";

			m_SprButtonBar.spriteName = "bg_stage_4";
		}
		else if( nEpisodeNumber == 10  || nEpisodeNumber == 11)
		{
			m_bCloseButton 		= false;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_4";

			m_SprButton.spriteName 	= "b_stage_4";

			m_SprButtonBar.spriteName = "bg_stage_4";
		}

		// An Off mode overrides whatever the episode chose and closes the button.
		if( m_StageMode == Map_Define.emStageMode.emStageMode_Off )
		{
			m_bCloseButton 		= true;

			gameObject.GetComponent<UIButton>().normalSprite = "b_stage_off";
			m_SprButton.spriteName 	= "b_stage_off";

			m_SprButtonBar.spriteName = "bg_stage_1";

		}
		
		
		// For a stage that is not open the count stays 0, so the switch below sets all three stars
		// to off before the loop disables them.
		m_nStarCount 			= 0;

		if( nStage_Open > 0 )
		{
			int nStageStar 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_star;
			m_nStarCount 			= nStageStar;
		
			
		}

		// The count maps to filled stars from the left; iStage_star 2 gives i_star, i_star,
		// i_star_off.
		switch (m_nStarCount)
		{
			case 0:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star_off";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 1:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 2:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star_off";
				
				
			}
				break;
				
			case 3:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star";
				
			}
				break;
		}
		
		// Depths are applied only on initial setup: bar 19, button 20, shadow 16, stars 22 and
		// labels 25, which sets their draw order.
		if( bInit )
		{
			m_SprButtonBar.depth 	= 19;
		
			m_SprButton.depth 		= 20;

			m_SpriteButtonShadow.depth 	= 16;
		}		
		
		for( int i = 0; i < m_ObjMapStar.Length; ++i )
		{
			if( bInit )
			{
				m_SprStar[i].depth = 22;	
				
			}
			
			// Hides the stars of a stage that is not open, even though the switch above enabled
			// them.
			if( nStage_Open <= 0 )
			{
				m_SprStar[i].enabled = false;
			}
		}
		
		if( bInit )
		{
			m_LabelStageNumber.depth = 25;	
			m_LabelShotCutStageNumber.depth = 25;
		}

		// Both branches show the main label with strLine_Number and hide the shortcut label.
		if( nStage_Open > 0 )
		{
            m_LabelStageNumber.enabled = true;
            m_LabelShotCutStageNumber.enabled = false;
			m_LabelStageNumber.text 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].strLine_Number;
		}
		else
		{
            m_LabelStageNumber.enabled = true;
            m_LabelShotCutStageNumber.enabled = false;
			m_LabelStageNumber.text 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].strLine_Number;
		}

		
		transform.localPosition 	= new Vector3(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iButton_PosX,
		                                          SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iButton_PosY, 0);
		
	}
	
	/// <summary>
	/// Refreshes only the star sprites for the current m_nButtonIndex. If the stage is not open,
	/// m_nStarCount keeps its previous value, so the stars show that count and are enabled again.
	/// </summary>
	public void Change_Star()
	{
		
		int nStage_Open 		= 1;

		if( m_nButtonIndex != 1 )
		{
			nStage_Open 	= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_Open;
		}

		if( nStage_Open > 0 )
		{
			m_nStarCount 		= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_star;
		}

		switch (m_nStarCount)
		{
			case 0:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star_off";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 1:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 2:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star_off";
				
				
			}
				break;
				
			case 3:
			{
				m_SprStar[0].enabled = true;
				m_SprStar[1].enabled = true;
				m_SprStar[2].enabled = true;
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star";
				
			}
				break;
		}
		
	}


	/// <summary>
	/// Refreshes an existing button without touching depths or position. Unlike Init_Button, it
	/// picks the sprite set from the stage mode instead of the episode, and tutorial stages get set
	/// 6.
	/// </summary>
	public void Change_Button()
	{
	
		int nStage_Open 		= 1;

		if( m_nButtonIndex != 1 )
		{
			nStage_Open 	= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_Open;
		}

		if( nStage_Open > 0 )
		{
			int nStageMode 		= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_type;
			m_StageMode 		= (Map_Define.emStageMode)nStageMode;
		}
		else
		{
			m_StageMode 		= Map_Define.emStageMode.emStageMode_Off;
		}

		if( nStage_Open > 0 )
		{
			
			m_LabelStageNumber.enabled = true;
            m_LabelShotCutStageNumber.enabled = false;
			m_LabelStageNumber.text 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].strLine_Number;
		}
		else
		{
			
			m_LabelStageNumber.enabled = true;
            m_LabelShotCutStageNumber.enabled = false;
			m_LabelStageNumber.text 			= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].strLine_Number;
		}

		switch ( m_StageMode )
		{
			case Map_Define.emStageMode.emStageMode_Off:
			{		
		
				 m_bCloseButton 		= true;

				gameObject.GetComponent<UIButton>().normalSprite = "b_stage_off";
				m_SprButton.spriteName 	= "b_stage_off";

				m_SprButtonBar.spriteName = "bg_stage_1";
			}
				break;
				
			case Map_Define.emStageMode.emStageMode_Block:
			{
			 	m_bCloseButton 		= false;
                gameObject.GetComponent<UIButton>().normalSprite = "b_stage_1";

				m_SprButton.spriteName 	= "b_stage_1";
			
				m_SprButtonBar.spriteName = "bg_stage_1";
			}
				break;
				
			case Map_Define.emStageMode.emStageMode_Fruit:
			{
				m_bCloseButton 		= false;

				gameObject.GetComponent<UIButton>().normalSprite = "b_stage_2";

				m_SprButton.spriteName 	= "b_stage_2";
				
				m_SprButtonBar.spriteName = "bg_stage_2";

			}
				break;
				
			case Map_Define.emStageMode.emStageMode_Star:
			{
				m_bCloseButton 		= false;

				gameObject.GetComponent<UIButton>().normalSprite = "b_stage_3";

				m_SprButton.spriteName 	= "b_stage_3";
				
				m_SprButtonBar.spriteName = "bg_stage_3";
			}
				break;

			case Map_Define.emStageMode.emStageMode_Ice:
			{
				m_bCloseButton 		= false;

				gameObject.GetComponent<UIButton>().normalSprite = "b_stage_4";

				m_SprButton.spriteName 	= "b_stage_4";

				m_SprButtonBar.spriteName = "bg_stage_4";

			}
				break;

			case Map_Define.emStageMode.emStageMode_Ghost:
			{				
				m_bCloseButton 		= false;

				gameObject.GetComponent<UIButton>().normalSprite = "b_stage_5";

				m_SprButton.spriteName 	= "b_stage_5";
				
				m_SprButtonBar.spriteName = "bg_stage_5";
			}
				break;
            case Map_Define.emStageMode.emStageMode_Tutorial:
            {
                // tutorial stage
                m_bCloseButton = false;

                gameObject.GetComponent<UIButton>().normalSprite = "b_stage_6";

                m_SprButton.spriteName = "b_stage_6";

                m_SprButtonBar.spriteName = "bg_stage_6";
            }
                break;

		}
		
		// Stars are re-enabled only for an open stage; a closed one keeps its previous enabled
		// state and its last m_nStarCount.
		if( nStage_Open > 0 )
		{
			m_nStarCount 		= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ m_nButtonIndex - 1 ].iStage_star;
			
			m_SprStar[0].enabled = true;
			m_SprStar[1].enabled = true;
			m_SprStar[2].enabled = true;
		}

		switch (m_nStarCount)
		{
			case 0:
			{
				m_SprStar[0].spriteName = "i_star_off";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 1:
			{
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star_off";
				m_SprStar[2].spriteName = "i_star_off";
				
			}
				break;
				
			case 2:
			{
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star_off";
			}
				break;
				
			case 3:
			{
				m_SprStar[0].spriteName = "i_star";
				m_SprStar[1].spriteName = "i_star";
				m_SprStar[2].spriteName = "i_star";
				
			}
				break;
		}
		
	}	

	#endregion

	#region public method
	
	/// <summary>
	/// Returns the one-based index set by the most recent Init_Button or Init_Empty call.
	/// </summary>
	public int GetButtonIndex()
	{
		return m_nButtonIndex;
	}


	#endregion

}
