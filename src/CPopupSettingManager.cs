/*
 * Labels the settings popup and reflects the current state in it. Start waits a frame, then fills
 * the fixed labels with SetText. It uses GetText for the parts that depend on state: ON or OFF for
 * each of three sound channels from Global._instance.GetSoundOn, and Logout or Connect for the
 * game-center button from CGameData.Instance.LinkGameCenterOrGoogle. It ends by writing the
 * version string and building a sprite for the FB label from a loaded texture. Every widget is
 * found as a child named QDefine.strLabel plus its label number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implicit numbering runs from MusicText 70 to FBGiftCount 93; for example, MusicOnOffText is 89,
/// SoundOnOffText 90 and AlertOnOffText 91.
/// </summary>
public enum emCPopupSettingManagerLabel
{
	MusicText = 70,
	SoundText,
	AlertText,
	SensitivityText,
	SupportText,
	FAQText,
	PolicyText,
	Leaderboard,
	Achievement,
	GameCenter,
	ID,
	Ver,
	FB,
	MusicOnText,
	MusicOffText,
	SoundOnText,
	SoundOffText,
	AlertOnText,
	AlertOffText,
	MusicOnOffText,
	SoundOnOffText,
	AlertOnOffText,
	FBGiftText,
	FBGiftCount,
	Title = 374,
	CouponText = 428,
	FanpageText = 429,
}

/// <summary>
/// Alram is the id used for the alert label; ON and OFF are shared by all three toggles.
/// </summary>
public enum emCPopupSettingManagerTextData
{
	BGM = 29,
	Sound = 31,
	Alram = 33,
	Control = 35,
	Support = 36,
	FAQ = 37,
	Policy = 39,
	Connect = 139,
	Logout = 142,
    Leaderboard = 143,
    Achievement = 144,
    ON = 146,
	OFF = 148,
    SETTINGS = 426,
    Coupon = 469,
    FanPage = 470
}

public class CPopupSettingManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		SetText((int)emCPopupSettingManagerTextData.BGM, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.MusicText).GetComponent<Text>());
		SetText((int)emCPopupSettingManagerTextData.Sound, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.SoundText).GetComponent<Text>());
		SetText((int)emCPopupSettingManagerTextData.Alram, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.AlertText).GetComponent<Text>());

		SetText((int)emCPopupSettingManagerTextData.Control, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.SensitivityText).GetComponent<Text>());

        SetText((int)emCPopupSettingManagerTextData.Support, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.SupportText).GetComponent<Text>());
		SetText((int)emCPopupSettingManagerTextData.FAQ, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.FAQText).GetComponent<Text>());

        SetText((int)emCPopupSettingManagerTextData.Policy, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.PolicyText).GetComponent<Text>());

        SetText((int)emCPopupSettingManagerTextData.Leaderboard, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.Leaderboard).Find("Button_Ranking").Find(QDefine.strButtonText).GetComponent<Text>());
        SetText((int)emCPopupSettingManagerTextData.Achievement, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.Achievement).Find("Button_Status").Find(QDefine.strButtonText).GetComponent<Text>());

      

        // Channel 0 drives the music toggle, 1 the sound toggle and 2 the alert toggle; a false
        // result shows the OFF text and any other result shows ON.
        if ( Global._instance.GetSoundOn(0) == false)
            GetText((int)emCPopupSettingManagerTextData.OFF, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.MusicOnOffText).GetComponent<Text>());
        else
            GetText((int)emCPopupSettingManagerTextData.ON, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.MusicOnOffText).GetComponent<Text>());

        if (Global._instance.GetSoundOn(1) == false)
            GetText((int)emCPopupSettingManagerTextData.OFF, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.SoundOnOffText).GetComponent<Text>());
        else
            GetText((int)emCPopupSettingManagerTextData.ON, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.SoundOnOffText).GetComponent<Text>());

        if (Global._instance.GetSoundOn(2) == false)
            GetText((int)emCPopupSettingManagerTextData.OFF, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.AlertOnOffText).GetComponent<Text>());
        else
            GetText((int)emCPopupSettingManagerTextData.ON, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.AlertOnOffText).GetComponent<Text>());

        // When the account is linked the button offers Logout, otherwise Connect.
        if (CGameData.Instance.LinkGameCenterOrGoogle)
            GetText((int)emCPopupSettingManagerTextData.Logout, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.GameCenter).Find(QDefine.strButtonText).GetComponent<Text>());
        else
            GetText((int)emCPopupSettingManagerTextData.Connect, transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.GameCenter).Find(QDefine.strButtonText).GetComponent<Text>());


        transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.Ver).GetComponent<Text>().text = "Ver " + CGameManager.version;

		// The as cast gives null when the asset at FB/Facebook_icon is absent or is not a
		// Texture2D. The sprite cut from it covers the 93 by 87 pixel rectangle starting at (0,0),
		// with its pivot at the bottom-left corner, so the texture must be at least that size.
		Texture2D buttonImage = Resources.Load("FB/Facebook_icon") as Texture2D;
		//초기화
		transform.Find(QDefine.strLabel + (int)emCPopupSettingManagerLabel.FB).GetComponent<Image>().sprite = Sprite.Create(
			buttonImage,
			new Rect(0, 0, 93, 87),
			new Vector2(0, 0));

		yield break;
	}



	#endregion
	#endregion
}
