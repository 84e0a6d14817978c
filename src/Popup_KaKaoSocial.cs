using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 친구 팝업. "List" 탭은 게임을 하는 친구, "Invite" 탭은 초대할 수 있는 친구를 KaKaoSocialItem 줄로 보여준다.
/// 초대 버튼을 누른 줄은 m_InviteObject 에 기억해 두었다가 초대가 끝나면 버튼 모양을 바꾼다.
/// </summary>
public class Popup_KaKaoSocial : CBasePopup
{
	public GameObject		m_PrefabSocialItem;			// KaKaoSocialItem 줄 프리팹
	public Transform		m_traListContent;			// 줄이 붙는 자리
	public GameObject		m_ObjNoFriend;
	public UGUI_CustomText	m_UITextTitle;
	public UGUI_CustomText	m_UITextButtonList;
	public UGUI_CustomText	m_UITextButtonInvite;
	public PackerSpriteChanger m_PSCTabList;
	public PackerSpriteChanger m_PSCTabInvite;

	[HideInInspector]
	public GameObject		m_InviteObject = null;		// 초대를 보낸 줄

	private string			_strTab = "List";
	private List<GameObject> _listItem = new List<GameObject>();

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

	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupSocial();
	}

	/// <summary>
	/// bShowInvite 면 초대 탭으로, 아니면 친구 목록 탭으로 연다.
	/// </summary>
	public void Init_Popup(bool bShowInvite)
	{
		_objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupSocial_Title");
		CLocalizeManager.LocalizeLabel(m_UITextButtonList, "ID_PopupSocial_TabList");
		CLocalizeManager.LocalizeLabel(m_UITextButtonInvite, "ID_PopupSocial_TabInvite");

		Change_Tab(bShowInvite ? "Invite" : "List");
		Move_LargeBoard(false);
	}

	/// <summary>
	/// 보드를 밀어 넣거나(isClose false) 닫는 곡선으로 빼고 끝나면 팝업을 지운다(isClose true).
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		TweenPosition TP = _objMainBoard.GetComponent<TweenPosition>();
		if (TP == null)
		{
			TP = _objMainBoard.AddComponent<TweenPosition>();
		}
		TP.ResetToBeginning();
		TP.from = new Vector3(-1500f, 0f, 0f);
		TP.to = new Vector3(0f, 0f, 0f);
		TP.duration = 0.5f;
		TP.ignoreTimeScale = false;

		if (!isClose)
		{
			this.transform.localPosition = Vector3.zero;
			TP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
			TP.Play();
		}
		else
		{
			TP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0f, 0.0f, 0.0f));
			EventDelegate TEventDelegate = new EventDelegate();
			TEventDelegate.Set(this, "Destroy_Popup");
			TP.SetOnFinished(TEventDelegate);
			TP.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	private void Change_Tab(string strTab)
	{
		_strTab = strTab;
		bool bList = _strTab.Equals("List");
		if (m_PSCTabList != null)
			m_PSCTabList.SetSprite(bList ? "b_rank_me_on" : "b_rank_me_off");
		if (m_PSCTabInvite != null)
			m_PSCTabInvite.SetSprite(bList ? "b_rank_me_off" : "b_rank_me_on");
		Reset_FriendList();
	}

	/// <summary>
	/// 지금 탭의 친구 목록을 다시 만든다.
	/// </summary>
	public void Reset_FriendList()
	{
		for (int i = 0; i < _listItem.Count; i++)
		{
			if (_listItem[i] != null)
				Destroy(_listItem[i]);
		}
		_listItem.Clear();
		m_InviteObject = null;

		int nCount = 0;
		if (_strTab.Equals("List"))
		{
			if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo != null)
				nCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count;
		}
		else
		{
			if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo != null)
				nCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count;
		}

		if (m_ObjNoFriend != null)
			m_ObjNoFriend.SetActive(nCount == 0);

		if (m_PrefabSocialItem == null || m_traListContent == null)
			return;

		for (int i = 0; i < nCount; i++)
		{
			GameObject objItem = (GameObject)Instantiate(m_PrefabSocialItem);
			objItem.transform.SetParent(m_traListContent, false);
			objItem.transform.localScale = Vector3.one;
			_listItem.Add(objItem);

			KaKaoSocialItem item = objItem.GetComponent<KaKaoSocialItem>();
			if (item != null)
			{
				StartCoroutine(item.Init_Item(_strTab, i, gameObject));
			}
		}
	}

	/// <summary>
	/// 초대를 보낸 줄의 버튼을 더 초대할 수 없는 모양으로 바꾼다.
	/// </summary>
	// 버튼 (인스펙터에 연결된다): 친구 목록 탭, 초대 탭, 닫기
	public void Click_TabList()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Change_Tab("List");
	}

	public void Click_TabInvite()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Change_Tab("Invite");
	}

	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}

	public void Set_DontInivteFriend()
	{
		if (m_InviteObject == null)
			return;
		KaKaoSocialItem item = m_InviteObject.GetComponent<KaKaoSocialItem>();
		if (item != null)
		{
			item.Change_InviteButton();
		}
		m_InviteObject = null;
	}
}
