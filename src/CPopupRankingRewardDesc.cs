/*
 * Shows the rewards for one ranking grade in a popup that slides in and out. Init_Popup sets the
 * frame sprites, the grade name and the minimum score. It fills up to three reward lines from that
 * grade's row of the grade table, then slides the main board in. Click_CloseButton slides the
 * board back out. When that tween finishes, Destroy_Popup runs and asks the main scene manager to
 * remove the popup.
 */
using UnityEngine;

public class CPopupRankingRewardDesc : CBasePopup
{

	public PackerSpriteChanger m_PSCFrame;
	public PackerSpriteChanger m_PSCFrame2;

	public UGUI_CustomText m_UITextGradeName;
	public UGUI_CustomText m_UITextBoardTitle1;
	public UGUI_CustomText m_UITextScore;
	public UGUI_CustomText m_UITextBoardTitle2;
	public UGUI_CustomText m_UITextDesc1_1;
	public UGUI_CustomText m_UITextDesc1_2;
	public UGUI_CustomText m_UITextDesc2_1;
	public UGUI_CustomText m_UITextDesc2_2;
	public UGUI_CustomText m_UITextDesc3_1;
	public UGUI_CustomText m_UITextDesc3_2;
	/// <summary>
	/// The base popup hooks are left empty, because all setup happens in Init_Popup.
	/// </summary>
	public override void OnInit()
	{
	}

	public override void OnRenewal()
	{
	}

	public override void Callback_ClosePopup()
    {
    }

	public override void OnScreenChange( emOrientation type )
	{
	}

	/// <summary>
	/// Drops the references to the sprite changers and text labels when Unity destroys the object.
	/// </summary>
	void OnDestroy() 
	{

		m_PSCFrame = null;
		m_PSCFrame2 = null;
		m_UITextGradeName = null;
		m_UITextBoardTitle1 = null;
		m_UITextScore = null;
		m_UITextBoardTitle2 = null;
		m_UITextDesc1_1 = null;
		m_UITextDesc1_2 = null;
		m_UITextDesc2_1 = null;
		m_UITextDesc2_2 = null;
		m_UITextDesc3_1 = null;
		m_UITextDesc3_2 = null;
	}

	/// <summary>
	/// Plays the close sound, then starts the slide-out, which ends the popup's life through
	/// Destroy_Popup.
	/// </summary>
	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

		Move_LargeBoard(true);
	}

	/// <summary>
	/// This is called only by name from the finish delegate that Move_LargeBoard sets. Renaming it
	/// would stop the popup from ever being removed.
	/// </summary>
	void Destroy_Popup() 
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupRankingRewardDesc();
	}


	/// <summary>
	/// Both directions reuse one TweenPosition on the main board, adding it on first use. isClose
	/// false slides the board down from y 2000 to 0. isClose true slides it from 0 down to y -2000
	/// and then destroys the popup.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if( !isClose )
		{
			if( _objMainBoard != null )
			{
				// Centres the popup root, so only the board's own tween decides where the board
				// appears.
				this.transform.localPosition = Vector3.zero;
				
				TweenPosition tweenPosition = null;
				if( _objMainBoard.GetComponent<TweenPosition>() == null )
				{
					tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
				}
				else
				{
					tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
				}
				
				// The tween is reset before it is reconfigured, so a replay starts from the new
				// from value instead of where the last run stopped.
				tweenPosition.ResetToBeginning();
				tweenPosition.from = new Vector3(0, 2000, 0);
				tweenPosition.to = new Vector3(0, 0, 0);
				tweenPosition.duration = 0.5f;
				tweenPosition.ignoreTimeScale = false;
				// The curve reaches 1.05 at 70 percent of the time, so the board overshoots before
				// settling. With from 2000 and to 0, a factor of 1.05 gives y = 2000 - 2000 * 1.05
				// = -100, then the board returns to 0.
				tweenPosition.animationCurve = new AnimationCurve(
					new Keyframe(0f, 0f, 0f, 0f),
					new Keyframe(0.7f, 1.05f, 0f, 0f),
					new Keyframe(1f, 1f, 0f, 0f));
				tweenPosition.Play();
			}
		}
		else
		{
			if( _objMainBoard != null )
			{
				TweenPosition tweenPosition = null;
				if( _objMainBoard.GetComponent<TweenPosition>() == null )
				{
					tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
				}
				else
				{
					tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
				}
				
				tweenPosition.ResetToBeginning();
				tweenPosition.from = new Vector3(0, -2000, 0);
				tweenPosition.to = new Vector3(0, 0, 0);
				tweenPosition.duration = 0.5f;
				tweenPosition.ignoreTimeScale = false;
				// The factor runs from 1 down to 0, so the board starts at 0 and ends at -2000. At
				// 30 percent the factor is 1.05, which gives -2000 + 2000 * 1.05 = 100, a small
				// lift before it drops away.
				tweenPosition.animationCurve = new AnimationCurve(
					new Keyframe(0f, 1f, 0f, 0f),
					new Keyframe(0.3f, 1.05f, 0f, 0f),
					new Keyframe(1f, 0f, 0f, 0f));
				
				EventDelegate eventDelegate = new EventDelegate();
				// The delegate finds Destroy_Popup by its name on this component.
				eventDelegate.Set(this.gameObject.GetComponent<CPopupRankingRewardDesc>(), "Destroy_Popup");

				tweenPosition.SetOnFinished(eventDelegate);
				tweenPosition.Play();

				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			}
		}
	}




	public void Init_Popup(int nGrade)
	{
		// Parks the board at y 2000 so it stays off screen until Move_LargeBoard(false) plays the
		// slide-in.
		_objMainBoard.transform.localPosition = new Vector3(0, 2000, 0);

		//배경
		if(nGrade > 0)
		{
			// A grade above zero picks its own frame; for example, grade 3 uses the sprite
			// frame_3.
			m_PSCFrame.SetSprite("frame_" + nGrade);
			m_PSCFrame2.SetSprite("frame_" + nGrade);

			CLocalizeManager.LocalizeLabel(Singleton<MyInfo>.Instance.GetGradeName(nGrade), m_UITextGradeName);
		}
		else
		{
			// A grade of zero or below falls back to the frame and grade name of grade 100.
			m_PSCFrame.SetSprite("frame_" + 100);
			m_PSCFrame2.SetSprite("frame_" + 100);

			CLocalizeManager.LocalizeLabel(Singleton<MyInfo>.Instance.GetGradeName(100), m_UITextGradeName);
		}

		// The list is zero-based, so grade 3 reads index 2.
		CFileManger.mcd_GradeInfo gradeInfo = SingletonNotCreate<CFileManger>.Instance.ListGradeInfo[nGrade-1];

		CLocalizeManager.LocalizeLabel(m_UITextBoardTitle1, "ID_RankingRewardConfirm_BoardTitle1");
		// With the format ###,##0, a minimum score of 12345 shows as 12,345 and 0 shows as 0.
		CLocalizeManager.LocalizeLabel(m_UITextScore, "ID_PopupUserInfo_AllRankScore", gradeInfo.iGrade_MinScore.ToString("###,##0"));
		CLocalizeManager.LocalizeLabel(m_UITextBoardTitle2, "ID_RankingRewardConfirm_BoardTitle2");

		string strItem1 = string.Empty;
		string strItemType1 = string.Empty;

		string strItem2 = string.Empty;
		string strItemType2 = string.Empty;
		string strItem3 = string.Empty;
		string strItemType3 = string.Empty;

		// All six reward labels are blanked first, so slots with no item stay empty.
		m_UITextDesc1_1.mText = string.Empty;
		m_UITextDesc1_2.mText = string.Empty;
		m_UITextDesc2_1.mText = string.Empty;
		m_UITextDesc2_2.mText = string.Empty;
		m_UITextDesc3_1.mText = string.Empty;
		m_UITextDesc3_2.mText = string.Empty;


		// Counts how many of the three item names are set. This count decides the layout below.
		int nItemCount = 0;

		if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item1))
			nItemCount++;
		if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item2))
			nItemCount++;
		if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item3))
			nItemCount++;


		// For a single reward, whichever of the three items is set goes into the middle slot. Only
		// one of the next three blocks can match.
		if(nItemCount == 1)		//아이템이 하나 일때는 중간에 출력
		{
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item1))
			{
				// The text is the item name, a space and its count; an item X with count 5 gives
				// "X 5". If the type is neither 1 nor 2, the type text stays empty.
				strItem2 = gradeInfo.strGrade_Item1 + " " + gradeInfo.iGrade_ItemCount1;
				if(gradeInfo.iGrade_ItemType1 == 1)		//캐쉬일 때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType1 == 2)	//코인 일때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}

				CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItem2);
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemType2);
			}
			
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item2))
			{
				strItem2 = gradeInfo.strGrade_Item2 + " " + gradeInfo.iGrade_ItemCount2;
				if(gradeInfo.iGrade_ItemType2 == 1)		//캐쉬일 때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType2 == 2)	//코인 일때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItem2);
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemType2);
			}
			
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item3))
			{
				strItem2 = gradeInfo.strGrade_Item3 + " " + gradeInfo.iGrade_ItemCount3;
				if(gradeInfo.iGrade_ItemType3 == 1)		//캐쉬일 때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType3 == 2)	//코인 일때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}				
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItem2);
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemType2);
			}
		}
		else
		{
			// With zero, two or three rewards, each item keeps its own slot. For example, items 1
			// and 3 alone fill slots 1 and 3 and leave slot 2 blank.
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item1))
			{
				strItem1 = gradeInfo.strGrade_Item1 + " " + gradeInfo.iGrade_ItemCount1;
				if(gradeInfo.iGrade_ItemType1 == 1)		//캐쉬일 때
				{
					strItemType1 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType1 == 2)	//코인 일때
				{
					strItemType1 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc1_1, "ID_RankingRewardConfirm_Item", strItem1);
				CLocalizeManager.LocalizeLabel(m_UITextDesc1_2, "ID_GradeItemType_Type1", strItemType1);
			}
			
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item2))
			{
				strItem2 = gradeInfo.strGrade_Item2 + " " + gradeInfo.iGrade_ItemCount2;
				if(gradeInfo.iGrade_ItemType2 == 1)		//캐쉬일 때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType2 == 2)	//코인 일때
				{
					strItemType2 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_1, "ID_RankingRewardConfirm_Item", strItem2);
				CLocalizeManager.LocalizeLabel(m_UITextDesc2_2, "ID_GradeItemType_Type1", strItemType2);
			}
			
			if(!string.IsNullOrEmpty(gradeInfo.strGrade_Item3))
			{
				strItem3 = gradeInfo.strGrade_Item3 + " " + gradeInfo.iGrade_ItemCount3;
				if(gradeInfo.iGrade_ItemType3 == 1)		//캐쉬일 때
				{
					strItemType3 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type1");
				}
				else if(gradeInfo.iGrade_ItemType3 == 2)	//코인 일때
				{
					strItemType3 = CLocalizeManager.GetLocalizeText("ID_GradeItemType_Type2");
				}				
				
				CLocalizeManager.LocalizeLabel(m_UITextDesc3_1, "ID_RankingRewardConfirm_Item", strItem3);
				CLocalizeManager.LocalizeLabel(m_UITextDesc3_2, "ID_GradeItemType_Type1", strItemType3);
			}
		}

		// Starts the slide-in only after every label is filled.
		Move_LargeBoard(false);
	}
}
