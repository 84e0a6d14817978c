using UnityEngine;

/// <summary>
/// 아이템 이벤트 확인. After the server sends the event list, CheckItemEvent refreshes the shop
/// and top-bar badges that show a running item event.
/// </summary>
public class CEventItemManager : Singleton<CEventItemManager>
{
	public void CheckItemEvent()
	{
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
			SingletonNotCreate<CMapUIManager>.Instance.Check_ItemEvent();
	}
}
