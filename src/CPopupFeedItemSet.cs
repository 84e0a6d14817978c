/*
 * Shows one item slot that either scrolls moving icons or stops on a single item sprite. SpinStart
 * puts the stop sprite back above the slot and shows the moving part. SpinStop picks a sprite from
 * a combined 1-based index, hides the moving part and tweens the stop sprite down to the origin.
 * Start fills the stop sprite with a random entry from the first six of the feed item list.
 */
using UnityEngine;

public class CPopupFeedItemSet : MonoBehaviour
{
	public GameObject	m_objMoveItem;
	public UISprite		m_sprNMoveItem;

	public GameObject	m_objStopItem;
	public UISprite		m_sprNStopItem;
	// Use this for initialization

	public void Start()
	{
		SetIcon();
	}

	public void SpinStop( int _index )
	{
		// Combined index: 1 maps to type 501 with index 1, 2–7 to type 502 with index 1–6, and
		// above 7 to type 503 with index minus 7, e.g. 9 gives 503 with index 2.
		if( _index == 1 )
			m_sprNStopItem.spriteName = CMainSceneManager.Instance.GetSpriteNameOfType( 501 , _index );
		else if( _index <= 7 )
			m_sprNStopItem.spriteName = CMainSceneManager.Instance.GetSpriteNameOfType( 502 , _index - 1 );
		else
			m_sprNStopItem.spriteName = CMainSceneManager.Instance.GetSpriteNameOfType( 503 , _index - 7 );
		IconResizing( _index );
		m_objMoveItem.SetActive( false );
		m_objStopItem.SetActive( true );

		TweenPosition cTween = TweenPosition.Begin( m_objStopItem , 0.15f , Vector3.zero );
	}

	public void SpinStart()
	{
		// Puts the stop sprite 150 above the slot, so SpinStop's 0.15 s tween drops it into place.
		m_objStopItem.transform.localPosition = new Vector3( 5, 150, 0);
		m_objStopItem.SetActive( false );
		m_objMoveItem.SetActive( true );
	}

	private void SetIcon()
	{
		int iPath = Random.Range( 0 , 6 );
		m_sprNStopItem.spriteName = CMainSceneManager.Instance.GetSpriteNameOfType( CFileManger.Instance.listFriendFeedItem[iPath].iItem_index , CFileManger.Instance.listFriendFeedItem[iPath].iDressIndex );

		int num_parts = 0;
		
		// Converts type and dress index back to the combined index that SpinStop uses, so
		// IconResizing scales both paths alike; e.g. 502 with dress 5 gives 6, and an unknown type
		// gives 0 and full scale.
		switch (CFileManger.Instance.listFriendFeedItem[iPath].iItem_index)
		{
		case 501 :
			num_parts = 1;
			break;
			
		case 502 :
			num_parts = 1 + CFileManger.Instance.listFriendFeedItem[iPath].iDressIndex;
			break;
			
		case 503 :
			num_parts = 7 + CFileManger.Instance.listFriendFeedItem[iPath].iDressIndex;
			break;
		default:
			num_parts = 0;
			break;
		}
		
		IconResizing( num_parts );
	}

	private void IconResizing(int _index)
	{
		// Resets to the atlas sprite's native size before scaling, since the sprite name has just
		// changed.
		m_sprNStopItem.SetDimensions (m_sprNStopItem.GetAtlasSprite().width , m_sprNStopItem.GetAtlasSprite().height);
		
		switch (_index)
		{
		case 6 :
		case 7 :
			m_sprNStopItem.transform.localScale = new Vector3 (0.85f , 0.85f);
			break;
		case 12 :
		case 13 :
			m_sprNStopItem.transform.localScale = new Vector3 (0.7f , 0.7f);
			break;
		default :
			m_sprNStopItem.transform.localScale = new Vector3 (1.0f , 1.0f);
			break;
		}
		
	}
}
