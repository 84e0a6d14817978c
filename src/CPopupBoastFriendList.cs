/*
 * Shows the Kakao friends who have played, so the player can pick one to boast to. Init_Popup sets
 * the fixed texts, hides the no-friend notice when the friend list has entries, and slides the
 * board in; when that tween ends it calls Create_FriendList, which loads the scroller once and
 * leaves out the player's own channel ID. The scroller's itemSelected callback records the chosen
 * cell, and Set_DontBoastFriend and Reset_FriendList act on that cell. Closing slides the board
 * out and then asks CMainSceneManager to destroy the popup.
 */
using UnityEngine;
using EnhancedUI;
using LitJson;
using System.Collections.Generic;

public class CPopupBoastFriendList : CBasePopup
{
	public EnhancedScroller verticalScrollerFriendList;

	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextNoFriend;
	public GameObject	m_ObjNoFriend;
	public UGUI_CustomText m_UITextFriendKakao;

	/// <summary>
	/// Set after the first load, so the scroller is filled only once even if Create_FriendList runs
	/// again.
	/// </summary>
	private bool already_List = false;
	/// <summary>
	/// Holds the cell picked last; it is replaced on each selection.
	/// </summary>
	private CBoastFriendList _SelectFriend = new CBoastFriendList();

	#region Inherit Function
	public override void OnInit ()
	{
		
	}
	public override void OnRenewal ()
	{
		
	}
	public override void Callback_ClosePopup ()
	{
		
	}
	public override void OnScreenChange( emOrientation type )
	{
		
	}
	#endregion

	private void Start()
	{
		verticalScrollerFriendList.itemSelected = new EnhancedUI.ItemSelectedDelegate( VerticalItemFriendSelected );
	}
	
	private void VerticalItemFriendSelected (EnhancedUI.ListItemBase listItemBase)
	{
		// The as cast leaves _SelectFriend null if the selected item is not a CBoastFriendList.
		CBoastFriendList buttoncell = listItemBase as CBoastFriendList;

		_SelectFriend = buttoncell;
	}
	
	private void LoadDataFriend ( int itemCount) 
	{
		if( already_List != true )
		{
			// The player's own channel ID, used to leave the player out of the list.
			string MyKakaoID = CFileManger.Instance.mcd_MyKakaoInfo.strChannel_ID;
			
			List<object> listTemp = new List<object>();
			// Example: four played-friend entries, one of which matches the player's ID, give
			// three rows.
			for( int i=0; i<itemCount; ++i )
			{
				if( MyKakaoID.Equals( CFileManger.Instance.ListKakaoPlayedFriendInfo[i].strChannel_ID ) )
				{
					continue;	
				}
				listTemp.Add( (CFileManger.Instance.ListKakaoPlayedFriendInfo[i] as object) );	
			}
			verticalScrollerFriendList.Reload( listTemp, 140f, 0f );
			already_List = true;
		}
	}


	public void Set_DontBoastFriend()
	{
		_SelectFriend.Change_BoastButton();
	}

	public void Reset_FriendList()
	{
		// Finds the list entry whose channel ID matches the selected cell; if none matches,
		// nothing changes.
		CFileManger.mcd_KakaoUserInfo Userinfo = CFileManger.Instance.ListKakaoPlayedFriendInfo.Find( data => data.strChannel_ID.Equals( _SelectFriend.data.strChannel_ID ) );
		if( Userinfo == null )
			return;

		// Marks the shared list entry as able to boast again before refreshing the cell with it.
		Userinfo.iPossible_Boast = 1;
		_SelectFriend.Reset_UserInfo( Userinfo );
	}


	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}

	public void Init_Popup()
	{
		_objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
		
		// These calls pass literal text first and the label second, the reverse of the key-based
		// calls in CPopupBoast.
		CLocalizeManager.LocalizeLabel( "자랑하기", m_UITextTitle );
		
		CLocalizeManager.LocalizeLabel( "자랑할 친구가 없어요~", m_UITextNoFriend );
		
		CLocalizeManager.LocalizeLabel( "친구에게 카카오톡으로 메세지가 전송됩니다.", m_UITextFriendKakao );
		
		// The no-friend notice is hidden only when the list has entries; with an empty list it
		// keeps its scene state.
		if( CFileManger.Instance.ListKakaoPlayedFriendInfo.Count > 0 )
		{
			m_ObjNoFriend.SetActive( false );
		}
		Move_LargeBoard( false );
	}

	private void Create_FriendList()
	{
		LoadDataFriend(CFileManger.Instance.ListKakaoPlayedFriendInfo.Count);
	}
	
	private void Destroy_Popup()
	{
		CMainSceneManager.Instance.Destroy_PopupBoastFriendList();
	}

	public void Move_LargeBoard( bool isClose )
	{
		if( isClose == false )
		{
			transform.localPosition = Vector3.zero;
			
			TweenPosition ani = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				ani = _objMainBoard.AddComponent<TweenPosition>();
			}
			else{
				ani = _objMainBoard.GetComponent<TweenPosition>();
			}
			ani.ResetToBeginning();
			ani.from = new Vector3(-1500f, 0f, 0f);
			ani.to = new Vector3(0, 0, 0);
			ani.duration = 0.5f;
			ani.ignoreTimeScale = false;
			ani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0,0), new Keyframe(0.7f, 1.05f, 0,0), new Keyframe(1f, 1f, 0,0)} );
			
			EventDelegate ed = new EventDelegate();
			// Ties list loading to the end of the slide-in, so the scroller is filled only after
			// the board has arrived.
			ed.Set(this.gameObject.GetComponent<CPopupBoastFriendList>(), "Create_FriendList");
			ani.SetOnFinished(ed);
			
			ani.Play();
		}
		else
		{
			TweenPosition ani = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				ani = _objMainBoard.AddComponent<TweenPosition>();
			}
			else{
				ani = _objMainBoard.GetComponent<TweenPosition>();
			}
			ani.ResetToBeginning();
			ani.from = new Vector3(-1500f, 0f, 0f);
			ani.to = new Vector3(0, 0, 0);
			ani.duration = 0.5f;
			ani.ignoreTimeScale = false;
			ani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f, 0,0), new Keyframe(0.3f, 1.05f, 0,0), new Keyframe(1f, 0f, 0,0) });
			EventDelegate ed = new EventDelegate();
			// Destroy_Popup is found by name and runs when the slide-out ends.
			ed.Set(this.gameObject.GetComponent<CPopupBoastFriendList>(), "Destroy_Popup");
			ani.SetOnFinished(ed);
			
			ani.Play();
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}

	}

}
