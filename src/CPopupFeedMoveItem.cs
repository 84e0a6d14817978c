/*
 * Scrolls an icon down four units per second; once it reaches y -218 it jumps back to y 654 with a
 * new random sprite from the first six feed items.
 */
using UnityEngine;


public class CPopupFeedMoveItem : MonoBehaviour {
	public UISprite	 m_sprNIcon;

	private int _nSpeed = 4;

	private void Start()
	{
		SetIcon();
	}

	void Update ()
	{
		transform.Translate( Vector3.down * Time.deltaTime * _nSpeed );
		if( transform.localPosition.y <= -218)
		{
			SetIcon();
			transform.localPosition = new Vector3( 0.0f, 654.0f, 0.0f );
		}
	}

	private void SetIcon()
	{
		int iPath = Random.Range( 0 , 6 );
		
		m_sprNIcon.spriteName = CMainSceneManager.Instance.GetSpriteNameOfTypeRotation( CFileManger.Instance.listFriendFeedItem[iPath].iItem_index , CFileManger.Instance.listFriendFeedItem[iPath].iDressIndex );
	}
}
