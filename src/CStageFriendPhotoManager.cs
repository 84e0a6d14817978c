/*
 * Places up to three friend photo boards around a stage button on the map and animates them as a
 * fan. Init_FriendList builds the boards from a friend list, moving the current user to the front.
 * Clicking rank 0 tweens the parent offsets outward; Update holds them for m_fFullTime seconds,
 * then tweens them back. Finish callbacks on m_Offset[1] turn the boards' box colliders on after
 * spreading and off after folding. While spread, a click opens the user info popup for that rank.
 */
using UnityEngine;
using System.Collections.Generic;

     
public class CStageFriendPhotoManager : MonoBehaviour 
{
	/// <summary>
	/// Parents for the boards: slot 0 goes under index 0, slot 1 under 1 and slot 2 under 2. The
	/// tweens move these offsets, not the boards themselves.
	/// </summary>
	public GameObject[] m_Offset;
	/// <summary>
	/// Indexed by slot; Init_FriendList fills only slots 0 to 2, and every other method skips null
	/// slots.
	/// </summary>
	private GameObject[] m_MapFriendPhoto	    = new GameObject[6];	//생성된 친구 보드위치UI

	/// <summary>
	/// Entries are appended in slot order, so the rank passed to OnClick indexes it directly; it is
	/// never cleared, so a second Init_FriendList call appends after the first.
	/// </summary>
	private List<CFileManger.mcd_FacebookUserInfo> m_FriendList = new  List<CFileManger.mcd_FacebookUserInfo>();  //친구정보리스트

	/// <summary>
	/// Local position each board was given at creation.
	/// </summary>
	private Vector3[] m_OriginPos				= new Vector3[6];		//체크용 Vector3값

	/// <summary>
	/// True from a rank-0 fan-out until Update's timer reaches m_fFullTime; while it is true,
	/// clicks open the popup instead of moving boards.
	/// </summary>
	private bool m_bMoveAni	                    = false;

	private bool m_bFinishAni					= false;		//블럭을 거쳐 최종적인 Ani 실행중인지.
	//    1 -> y 80		2 -> y 160

	private float m_fFullTime		= 2.5f;
	/// <summary>
	/// Seconds since the fan-out, counted only while m_bMoveAni is set and reset to 0 when the
	/// boards fold back.
	/// </summary>
	private float m_fBoardAniTime	= 0.0f;

	/// <summary>
	/// Set by Init_FriendList: true when the stage button sits right of x 220, so boards are placed
	/// and spread to the left.
	/// </summary>
	private bool m_bGetRight		= false;

	/// <summary>
	/// Panel kind passed through to each board's Init_Photo.
	/// </summary>
	private int m_PanelIndex		= 0;

	private UICamera _MapUICamera;                          
	private RaycastHit[] hitUI;	                            // UI Touch 여부 판단.

	//===========================================================================
	// Use this for initialization

	void Awake()
	{
		//낱개 스테이지에서만 사용.( 3class or 탈탈 or 고대)
		this._MapUICamera	= SingletonNotCreate<CMapManager>.Instance.m_MapUICamera;
	}

	void OnDestroy()
	{
		this.m_Offset	= null;
		this.m_FriendList	= null;
		this.m_MapFriendPhoto	= null;
	}

	// Use this for initialization
	void Start () 
	{
	}

	//-------------------------------------------------------------
	private bool CheckTouchAble() 
	{
		bool _result = true;

		// Shifting 1 by the layer index gives a single-bit mask, so RaycastAll tests only
		// colliders on that UGUI layer.
		int LayerIndex          = 1 << LayerMask.NameToLayer( Singleton<MyGameInfo>.Instance.layerStrUGUILayer );
		Vector3 vec             = Input.mousePosition;

		// Casts a ray through the current touch point of the map UI camera, on the UGUI layer only. Any
		// hit counts as blocked.
		hitUI                   = Physics.RaycastAll( this._MapUICamera.GetComponent<Camera>().ScreenPointToRay( vec ), 10000f, LayerIndex );
		if( hitUI.Length > 0 ) 
		{
			_result             = false;
		}
		else 
		{
			_result             = true;
		}

		return _result;
	}

	//-------------------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		// Holds the spread boards for m_fFullTime seconds, measured in frame time, then folds them
		// back.
		if( m_bMoveAni )
		{
			this.m_fBoardAniTime	= this.m_fBoardAniTime + Time.deltaTime;
			if( m_fBoardAniTime >= m_fFullTime )
			{
				this.m_bMoveAni	    = false;
                this.m_fBoardAniTime = 0;

				//1번 버튼
				if( this.m_MapFriendPhoto[ 1 ] != null )
				{
					// Each offset returns to zero over 0.1 s. Only offset 1 gets a finish
					// callback, and SetOnFinished replaces the one Move_Board set.
					// EventDelegate.Set finds the method by its name string, so renaming
					// Init_FinishAniAndBoxOff breaks this without a compile error.
					TweenPosition.Begin( this.m_Offset[ 1 ], 0.1f, Vector3.zero ).method	= UITweener.Method.Linear;
					EventDelegate _delegete = new EventDelegate();
					_delegete.Set( this.gameObject.GetComponent<CStageFriendPhotoManager>(), "Init_FinishAniAndBoxOff" );
					this.m_Offset[ 1 ].GetComponent<TweenPosition>().SetOnFinished( _delegete );
				}
				// 2번 버튼	
				if( this.m_MapFriendPhoto[ 2 ] != null )
				{
					TweenPosition.Begin( this.m_Offset[ 2 ], 0.1f, Vector3.zero ).method	= UITweener.Method.Linear;	
				}

				// 3번 버튼		
				if( this.m_MapFriendPhoto[ 3 ] != null )
				{
					TweenPosition.Begin( this.m_Offset[ 3 ], 0.1f, Vector3.zero ).method	= UITweener.Method.Linear;
				}

				// 4번 버튼
				if( this.m_MapFriendPhoto[ 4 ] != null )
				{
					TweenPosition.Begin( this.m_Offset[ 4 ], 0.1f, Vector3.zero ).method	= UITweener.Method.Linear;
				}

				// 5번 버튼
				if( this.m_MapFriendPhoto[ 5 ] != null )
				{
					TweenPosition.Begin( this.m_Offset[ 5 ], 0.1f, Vector3.zero ).method	= UITweener.Method.Linear;
				}
			}
		}
	}

	//-----------------------------------------------------------
	// 카톡으로 출력 요청 받은 것.
	public void OnClick( int nRank )
	{
		// The click sound plays before the touch check, so it is heard even when UI blocks the
		// click.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		// A click is ignored when a UGUI element lies under the pointer.
		if( !CheckTouchAble() )
		{
			return;
		}

		// m_bFinishAni stays true during the 0.15 s spread tween, so clicks in that window do
		// nothing.
		if( !m_bFinishAni )
		{
			Move_Board( nRank );
		}
		else
		{
		}
	}

	//-----------------------------------------------------------
	// 박스 콜라이더 전부 끈다. 
	private void    Init_FinishAniAndBoxOff()
	{
		// Runs when the fold-back tween on m_Offset[1] ends: it clears m_bFinishAni and disables
		// colliders on slots 1 to 5, leaving slot 0 as it is.
		this.m_bFinishAni	            = false;

		//1번 버튼
		if( this.m_MapFriendPhoto[ 1 ] != null )
		{
			this.m_MapFriendPhoto[ 1 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( false );
		}
		// 2번 버튼	
		if( this.m_MapFriendPhoto[ 2 ] != null )
		{	
			this.m_MapFriendPhoto[ 2 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( false );		
		}
		
		// 3번 버튼		
		if( this.m_MapFriendPhoto[ 3 ] != null )
		{
			this.m_MapFriendPhoto[ 3 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( false );	
		}
		
		// 4번 버튼
		if( this.m_MapFriendPhoto[ 4 ] != null )
		{
			this.m_MapFriendPhoto[ 4 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( false );		
		}
		
		// 5번 버튼
		if( this.m_MapFriendPhoto[ 5 ] != null )
		{
			this.m_MapFriendPhoto[ 5 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( false );		
		}
	}

	//-----------------------------------------------------------
	// 박스 콜라이더 전부 킨다. 
	private void    Init_FinishAniAndBoxOn()
	{
		// Runs when the spread tween ends: it clears m_bFinishAni so clicks are accepted again,
		// then enables colliders on slots 1 to 5 so the spread boards can be tapped.
		this.m_bFinishAni	= false;

		//1번 버튼
		if( this.m_MapFriendPhoto[ 1 ] != null )
		{
			this.m_MapFriendPhoto[ 1 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( true );
		}
		// 2번 버튼	
		if( this.m_MapFriendPhoto[ 2 ] != null )
		{	
			this.m_MapFriendPhoto[ 2 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( true );		
		}
		
		// 3번 버튼		
		if( this.m_MapFriendPhoto[ 3 ] != null )
		{
			this.m_MapFriendPhoto[ 3 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( true );	
		}
		
		// 4번 버튼
		if( this.m_MapFriendPhoto[ 4 ] != null )
		{
			this.m_MapFriendPhoto[ 4 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( true );		
		}
		
		// 5번 버튼
		if( this.m_MapFriendPhoto[ 5 ] != null )
		{
			this.m_MapFriendPhoto[ 5 ].GetComponent<CMapFriendPhotoManager>().Set_BoxCollider( true );		
		}
	}

	//-----------------------------------------------------------
	private void Move_Board( int nRank )
	{
		// Three cases: with no board in slots 1 to 5, any click opens the popup at once; while
		// spread, a click opens the popup for that rank; while folded, only rank 0 spreads the
		// boards and other ranks do nothing.
		if( this.m_MapFriendPhoto == null )
		{
			return;
		}

		if( this.m_MapFriendPhoto[ 1 ] == null && this.m_MapFriendPhoto[ 2 ] == null && this.m_MapFriendPhoto[ 3 ] == null &&
		   this.m_MapFriendPhoto[ 4 ] == null && this.m_MapFriendPhoto[ 5 ] == null )
		{
			// This null check guards only the range check below; a rank at or past the list length
			// opens nothing.
			if( this.m_FriendList != null )

            if( nRank < m_FriendList.Count ) 
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUserInfo( this.m_FriendList[nRank], false );
            } 

			this.m_bFinishAni	= false;
            this.m_bMoveAni     = false;
			return;
		}

		if( m_bMoveAni )
		{
            if( this.m_FriendList != null && nRank < m_FriendList.Count ) 
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUserInfo( this.m_FriendList[nRank], false );
            } 
		}
		else
		{
			// Spreading sets both flags: m_bMoveAni starts Update's hold timer, and m_bFinishAni
			// blocks clicks until the tween on m_Offset[1] finishes.
			if( nRank == 0 )
			{
				this.m_bFinishAni			= true;
				this.m_bMoveAni				= true;

				//1번 버튼
				if( this.m_MapFriendPhoto[ 1 ] != null )
				{
					if( m_bGetRight )
					{
						// Slots 1 and 2 rise straight up by 80 and 160 on either side; slots 3 to
						// 5 move sideways, with the x sign chosen by m_bGetRight.
						TweenPosition.Begin( this.m_Offset[ 1 ], 0.15f, new Vector3(0,80,0) ).method	= UITweener.Method.Linear;
					}
					else
					{
						TweenPosition.Begin( this.m_Offset[ 1 ], 0.15f, new Vector3(0,80,0) ).method	= UITweener.Method.Linear;
					}
					EventDelegate _delegete = new EventDelegate();
					// The name string must match Init_FinishAniAndBoxOn exactly.
					_delegete.Set( this.gameObject.GetComponent<CStageFriendPhotoManager>(), "Init_FinishAniAndBoxOn" );
					this.m_Offset[ 1 ].GetComponent<TweenPosition>().SetOnFinished( _delegete );
				}

				// 2번 버튼
				if( this.m_MapFriendPhoto[ 2 ] != null )
				{
					if( m_bGetRight )
					{
						TweenPosition.Begin( this.m_Offset[ 2 ], 0.15f, new Vector3(0,160,0) ).method	= UITweener.Method.Linear;
					}
					else
					{
						TweenPosition.Begin( this.m_Offset[ 2 ], 0.15f, new Vector3(0,160,0) ).method	= UITweener.Method.Linear;
					}
				}

				// 3번 버튼		
				if( this.m_MapFriendPhoto[ 3 ] != null )
				{
					if( m_bGetRight )
					{
						TweenPosition.Begin( this.m_Offset[ 3 ], 0.15f, new Vector3(-80,0,0) ).method	= UITweener.Method.Linear;
					}
					else
					{
						TweenPosition.Begin( this.m_Offset[ 3 ], 0.15f, new Vector3(80,0,0) ).method	= UITweener.Method.Linear;
					}
				}

				// 4번 버튼
				if( this.m_MapFriendPhoto[ 4 ] != null )
				{
					if( m_bGetRight )
					{
						TweenPosition.Begin( this.m_Offset[ 4 ], 0.15f, new Vector3(-90,90,0) ).method	= UITweener.Method.Linear;
					}
					else
					{
						TweenPosition.Begin( this.m_Offset[ 4 ], 0.15f, new Vector3(90,90,0) ).method	= UITweener.Method.Linear;
					}
				}

				// 5번 버튼
				if( this.m_MapFriendPhoto[ 5 ] != null )
				{
					if( m_bGetRight )
					{
						TweenPosition.Begin( this.m_Offset[ 5 ], 0.15f, new Vector3(-100,180,0) ).method	= UITweener.Method.Linear;
					}
					else
					{
						TweenPosition.Begin( this.m_Offset[ 5 ], 0.15f, new Vector3(100,180,0) ).method	= UITweener.Method.Linear;
					}
				}
			}
			else
			{
			}
		}
	}

	//-----------------------------------------------------------
	// 카톡으로 출력 요청 받은 것.
	public bool Get_Photo()
	{
		bool _result = true;	// 전부다 true 여야 등장 시킬수 있다.

		// Empty slots are skipped, so with no boards the result is true; one board returning false
		// makes it false, and every board is still asked.
		for( int i = 0; i < m_MapFriendPhoto.Length; i++ )
		{
			if( this.m_MapFriendPhoto[ i ] != null )
			{
				if( !this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Get_Photo() )
				{
					_result = false;
				}
			}
		}
		return _result;
	}

	//-----------------------------------------------------------
	// 보더 등장
	public	void	Show_Photo() 
	{ 
		// Calls Show_Photo on each created board; empty slots are skipped.
		for( int i = 0; i < m_MapFriendPhoto.Length; i++ )
		{
			if( this.m_MapFriendPhoto[ i ] != null )
			{
				this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Show_Photo(); 
			}
		}
	}

	//-----------------------------------------------------------
	// 오른쪽에서 그림 그려야 할 수준인지.
	private	bool	Get_ScreenRight( int nIndex )
	{
		// Stage 0 returns false without any lookup.
		bool	_Result	= false;

		if( nIndex == 0 )
		{
			return _Result;
		}

		int _nResult	= CRule.OutOfRangeGetInt( nIndex, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo );

		if( _nResult <= 0 )
		{
			_nResult	= 1;
		}

		// The value from CRule.OutOfRangeGetInt, raised to 1 if not positive, is used as a 1-based
		// stage number. The test is strictly greater, so a button at x 300 gives true and one at x
		// 220 gives false.
		if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[_nResult-1].iButton_PosX > 220 )
		{
			_Result	= true;	
		}

		return _Result;
	}

	// nPanelIndex = 0 : 3class, 1 : 탈탈
	public void Init_FriendList (List<CFileManger.mcd_FacebookUserInfo> mList, int nPanelIdnex)
	{
		// Nothing is built unless CLoginWrapper reports isFBLogin and the list has entries;
		// otherwise m_FriendList stays empty and clicks open nothing.
		if( !SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
		{
			return;
		}

		if( mList == null || mList.Count == 0 )
		{
			return;
		}

		this.m_PanelIndex	= nPanelIdnex;

		// The stage comes from the first entry before it is reordered, and is clamped below to at
		// least 1 and, after the side is chosen, to the map's last stage.
		int iStage	                    = mList[0].iStage_MaxNum;

		bool _FindMe	                = false;
		int _FindMeNum	                = 0;

		string _strUserNo	            = CFileManger.mcd_userInfo.strUser_no;
		string _strDBNum	            = string.Empty;
		CFileManger.mcd_FacebookUserInfo _MyInfo	= null;

		//무조건 [ 0 ]번엔 1스테이지 보다 같거나 높은 인원이 와야 한다.
		if( iStage < 1 )
		{
			iStage = 1;
		}

		// The side is decided before iStage is capped to the map's stage count; Get_ScreenRight
		// does its own range handling.
		this.m_bGetRight	= this.Get_ScreenRight( iStage );

		if( iStage > SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count )
		{
			iStage = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count;
		}

		//내가 있으면 체크 해둔다.
		if( mList.Count > 0 )
        {
            // The current user is found by comparing each strDB_Num with the user number in
            // CFileManger.mcd_userInfo; the first match wins.
            for( int i = 0; i < mList.Count; ++i )
            {
				_strDBNum	= mList[i].strDB_Num;
				
				if( _strDBNum.Equals( _strUserNo ) )
                {
                    _FindMeNum		= i;
                    _FindMe			= true;
					_MyInfo			= mList[ i ];
                    break;
                }
            }
        }
		

		//내가 있으면 0번째에 놓는다.
		if( _FindMe )
		{
			// Moving the current user to slot 0 also reorders the caller's list, since mList is
			// the same object.
			mList.RemoveAt( _FindMeNum );
			mList.Insert( 0, _MyInfo );
		}

		// Each pass appends the entry to m_FriendList and creates its board; the loop stops after
		// index 2, so one call gives at most three boards and three list entries.
		for( int i = 0; i < mList.Count; ++i )
		{
			this.m_FriendList.Add( mList[ i ] );
			// Positions come from the stage button at (X, Y): slot 0 at X±100, Y; slot 1 at X±110,
			// Y+10; slot 2 at X±120, Y+20. The right side subtracts and uses PrefabMapUserBoard2;
			// the left side adds. Example: a right-side button at (300, 500) puts slot 1 at (190,
			// 510).
			if( i == 1 )
			{
				if( this.m_bGetRight )
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard2,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 1 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					// The parent is assigned before localPosition, so the coordinates are read
					// relative to the offset.
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						- 100 - 10	,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY + 10	,	0);	
				}
				else
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 1 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						+ 100 + 10	,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY + 10	,	0);
				}
				
			}
			else if( i == 2 )
			{
				if( this.m_bGetRight )
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard2,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 2 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						- 100  -20 ,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY + 20 ,	0);	
				}
				else
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 2 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						+ 100   +20 ,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY + 20 ,	0);
				}
			}
			else
			{
				if( this.m_bGetRight )
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard2,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 0 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						- 100	,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY	,	0);
				}
				else
				{
					this.m_MapFriendPhoto[ i ]
						= Instantiate( SingletonNotCreate<CMapManager>.Instance.PrefabMapUserBoard,new Vector3(0,0,0),Quaternion.identity ) as GameObject;
					this.m_MapFriendPhoto[ i ].transform.parent		= this.m_Offset[ 0 ].transform;
					this.m_MapFriendPhoto[ i ].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					this.m_MapFriendPhoto[ i ].GetComponent<CMapFriendPhotoManager>().Init_Photo(i, mList[i], this.gameObject, this.m_PanelIndex);
					this.m_MapFriendPhoto[ i ].transform.localPosition	= new Vector3(	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosX
						+ 100	,	SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage-1].iButton_PosY	,	0);
				}
			}
			// Recorded after positioning, so it holds each board's final local position.
			this.m_OriginPos[ i ]		= this.m_MapFriendPhoto[ i ].transform.localPosition;

			if( i > 1 )
			{
				break;
			}
		}
		
	}
}
