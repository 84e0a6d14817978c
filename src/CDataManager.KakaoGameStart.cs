/*
 * Sends a game-start request for the user's current stage to the game server and waits until the
 * reply arrives. On success it rebuilds the local item list from the server's item arrays and
 * saves the item and user files. It then refreshes the map and top UI if they exist, hides the
 * indicator and marks the player online. A second coroutine runs the game-data upload and passes
 * its result code to a callback.
 */
using UnityEngine;
using System.Collections;

//------------------------------------------------------------------------
// 게임정보를 서버와 동기화한다.
//------------------------------------------------------------------------
public partial class CDataManager : Singleton<CDataManager>
{
	#region Methodss
	public IEnumerator	SendKakaoGameStartToServer()
	{
		// Set before the request; the callback clears it on success and failure, and the loop
		// below polls it.
		isBreakKakaoGameStartToServer				= true;
		if (CFileManger.mcd_userInfo != null)
		{
			int			nCurrent					= CFileManger.mcd_userInfo.iStage_current;
			// Stage numbers start at 1, so stage 1 reads list index 0.
			string		strMapIndex					= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent - 1].strStage_Number;

			int			nStartItem					= 0;
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck == true)
			{
				Singleton<MyGameInfo>.Instance.m_bBuyMoveItem	= true;
				// itemStart is sent as 101 when the item-use check is set, else 0.
				nStartItem				= 101;
			}
			else	Singleton<MyGameInfo>.Instance.m_bBuyMoveItem	= false;

			string		postData					= "";
			postData								+= "type=10012";
			postData								+= basePostData;
			postData								+= "&idx=" + strMapIndex;
			postData								+= "&PlayKey=" + SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
			postData								+= "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			postData								+= "&itemStart=" + nStartItem;

			yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) =>
			{
				if (result == emWWWResult.emWWWResult_OK)
				{
					// 아이템 정보 서버로부터 얻어옴.
					SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
					SimpleJSON.JSONArray	json_itemArray				= jsonData["itemList"].AsArray;
					int						nIdx						= 0;
					for (int i = 0; i < json_itemArray.Count; i++)
					{
						nIdx							= 0;
						CFileManger.mcd_ItemInfo	itemInfo	= new CFileManger.mcd_ItemInfo();
						// Each entry is a positional array: number, ruby price, discount price,
						// count, gold price, discount gold price; nIdx advances once per field.
						itemInfo.iItem_no			= json_itemArray[i].AsArray[nIdx++].AsInt;
						itemInfo.iItem_ruby			= json_itemArray[i].AsArray[nIdx++].AsInt;
						itemInfo.iItem_DiscountPrice= json_itemArray[i].AsArray[nIdx++].AsInt;
						int						iCount	= json_itemArray[i].AsArray[nIdx++].AsInt;
						// The count is read and nIdx advances either way, but it is stored only
						// when the entry has more than three elements.
						if (json_itemArray[i].Count > 3)
						{
							itemInfo.iItem_Count	= iCount;
						}
						itemInfo.iItem_gold			= json_itemArray[i].AsArray[nIdx++].AsInt;
						itemInfo.iItem_DiscountGoldPrice	= json_itemArray[i].AsArray[nIdx++].AsInt;

						SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(itemInfo);
					}

					SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();
					CFileManger.SaveUserInfoFile();

					if (SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}

					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}


					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
					Singleton<MyInfo>.Instance.isOnline		= true;
					isBreakKakaoGameStartToServer			= false;
				}
				else
				{
					isBreakKakaoGameStartToServer			= false;
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				}
			}));


			// Yields one frame at a time until the callback clears the flag.
			while (isBreakKakaoGameStartToServer == true)
			{
				yield return 0;
			}
			yield return 0;
		}
	}

	public System.Collections.IEnumerator SendKakaoGameDataToServer(bool isLogin, CMethod.FunctionInt func)
	{
		// Reset first so the callback gets Fail unless the inner coroutine stores another result.
		emGameDataToSever		= emTCPResult.Fail;
		yield return StartCoroutine(SendKakaoGameDataToServer(isLogin, false));
		if (func != null)	func((int)emGameDataToSever);
	}
	#endregion
}
