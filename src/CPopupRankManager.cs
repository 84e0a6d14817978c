/*
 * Builds a scrollable list of friend rank entries and lays out the popup for the current screen
 * orientation. Awake sizes the item array from the friend table and finds the grid, so Init_Popup
 * must come after it. Init_Popup applies the layout and starts Create_Item, which instantiates one
 * prefab per friend under that grid. Once Init_Popup has set m_bInitPopup, Update watches
 * Screen.orientation and reapplies the same layout whenever it changes. Closing goes through the
 * main scene manager.
 */
using UnityEngine;
using System.Collections;

public class CPopupRankManager : MonoBehaviour {

	/// <summary>
	/// Outer board sprites resized together: index 0 gets the 560 width and indices 1 and 2 get 50,
	/// so the array needs at least three entries.
	/// </summary>
	public UISprite[] m_LargeBoard;

	/// <summary>
	/// Inner board sprites resized like m_LargeBoard, with widths 557, 36 and 36; it also needs at
	/// least three entries.
	/// </summary>
	public UISprite[] m_InBoard;

	/// <summary>
	/// Clipping panel of the rank list; its clip height and clip offset follow the orientation.
	/// </summary>
	public UIPanel m_RankListPanel;

	[SerializeField]
	GameObject Prefab_RankListItem;

	// 등수 관련 변수
	UIGrid		m_RankGird;			// 등수를 표시하는 Gird

	GameObject	m_ParentObj;		// Popup을 부른 Object

	// 등수 List를 담는 Array
	GameObject	[] m_RankListItem;

	// Screen
	ScreenOrientation PreOrientation;

	/// <summary>
	/// Set at the end of Init_Popup; until then Update returns at once, so no layout is applied
	/// before the popup has been set up.
	/// </summary>
	bool		m_bInitPopup;		// Popup 초기화 유무

	// Use this for initialization
	void Awake () {
		PreOrientation = Screen.orientation;

		// The array length is fixed here to the friend count at Awake time; Create_Item fills one
		// slot per friend in enumeration order.
		m_RankListItem	= new GameObject[Singleton< MyInfo >.Instance.FriendData.Count];

		// UI Grid Component 설정
		m_RankGird		= GetComponentInChildren< UIGrid >();
	}

	public void OnClick_ButtonClose() {
		// Destroy Powerup List
		SingletonNotCreate< CMainSceneManager >.Instance.Destroy_PopupRanking();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( !m_bInitPopup )
			return;

		// Only a change since the last seen orientation triggers a relayout, so the work runs once
		// per rotation rather than every frame.
		if( PreOrientation != Screen.orientation ) {
			PreOrientation = Screen.orientation;

			// These sizes repeat the landscape branch of Init_Popup; a change to either layout
			// must be made in both places.
			if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
				m_LargeBoard[0].SetDimensions( 560, 712 );
				m_LargeBoard[1].SetDimensions(  50, 712 );
				m_LargeBoard[2].SetDimensions(  50, 712 );

				m_InBoard[0].SetDimensions( 557, 468 );
				m_InBoard[1].SetDimensions(  36, 468 );
				m_InBoard[2].SetDimensions(  36, 468 );

				m_RankListPanel.baseClipRegion					= new Vector4( m_RankListPanel.baseClipRegion.x, m_RankListPanel.baseClipRegion.y, 610, 460 );
				// The clip offset is the negated panel y with 80 taken off: a panel at local y 200
				// gives fY 120 and a clip offset of (0, -120). Portrait adds the 80 instead,
				// giving (0, -280) for the same panel.
				float fY										=  m_RankListPanel.transform.localPosition.y - 80f;
				m_RankListPanel.clipOffset						= new Vector2( 0, -fY );
				
				// Landscape moves the whole popup down to y -165, and portrait puts it back at 0;
				// x and z are kept.
				this.gameObject.transform.localPosition			= new Vector3( this.gameObject.transform.localPosition.x, -165.0f, this.gameObject.transform.localPosition.z );
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
				m_LargeBoard[0].SetDimensions( 560, 1032 );
				m_LargeBoard[1].SetDimensions(  50, 1032 );
				m_LargeBoard[2].SetDimensions(  50, 1032 );

				m_InBoard[0].SetDimensions( 557, 788 );
				m_InBoard[1].SetDimensions(  36, 788 );
				m_InBoard[2].SetDimensions(  36, 788 );

				m_RankListPanel.baseClipRegion					= new Vector4( m_RankListPanel.baseClipRegion.x, m_RankListPanel.baseClipRegion.y, 610, 780 );
				float fY										=  m_RankListPanel.transform.localPosition.y + 80f;
				m_RankListPanel.clipOffset						= new Vector2( 0, -fY );
				
				this.gameObject.transform.localPosition			= new Vector3( this.gameObject.transform.localPosition.x, 0.0f, this.gameObject.transform.localPosition.z );
			}
		}
	}

	public void Init_Popup( GameObject mParentObj ) {
		if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
			m_LargeBoard[0].SetDimensions( 560, 712 );
			m_LargeBoard[1].SetDimensions(  50, 712 );
			m_LargeBoard[2].SetDimensions(  50, 712 );
			
			m_InBoard[0].SetDimensions( 557, 468 );
			m_InBoard[1].SetDimensions(  36, 468 );
			m_InBoard[2].SetDimensions(  36, 468 );

			m_RankListPanel.baseClipRegion					= new Vector4( m_RankListPanel.baseClipRegion.x, m_RankListPanel.baseClipRegion.y, 610, 460 );
			float fY										=  m_RankListPanel.transform.localPosition.y - 80f;
			m_RankListPanel.clipOffset						= new Vector2( 0, -fY );
			
			this.gameObject.transform.localPosition			= new Vector3( this.gameObject.transform.localPosition.x, -165.0f, this.gameObject.transform.localPosition.z );
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
			m_LargeBoard[0].SetDimensions( 560, 1032 );
			m_LargeBoard[1].SetDimensions(  50, 1032 );
			m_LargeBoard[2].SetDimensions(  50, 1032 );
			
			m_InBoard[0].SetDimensions( 557, 788 );
			m_InBoard[1].SetDimensions(  36, 788 );
			m_InBoard[2].SetDimensions(  36, 788 );

			m_RankListPanel.baseClipRegion					= new Vector4( m_RankListPanel.baseClipRegion.x, m_RankListPanel.baseClipRegion.y, 610, 780 );
			float fY										=  m_RankListPanel.transform.localPosition.y + 80f;
			m_RankListPanel.clipOffset						= new Vector2( 0, -fY );
			
			this.gameObject.transform.localPosition			= new Vector3( this.gameObject.transform.localPosition.x, 0.0f, this.gameObject.transform.localPosition.z );
		}

		m_ParentObj							= mParentObj;

		// Create Rank Item
		StartCoroutine( Create_Item() );

		// Set after the layout is applied, so Update's orientation checks start from a popup that
		// is already laid out.
		m_bInitPopup						= true;
	}

	/// <summary>
	/// Every loop iteration runs before the single yield, so all items are created in the
	/// coroutine's first step; the yield only ends it.
	/// </summary>
	IEnumerator Create_Item() {
		int		iCount							= 0;
		foreach( mst_FriendInfo info in Singleton< MyInfo >.Instance.FriendData.Values ) {
			// Item Component 가져오기
			m_RankListItem[iCount] = Instantiate( Prefab_RankListItem, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
			// Item 부모 설정
			m_RankListItem[iCount].transform.parent		= m_RankGird.transform;
			// After reparenting, local scale is forced to 1 so each item keeps the prefab's size
			// inside the grid, whatever the grid's own scale.
			m_RankListItem[iCount].transform.localScale	= new Vector3( 1, 1, 1 );

			// Init Item
			m_RankListItem[iCount].GetComponent< CRankListItemManager >().Init_Item( info );

			// The index advances once per friend; the array length set in Awake has to cover every
			// entry enumerated here.
			iCount++;
		}

		yield return null;
	}
}
