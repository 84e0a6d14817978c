using UnityEngine;

/// <summary>
/// 자랑하기 친구 목록의 한 줄. 이미 자랑한 친구(iPossible_Boast 1)는 버튼이 회색이 된다.
/// </summary>
public class CBoastFriendList : EnhancedUI.ListItemBase
{
	public UnityEngine.UI.Text	m_TextName;
	public UGUI_CustomText		m_UITextLevel;
	public UGUI_CustomText		m_UITextButton;
	public PackerSpriteChanger	m_PSCButton;

	public CFileManger.mcd_KakaoUserInfo data
	{
		get;
		private set;
	}

	public override void SetData(object objectData)
	{
		Reset_UserInfo(objectData);
	}

	/// <summary>
	/// 친구 정보를 다시 받아 줄을 그린다.
	/// </summary>
	public void Reset_UserInfo(object objectData)
	{
		base.SetData(objectData);
		data = objectData as CFileManger.mcd_KakaoUserInfo;
		if (data == null)
			return;

		if (m_TextName != null)
			CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, m_TextName);
		if (m_UITextLevel != null)
			CLocalizeManager.LocalizeLabel(m_UITextLevel, "ID_Welcome_LevelTitle1", CLocalizeManager.GetLocalizeText("ID_Welcome_LevelTitle1") + " : " + data.iStage_MaxNum);

		Set_Button(data.iPossible_Boast == 1);
	}

	/// <summary>
	/// 자랑을 보낸 뒤 버튼을 더 누를 수 없는 모양으로 바꾼다.
	/// </summary>
	public void Change_BoastButton()
	{
		if (data != null)
			data.iPossible_Boast = 1;
		Set_Button(true);
	}

	private void Set_Button(bool bDone)
	{
		if (m_PSCButton == null || m_UITextButton == null)
			return;
		Singleton<MyUtil>.Instance.Set_ButtonColor(bDone ? emButtonColor.GRAY : emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
		CLocalizeManager.LocalizeLabel("자랑하기", m_UITextButton);
	}
}
