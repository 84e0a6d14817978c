/*
 * Shows a snapshot reward pop-up. InitPopup fills the labels, picks the item icon and count from
 * MyInfo's snapshot reward fields, scales the board for the current orientation, and bounces it in
 * from 0.6 scale. Update rescales the board to 0.8 in landscape and 1 in portrait whenever the
 * screen orientation changes. Pressing the object named Button_Ok shrinks the board back to 0.6
 * over 0.1 seconds and destroys the whole pop-up when that tween ends.
 */
using UnityEngine;

public class CPopupSnapShotRewardManager : MonoBehaviour
{
	public GameObject m_ScaleBoard;

	public GameObject m_MainBoard;

	public GameObject m_ItemBoard1;

	public UILabelShadow m_LabelShadowTitle;

	public UILabelShadow m_LabelButtonText;

	public UILabel m_LabelText;

	public UILabel m_LabelCountText;

	public UISprite _spriteCongratulations;

	public UISprite m_sprItem;

	/// <summary>
	/// Last orientation seen, so Update rescales only when the orientation changes rather than on
	/// every frame.
	/// </summary>
	private ScreenOrientation PreOrientation;

	private void Awake()
	{
		PreOrientation = Screen.orientation;
	}

	private void OnDestroy()
	{
		m_ItemBoard1 = null;
		m_LabelButtonText = null;
		m_LabelText = null;
		m_sprItem = null;
		m_ScaleBoard = null;
		m_MainBoard = null;
		m_LabelShadowTitle = null;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (PreOrientation != Screen.orientation)
		{
			PreOrientation = Screen.orientation;
			if (CUtil.GetOrientationType() == emOrientation.LandscapView)
			{
				m_ScaleBoard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
			{
				m_ScaleBoard.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	private void Click_Button(GameObject mObj)
	{
		if (mObj.name.Equals("Button_Ok"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
			Move_LargeBoard(true);
		}
	}

	private void Destroy_Popup()
	{
		Object.Destroy(base.gameObject);
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenScale.Begin(m_MainBoard, 0.5f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.BounceIn;
		}
		else
		{
			TweenScale.Begin(m_MainBoard, 0.1f, new Vector3(0.6f, 0.6f, 0.6f)).method = UITweener.Method.Linear;
			EventDelegate onFinished = new EventDelegate(Destroy_Popup);
			// TweenScale.Begin reuses or adds the tween on m_MainBoard, so this fetches that same
			// tween and sets its finish callback; the pop-up is destroyed only after the
			// 0.1-second shrink completes.
			m_MainBoard.GetComponent<TweenScale>().SetOnFinished(onFinished);
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void InitPopup()
	{
		CLocalizeManager.LocalizeLabelShadow(m_LabelShadowTitle, "ID_PopupReward_Rewarded");
		CLocalizeManager.LocalizeLabelShadow(m_LabelButtonText, "ID_PopupReward_OK");
		CLocalizeManager.LocalizeLabel(m_LabelText, "ID_PopupCostumeReward_CostumeReward");
		CLocalizeManager.LocalizeImage(_spriteCongratulations);
		// Type 501 maps to the ruby sprite and 502 to the gold sprite. Every other value falls
		// through to the heart sprite and also enlarges the count text to font size 70.
		if (Singleton<MyInfo>.Instance.m_nSnapShotRewardItemType == 501)
		{
			m_sprItem.spriteName = "i_ruby_5";
		}
		else if (Singleton<MyInfo>.Instance.m_nSnapShotRewardItemType == 502)
		{
			m_sprItem.spriteName = "i_gold_5";
		}
		else
		{
			m_sprItem.spriteName = "i_heart";
			m_LabelCountText.fontSize = 70;
		}
		m_LabelCountText.text = "x" + Singleton<MyInfo>.Instance.m_nSnapShotRewardItemCount;
		// Matches the widget to the chosen atlas sprite's own width and height, which only works
		// after spriteName has been set above.
		m_sprItem.SetDimensions(m_sprItem.GetAtlasSprite().width, m_sprItem.GetAtlasSprite().height);
		// Starts at 0.6 so the 0.5-second BounceIn in Move_LargeBoard(false) grows it to full
		// size; the close tween returns it to this same scale.
		m_MainBoard.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			m_ScaleBoard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
		{
			m_ScaleBoard.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		m_ItemBoard1.transform.localPosition = new Vector3(0f, -80f, 0f);
		Move_LargeBoard(false);
	}
}
