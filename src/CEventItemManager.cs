using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 아이템 이벤트 확인. After the server sends the event list, CheckItemEvent refreshes the shop
/// and top-bar badges that show a running item event.
/// </summary>
public class CEventItemManager : Singleton<CEventItemManager>
{
	// 진행 중인 이벤트가 있는지
	public bool m_bItemEvent = false;

	public void CheckItemEvent()
	{
		Dictionary<int, CDataEventInapp> dicEvent = Singleton<MyGameInfo>.Instance.m_dicEventInapp;
		m_bItemEvent = dicEvent != null && dicEvent.Count > 0;

		if (SingletonNotCreate<CMapUIManager>.Instance != null)
			SingletonNotCreate<CMapUIManager>.Instance.Check_ItemEvent();
	}
}
