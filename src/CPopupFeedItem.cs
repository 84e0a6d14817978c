/*
 * One card in the feed-friend popup. It shows a friend's photo, a game-friend sprite or the losing
 * sprite, tracks whether the player has checked it, and plays its own part of the shuffle tweens.
 * CPopupFeedStart must call InitParent first, because ClickFriend reads the parent and the return
 * tweens use the position saved there. ClickFriend reports each check change back through the
 * parent's CheckRemoveFriend. After the shuffle, TouchOn puts the card into result mode, where a
 * checked card picks the final friend instead of being excluded.
 */
using UnityEngine;

public class CPopupFeedItem : MonoBehaviour
{
	public UITexture	m_texNUserPhoto;
	public UISprite		m_sprNGameFriend;
	public GameObject 	m_objPhotoBoard;
	public UISprite		m_sprNCard;
	public GameObject	m_objLoading;
	public GameObject	m_objCheck;

	private CPopupFeedStart _cParent;
	private bool _bCheck = false;
	private bool _bLose = false;
	private bool _bGameFriend = false;
	private bool _bTouch = false;

	private int _nIndex = 0;

	private bool _bFeedResult = false;
	/// <summary>
	/// True once TouchOn has run, meaning the shuffle is over and a check now selects rather than
	/// excludes; the parent reads it to choose the button mode.
	/// </summary>
	public bool m_bFeedResult
	{
		get
		{
			return _bFeedResult;
		}
	}

	private Vector3 _vecStartPosition;

	public void InitParent( CPopupFeedStart cParent , int nIndex )
	{
		_bTouch = true;
		_bCheck = false;
		_bLose = false;
		_bFeedResult = false;
		_bGameFriend = false;
		_cParent = cParent;
		_nIndex = nIndex;
		// Saved so AniGoToStart and AniGoToStart2 can bring the card back to its own slot after
		// the shuffle.
		_vecStartPosition = transform.localPosition;
	}

	public void SetTexture( int nIndex )
	{
		if ( m_objCheck != null )
		{
			m_objCheck.SetActive( false );
		}

		m_sprNGameFriend.gameObject.SetActive( false );
		m_objPhotoBoard.SetActive( true );
		// nIndex indexes the shared friend list, not the card array; after SelectFeedFriend the
		// two can differ.
		m_texNUserPhoto.mainTexture = CMainSceneManager.Instance.m_listSelectFeedFriend[ nIndex ].TextureFriend;
		m_objLoading.SetActive( false );
	}

	public void SetGameFriend( int nIndex )
	{
		if ( m_objCheck != null )
		{
			m_objCheck.SetActive( false );
		}

		// Clearing the texture matters because CardOn shows the sprite instead of the photo board
		// whenever mainTexture is null.
		m_texNUserPhoto.mainTexture = null;
		m_objPhotoBoard.SetActive( false );
		m_sprNGameFriend.gameObject.SetActive( true );
		// The sprite name comes from the friend's iDB_Num, e.g. 2 gives c_feed_friend_2.
		m_sprNGameFriend.spriteName = "c_feed_friend_" + nIndex;
		_bGameFriend = true;
	}

	public void SetLose()
	{
		if ( m_objCheck != null )
		{
			m_objCheck.SetActive( false );
		}

		m_texNUserPhoto.mainTexture = null;
		m_objPhotoBoard.SetActive( false );
		m_sprNGameFriend.gameObject.SetActive( true );
		m_sprNGameFriend.spriteName = "c_mamon_1";
		// This flag, like _bGameFriend, makes ClickFriend refuse checks until TouchOn clears it.
		_bLose = true;
	}

	public void TextureLoadFailed()
	{
		if ( m_objCheck != null )
		{
			m_objCheck.SetActive( false );
		}

		// With a null texture, CardOn later shows the sprite side rather than the photo board.
		m_texNUserPhoto.mainTexture = null;
		m_objLoading.SetActive( false );
	}


	public void ClickFriend()
	{
		if ( !_bTouch )
		{
			return;
		}

		// In result mode only one card can be checked: while any index is in the parent's list,
		// unchecked cards ignore taps, so only the checked card can be unchecked.
		if ( _bFeedResult && _cParent.m_nListCount > 0 && _bCheck == false )
		{
			return;
		}

		// Losing and game-friend cards can't be excluded before the shuffle; TouchOn clears both
		// flags, so afterwards every card can be picked.
		if ( _bLose || _bGameFriend )
		{
			m_objCheck.SetActive( false );
			_bCheck = false;
			return;
		}

		if ( _bCheck == false )
		{
			// The parent keeps the list of checked indices and switches the button label and state
			// from it.
			_cParent.CheckRemoveFriend( true , _nIndex );
			m_objCheck.SetActive( true );
			_bCheck = true;
		}
		else
		{
			_cParent.CheckRemoveFriend( false , _nIndex );
			m_objCheck.SetActive( false );
			_bCheck = false;
		}
	}

	public void TouchOff()
	{
		_bTouch = false;
	}

	public void TouchOn()
	{
		_bTouch = true;
		_bLose = false;
		_bGameFriend = false;
		_bFeedResult = true;
		// Turns the checkmark 180 degrees about Y and re-centres it on the card for result mode.
		m_objCheck.transform.localEulerAngles = new Vector3( 0 , 180 , 0 );
		m_objCheck.transform.localPosition = Vector3.zero;
	}

	public void CardOff()
	{
		m_objPhotoBoard.SetActive( false );
		m_sprNGameFriend.gameObject.SetActive( false );
		// Shows only the card back, hiding both the photo and the sprite.
		m_sprNCard.spriteName = "bg_feed_card_back";
	}

	public void CardOn()
	{
		m_objCheck.SetActive( false );

		// The face shown is chosen by whether a photo texture was set: no texture shows the
		// sprite.
		if ( m_texNUserPhoto.mainTexture == null )
		{
			m_sprNGameFriend.gameObject.SetActive( true );
		}
		else
		{
			m_objPhotoBoard.SetActive( true );
		}

		m_sprNCard.spriteName = "bg_feed_card_front";
	}

	/// <summary>
	/// 카드 섞기 진행중 중앙으로 이동하는 것
	/// </summary>
	public void AniGoToCenter2()
	{
		// Second half of the gather: moves to the centre over half of the parent's m_fAniPlayTime,
		// 0.05 s with the default 0.1. Begin reuses the card's TweenPosition, so the callback set
		// by AniGoToCenter is cleared here; otherwise finishing would call this method again.
		TweenPosition cTween = TweenPosition.Begin( gameObject , _cParent.m_fAniPlayTime * 0.5f , Vector3.zero );
		cTween.method = UITweener.Method.EaseInOut;
		cTween.callWhenFinished = null;
	}

	/// <summary>
	/// 카드 섞기 가운데 까지 오는 것
	/// </summary>
	public void AniGoToCenter()
	{
		// First pushes the card 15% further out from the centre, e.g. (100, 50) becomes (115,
		// 57.5), then chains to AniGoToCenter2 by name through eventReceiver.
		TweenPosition cTween = TweenPosition.Begin( gameObject , 0.2f , transform.localPosition * 1.15f );
		cTween.method = UITweener.Method.EaseOut;
		cTween.eventReceiver = gameObject;
		cTween.callWhenFinished = "AniGoToCenter2";
	}

	/// <summary>
	/// 가운데 까지 온후 Andromeda 로 가는 에니
	/// </summary>
	public void AniGotoAndromeda()
	{
		// Height 1000 is the point the cards fly up to; AniGoToStart drops them back from the same
		// height.
		Vector3 vecTo = new Vector3( 0 , 1000 , 0 );

		m_sprNCard.spriteName = "bg_feed_card_back_blur";
		TweenPosition cTween = TweenPosition.Begin( gameObject , 0.2f , vecTo );

		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.FeedCardOpen );
	}

	public void AniGoToStart()
	{
		// The card jumps to height 1000 above its slot, tweens to 20 units above the slot in 0.1
		// s, and then AniGoToStart2 settles it in place.
		transform.localPosition = new Vector3( _vecStartPosition.x , 1000 , 0);

		Vector3 vecTo = _vecStartPosition;
		vecTo.y += 20;

		TweenPosition cTween = TweenPosition.Begin( gameObject , 0.1f , vecTo );
		cTween.eventReceiver = gameObject;
		cTween.callWhenFinished = "AniGoToStart2";

		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.FeedCardOpen );
	}

	public void AniGoToStart2()
	{
		// CardOff shows the back, so each card lands face down after the shuffle.
		CardOff();

		TweenPosition cTween = TweenPosition.Begin( gameObject , 0.2f , _vecStartPosition );
		cTween.method = UITweener.Method.EaseOut;
		cTween.callWhenFinished = null;

	}
}
