/*
 * Shows a grade-change popup. Init_Popup sets the frame sprite and grade name, fills up to three
 * reward rows when the grade went up or a no-reward line when it went down, sets the player's
 * picture, then slides the board in. The slide-in tween's finish callback runs Start_Effect, which
 * plays the effect animations only for a grade increase. The picture comes from the player's own
 * entry in the played-friends list: its texture if it has one, else a saved file or the profile
 * URL. Closing slides the board out, and the tween's callback asks the main scene manager to
 * destroy the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CPopupMyGrade : CBasePopup
{
	public RawImage m_RawUserImage;

	public UGUI_CustomText m_UITextTitle;

	public PackerSpriteChanger m_PSCFrame, m_PSCFrame2;
	public UGUI_CustomText m_UITextGradeName;
	public UGUI_CustomText m_UITextBoardTitle1, m_UITextDesc1_1, m_UITextDesc1_2, m_UITextDesc2_1, m_UITextDesc2_2, m_UITextDesc3_1, m_UITextDesc3_2;

	/// <summary>
	/// Needs at least five entries: CorStart_Effect plays indexes 0–2 together and 3–4 half a
	/// second later.
	/// </summary>
	public SkeletonAnimation[] m_SkeEffect;

	private CFileManger.mcd_FacebookUserInfo m_UserInfo;

	/// <summary>
	/// True when the grade went up. Init_Popup sets it, and Start_Effect reads it once the slide-in
	/// finishes.
	/// </summary>
	private bool _bUp;

	#region Override BasePopup Method
	//오버라이드 메소드
	public override void OnInit()
	{
		
	}
	public override void OnRenewal()
	{
		
	}
	public override void Callback_ClosePopup()
	{
		
	}
	public override void OnScreenChange(emOrientation type)
	{
	}
	#endregion

	private void OnDestroy()
	{
		// Stops FriendPicture and CorStart_Effect so they don't keep running after the popup is
		// gone.
		StopAllCoroutines();
		m_PSCFrame = null;
		m_PSCFrame2 = null;

		m_UITextGradeName = null;
		m_UITextBoardTitle1 = null;
		m_UITextDesc1_1 = null;
		m_UITextDesc1_2 = null;
		m_UITextDesc2_1 = null;
		m_UITextDesc2_2 = null;
		m_UITextDesc3_1 = null;
		m_UITextDesc3_2 = null;
	}

	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}
    private void Destroy_Popup()
    {
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMyGrade();
    }

	/// <summary>
	/// Runs as the slide-in tween's finish callback. A grade drop gets no effects.
	/// </summary>
	private void Start_Effect()
	{
		if(_bUp)
			StartCoroutine(CorStart_Effect());
	}

	private IEnumerator CorStart_Effect()
	{
		m_SkeEffect[0].state.SetAnimation(0, "effect", false);
		m_SkeEffect[1].state.SetAnimation(0, "effect", false);
		m_SkeEffect[2].state.SetAnimation(0, "effect", false);
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Gift);
		// The second pair of effects starts half a second after the first, measured in scaled game
		// time.
		yield return new WaitForSeconds(0.5f);
		m_SkeEffect[3].state.SetAnimation(0, "effect", false);
		m_SkeEffect[4].state.SetAnimation(0, "effect", false);
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)   //큰배경 나오기
		{
			if (_objMainBoard != null)
			{
				transform.localPosition = Vector3.zero;
				
				TweenPosition TP = null;

				if (_objMainBoard.GetComponent<TweenPosition>() == null) TP = _objMainBoard.AddComponent<TweenPosition>();
				else TP = _objMainBoard.GetComponent<TweenPosition>();

				TP.ResetToBeginning();
				TP.from = new Vector3(0, 2000, 0);
				TP.to = new Vector3(0, 0, 0);
				TP.duration = 0.5f;
				TP.ignoreTimeScale = false;
				// The board overshoots to y = 2000 + 1.05 × (0 − 2000) = −100 at 0.7 of the time,
				// then rests at 0.
				TP.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
				///Callback 함수 설정.
				EventDelegate _onFinished = new EventDelegate();

				// Bound by method name, so Start_Effect must keep its name for the effects to
				// play.
				_onFinished.Set(gameObject.GetComponent<CPopupMyGrade>(), "Start_Effect");

				TP.SetOnFinished(_onFinished);

				TP.Play();
			}

		
		
		}
		else  //큰배경 사라지기
		{
		  if (_objMainBoard != null)
			{
				TweenPosition TP = null;

				if (_objMainBoard.GetComponent<TweenPosition>() == null) TP = _objMainBoard.AddComponent<TweenPosition>();
				else TP = _objMainBoard.GetComponent<TweenPosition>();

				TP.ResetToBeginning();
				TP.from = new Vector3(0, -2000, 0);
				TP.to = new Vector3(0, 0, 0);
				TP.duration = 0.5f;
				TP.ignoreTimeScale = false;

				// The board starts at 0, rises to y = 100 at 0.3 of the time, then ends at −2000,
				// below the screen.
				TP.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
				///Callback 함수 설정.
				EventDelegate _onFinished = new EventDelegate();

				_onFinished.Set(gameObject.GetComponent<CPopupMyGrade>(), "Destroy_Popup");

				TP.SetOnFinished(_onFinished);

				TP.Play();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			}
		}
	}

	/// <summary>
	/// 팝업 초기화
	/// </summary>
	public void Init_Popup(bool bUp)
	{
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);

		_bUp = bUp;

		// Finds the player's own entry among played friends by channel ID. Its texture and profile
		// URL drive the picture set further down.
		CFileManger.mcd_FacebookUserInfo FacebookInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(data => data.strChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID));
		m_UserInfo = FacebookInfo;

		int nGradeID = SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID;

		// A grade ID of 0 or less falls back to grade 100's frame and name. Grade 3, for example,
		// uses sprite frame_3.
		if (nGradeID > 0)
		{
			m_PSCFrame.SetSprite("frame_"+ nGradeID);
			m_PSCFrame2.SetSprite("frame_"+ nGradeID);
			CLocalizeManager.LocalizeLabel(Singleton<MyInfo>.Instance.GetGradeName(nGradeID), m_UITextGradeName);
		}
		else
		{
			m_PSCFrame.SetSprite("frame_" + 100);
			m_PSCFrame2.SetSprite("frame_" + 100);
			CLocalizeManager.LocalizeLabel(Singleton<MyInfo>.Instance.GetGradeName(100), m_UITextGradeName);
		}
		if(bUp)
		{
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_RankingMyGrade_Up");

			// The list is zero-based and grade IDs are not, so grade 3 reads element 2.
			CFileManger.mcd_GradeInfo GradeInfo = SingletonNotCreate<CFileManger>.Instance.ListGradeInfo[nGradeID - 1];

			
			CLocalizeManager.LocalizeLabel(m_UITextBoardTitle1, "ID_RankingRewardConfirm_BoardTitle2");

		

			string strItemCountText1 = string.Empty;
			string strItemTypeText1 = string.Empty;

			string strItemCountText2 = string.Empty;
			string strItemTypeText2 = string.Empty;

			string strItemCountText3 = string.Empty;
			string strItemTypeText3 = string.Empty;

			// Clears all six reward labels so rows without an item stay blank.
			m_UITextDesc1_1.mText = string.Empty;
			m_UITextDesc1_2.mText = string.Empty;
			m_UITextDesc2_1.mText = string.Empty;
			m_UITextDesc2_2.mText = string.Empty;
			m_UITextDesc3_1.mText = string.Empty;
			m_UITextDesc3_2.mText = string.Empty;

			// Counts the non-empty reward slots to pick a layout: a single reward is centred in
			// row 2, otherwise each slot keeps its own row.
			int nItemCount = 0;
			if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item1))
				nItemCount++;
			if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item2))
				nItemCount++;
			if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item3))
				nItemCount++;

			if(nItemCount == 1)
			{
				// Only one of these three blocks can run, since exactly one slot is set. A reward
				// only in slot 3, for example, still lands in row 2.
				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item1))
				{

					// The text is the item name, a space and the count, so item Gem with count 5
					// gives "Gem 5", which fills the item format key.
					strItemCountText2 = GradeInfo.strGrade_Item1 + " " + GradeInfo.iGrade_ItemCount1;

					// Types 1 and 2 pick a localized type name. Any other type leaves the type
					// text empty.
					if (GradeInfo.iGrade_ItemType1 == 1)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType1 == 2)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItemCountText2);
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemTypeText2);
				}

				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item2))
				{

					strItemCountText2 = GradeInfo.strGrade_Item2 + " " + GradeInfo.iGrade_ItemCount2;

					if (GradeInfo.iGrade_ItemType2 == 1)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType2 == 2)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItemCountText2);
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemTypeText2);
				}

				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item3))
				{

					strItemCountText2 = GradeInfo.strGrade_Item3 + " " + GradeInfo.iGrade_ItemCount3;

					if (GradeInfo.iGrade_ItemType3 == 1)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType3 == 2)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItemCountText2);
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemTypeText2);
				}
			}
			else
			{
				// Two or three rewards: slot n goes to row n, so with slots 1 and 3 set the middle
				// row stays blank.
				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item1))
				{

					strItemCountText1 = GradeInfo.strGrade_Item1 + " " + GradeInfo.iGrade_ItemCount1;

					if (GradeInfo.iGrade_ItemType1 == 1)
					{
						strItemTypeText1 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType1 == 2)
					{
						strItemTypeText1 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc1_1, "ID_RankingRewardConfirm_Item", strItemCountText1);
					CLocalizeManager.LocalizeLabel(m_UITextDesc1_2, "ID_GradeItemType_Type1", strItemTypeText1);
				}

				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item2))
				{

					strItemCountText2 = GradeInfo.strGrade_Item2 + " " + GradeInfo.iGrade_ItemCount2;

					if (GradeInfo.iGrade_ItemType2 == 1)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType2 == 2)
					{
						strItemTypeText2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItemCountText2);
					CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemTypeText2);
				}



				if (!string.IsNullOrEmpty(GradeInfo.strGrade_Item3))
				{
					strItemCountText3 = GradeInfo.strGrade_Item3 + " " + GradeInfo.iGrade_ItemCount3;
					if (GradeInfo.iGrade_ItemType3 == 1)
					{
						strItemTypeText3 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
					}
					else if (GradeInfo.iGrade_ItemType3 == 2)
					{
						strItemTypeText3 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
					}
					CLocalizeManager.LocalizeLabel(m_UITextDesc3_1, "ID_RankingRewardConfirm_Item", strItemCountText3);
					CLocalizeManager.LocalizeLabel(m_UITextDesc3_2, "ID_GradeItemType_Type1", strItemTypeText3);
				}
			}
		}
		else
		{
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_RankingMyGrade_Down");

			m_UITextDesc1_1.mText = string.Empty;
			m_UITextDesc1_2.mText = string.Empty;
			m_UITextDesc2_1.mText = string.Empty;
			m_UITextDesc2_2.mText = string.Empty;
			m_UITextDesc3_1.mText = string.Empty;
			m_UITextDesc3_2.mText = string.Empty;

			// A grade drop shows only the no-reward text, in row 2, moved to x = 80.
			CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_MyGrade_NoReward");
			m_UITextDesc2_1.transform.localPosition = new Vector3(80.0f, 0.0f, 0.0f);
		}

		// A texture the player's entry already holds is reused. A profile URL of "-1" means there
		// is no picture, so the image is hidden.
		if (m_UserInfo.TextureFriend != null)//이미지 있다.
		{
			m_RawUserImage.texture = m_UserInfo.TextureFriend;
		}
		else   //이미지 없다
		{
			if (!m_UserInfo.strProfile_URL.Equals("-1"))
			{
				StartCoroutine(FriendPicture());
			}
			else
			{
				m_RawUserImage.gameObject.SetActive(false);
			}
		}

		Move_LargeBoard(false);
	}

	private IEnumerator FriendPicture()
	{
		// Repeats the "-1" check and also treats an empty URL as having no picture.
		if (m_UserInfo.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(m_UserInfo.strProfile_URL))
		{
			m_RawUserImage.gameObject.SetActive(false);
			yield break;
		}

		string strDir = CPathManger.getBasePath() + "/";

		string TempsavePath = m_UserInfo.strProfile_URL;

		// The file name joins the channel ID with the MD5 hash of the profile URL, so a changed
		// URL maps to a different file.
		string savePath = CPathManger.getBasePath() + "/" + m_UserInfo.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath) + ".jpg";
		if (!File.Exists(savePath))
		{

			string urlPath = m_UserInfo.strProfile_URL;

			WWW www = new WWW(urlPath);

			float fCurrectTime = 0;

			// Gives up after more than 8 seconds of added-up frame time and hides the image.
			while (!www.isDone)
			{
				fCurrectTime += Time.deltaTime;
				if (fCurrectTime > 8)
				{
					m_RawUserImage.gameObject.SetActive(false);
					yield break;
				}
				yield return 0;
			}

			if (www.isDone)
			{
				if (www.error == null)
				{
					// The 128×128 size is only a starting size: LoadImageIntoTexture replaces it
					// with the downloaded image's size.
					Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
					www.LoadImageIntoTexture(img);
					if (!MyUtil.isErrorImage(img))
					{
						try
						{
							// Keeps the texture on the user info as well as showing it.
							m_UserInfo.TextureFriend = img;
							m_RawUserImage.texture = m_UserInfo.TextureFriend;
						}
						catch (Exception e)
						{
							UnityEngine.Debug.LogError("Exception : " + e);
							m_RawUserImage.gameObject.SetActive(false);
						}
					}
					else
					{
						m_RawUserImage.gameObject.SetActive(false);
					}
					img = null;
				}
				else
				{
					m_RawUserImage.gameObject.SetActive(false);
				}
			}
			else
			{
				m_RawUserImage.gameObject.SetActive(false);
			}
		}
		else
		{
			WWW www = new WWW("file://" + savePath);
			yield return www;
			if (www.isDone)
			{
				if (www.error == null)
				{
					Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
					tex.LoadImage(www.bytes);
					m_UserInfo.TextureFriend = tex;
					m_RawUserImage.texture = m_UserInfo.TextureFriend;
				}
				else
				{
					m_RawUserImage.gameObject.SetActive(false);
				}
			}
			else
			{
				m_RawUserImage.gameObject.SetActive(false);
			}
		}
	}

}
