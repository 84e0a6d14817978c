/*
 * Talks to the game server for a play session: it registers a game start, buys and uses items,
 * and, for the TBot, fetches a stage, reports a result and loads a replay. Each coroutine builds a
 * form-style post string and yields on CWWWManager.POST with a callback. That callback writes the
 * reply into the static CFileManger.mcd_userInfo, the item cooldown manager, the TBot manager or
 * the saved stage files, and then refreshes the UI. It reports success or failure through a
 * per-request isBreak field, which the coroutine reads once the yielded POST returns. The three
 * player requests retry through a connection-fail popup and wait until a retry clears that field;
 * the three TBot requests retry at once by starting themselves again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

using System;
using System.Collections.Generic;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Registers the start of a play with the server (type=57) and then syncs money, hearts and
    /// item stock from the reply. It does not finish until a request succeeds: on failure it stays
    /// suspended in the wait loop at its end until a retry, started from the popup, clears
    /// isBreakGameStartToServer.
    /// </summary>
    public IEnumerator SendGameStartToServer()
    {
        // Every later step reads the user record, so without one the coroutine ends at once
        // without sending anything or showing the indicator.
        if(CFileManger.mcd_userInfo == null)
        {
            yield break;
        }

        // 인디게이터 On
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true ,false);

        // A fresh play key is made on every call, including each popup retry, and it is stored on
        // the main scene manager. SendBuyItemToServer and SendUseItemToServer later send this same
        // key for most item ids.
        SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey = Singleton<MyUtil>.Instance.GetGUID(CFileManger.mcd_userInfo.strUser_no);
        int nCurrent = CFileManger.mcd_userInfo.iStage_current;
        // iStage_current is 1-based while the list is 0-based: a current stage of 5 reads element
        // 4. A value of 0, or one beyond the list, throws before the request is sent.
        string strMapIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent-1].strStage_Number;
        // Values are appended as they are, without escaping. StartTime is the device's local clock
        // in yyyy-MM-dd HH:mm:ss form, and canvasTutorial sends the same flag that later decides
        // whether the block and sunder counts are applied.
        string postData = "type=57" + 
            "&uid=" + CFileManger.mcd_userInfo.strUser_no +
            "&PlayKey=" + SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey +
            "&StartTime=" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
			"&MapNo=" + strMapIndex +
            "&canvasTutorial=" + SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial +
            "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) +
            "&ver=" +  Singleton<MyGameInfo>.Instance.VER +
            "&os=" + MyInfo.Instance.myOS;

        // The callback runs inside the POST coroutine, so the flag it sets is already in place
        // when the wait loop below first reads it.
        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                string strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
                string strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];

                // Ruby and gold are replaced only when the reply carries a non-empty value, so a
                // missing key leaves the previous local amount in place rather than blanking it.
                if(!string.IsNullOrEmpty(strUser_ruby))
                {
                    CFileManger.mcd_userInfo.strUser_ruby = strUser_ruby;
                }

                if(!string.IsNullOrEmpty(strUser_gold))
                {
                    CFileManger.mcd_userInfo.strUser_gold = strUser_gold;
                }

                // AsInt gives 0 for a missing or non-numeric heart value. The count and refill
                // time are handed straight to the heart manager, which owns the heart display and
                // timer.
                int nHeartCount = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart].AsInt;
                string strTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_Time];
                SingletonNotCreate<CHeartManager>.Instance.SetUIHeartTime(nHeartCount,strTime);

                // 아이템 정보
                JSONArray objItem = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_item].AsArray;
                // Each element of the item array is itself an array: the item id first, then that
                // item's values in a fixed order. nCount walks through them, so the order of reads
                // in each case must match the order the server sends.
                JSONArray objItemInfo = null;
                int nCount = 0;
                for(int i = 0; i < objItem.Count; i++)
                {
                    objItemInfo = objItem[i].AsArray;
                    // nCount is reset for each entry. The post-increment in the switch reads index
                    // 0 as the id and leaves nCount at 1 for the first value.
                    nCount = 0;
                    // Ids with no case here are skipped, and their values are ignored.
                    switch(objItemInfo[nCount++].AsInt)
                    {
                        case 153: // TBot Spray
                            // Spray entries carry three values after the id, e.g. [153, count,
                            // time, time]: the count, then two time fields that are stored
                            // separately.
                            CFileManger.mcd_userInfo.strItem_Spray = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_SprayTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strBrushTime = (string)objItemInfo[nCount++];
                            // The integer count is read after the string is written. A positive
                            // stock stops cooldown slot 0; an empty stock starts a new spray
                            // cooldown instead.
                            if(CFileManger.mcd_userInfo.iItem_Spray > 0)
                            {
                                // Slots 0, 1 and 2 go with spray, hammer and butterfly in this
                                // switch and in the two methods below.
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(0);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Spray);
                            }
                            break;

                        case 152: // TBot Hammer
                            // Same three-value layout as spray, applied to the hammer fields and
                            // cooldown slot 1.
                            CFileManger.mcd_userInfo.strItem_Hammer = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_HammerTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strHammerTime = (string)objItemInfo[nCount++];
                            if(CFileManger.mcd_userInfo.iItem_Hammer > 0)
                            {
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(1);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hammer);
                            }
                            break;
                        
                        case 151: // TBot Butterfly
                            // Same three-value layout again, for butterfly; its cooldown type is
                            // the Hold one and its slot is 2.
                            CFileManger.mcd_userInfo.strItem_Butterfly = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_holdTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strHoldTime = (string)objItemInfo[nCount++];
                            if(CFileManger.mcd_userInfo.iItem_Butterfly > 0)
                            {
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(2);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hold);
                            }
                            break;
                            
                        case 154: // TBot Disjoint
                            // Disjoint carries only a count and has no cooldown handling.
                            CFileManger.mcd_userInfo.strItem_Disjoint = (string)objItemInfo[nCount++];
                            break;
                                             
                        case 101: // Block
                            // The block count is applied only when m_ncanvasTutorial is 0.
                            // Otherwise the entry is skipped and the local count keeps its
                            // previous value.
                            if(SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial == 0)
                            {
                                CFileManger.mcd_userInfo.strItem_block = (string)objItemInfo[nCount++];
                            }
                            break;

                        case 103: // TimeItem
                            // The time item is applied whatever the tutorial flag is.
                            CFileManger.mcd_userInfo.strItem_time = (string)objItemInfo[nCount++];
                            break;

                        case 102: // Sunder
                            // Same tutorial gate as block: with a non-zero flag the server's
                            // sunder count is not applied.
                            if(SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial == 0)
                            {
                                CFileManger.mcd_userInfo.strItem_Sunder = (string)objItemInfo[nCount++];
                            }
                            break;
                    }
                }


                // UI Refresh
                if(SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                	// Either UI manager may not exist in the current scene, so each refresh runs
                	// only when its instance is present.
                	SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }

                // UI Refresh
                if(SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                	SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                // Outside the tutorial, positive sunder and block counts are moved into temporary
                // counters on the main scene manager, and the user record is set to 0. For
                // example, a sunder count of 3 becomes m_nTempSunderCount = 3 with iItem_Sunder =
                // 0; a count of 0 leaves both untouched.
                if(SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial == 0)
                {
                    // 아이템 수량 저장
                    if(CFileManger.mcd_userInfo.iItem_Sunder > 0)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nTempSunderCount = CFileManger.mcd_userInfo.iItem_Sunder;
                        CFileManger.mcd_userInfo.iItem_Sunder = 0;
                    }

                    if(CFileManger.mcd_userInfo.iItem_block > 0)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nTempMoveItemCount = CFileManger.mcd_userInfo.iItem_block;
                        CFileManger.mcd_userInfo.iItem_block = 0;
                    }
                }

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);

                // TBot 접속
                MyInfo.Instance.isOnline = true;

                // Clearing the flag releases this coroutine's wait loop, or that of an earlier
                // call waiting on a failed attempt, because all attempts share this one field.
                isBreakGameStartToServer = false;
            }else
            {
                // Setting the flag before the popup keeps the wait loop below spinning until some
                // later attempt succeeds.
                isBreakGameStartToServer = true;

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);
                // The popup's callback receives the user's choice; only result 1 leads to another
                // request.
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult){
                    if(nResult == 1)
                    {
                        // The retry runs the whole method again as a separate coroutine, so it
                        // makes a new play key and shows the indicator again. Its success clears
                        // the shared flag for this waiting call as well.
                        StartCoroutine(SendGameStartToServer());
                    }
                });
            }
        }));
        
        // Waits one frame at a time while the shared flag is set. If the user never chooses to
        // retry, the flag stays set and this call stays suspended.
        while(isBreakGameStartToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Buys one item (type=58) and refreshes money, hearts and the whole item stock from the reply.
    /// Failure handling matches the game-start request: a popup retry with the same item id, and a
    /// wait loop on isBreakBuyItemToServer.
    /// </summary>
    public IEnumerator SendBuyItemToServer(int nItemindex)
    {
        if(CFileManger.mcd_userInfo == null)
        {
            yield break;
        }

        // 인디게이터 On
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true ,false);

        // The play key from the last game start is sent by default. Ids 101–103 and 251–252 send
        // "-1" instead, e.g. item 102 sends -1 while item 153 sends the stored key.
        string strplaykey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;

        // 튜토리얼 아이템 playKey -1
        if(nItemindex >= 101 && nItemindex <= 103)
        {
            strplaykey = "-1";
        }
        else if(nItemindex >= 251 && nItemindex <= 252) // 공용
        {
            strplaykey = "-1";
        }

        // Unlike game start, no stage or time is sent, only the item id and the play key picked
        // above.
        string postData = "type=58" + 
            "&uid=" + CFileManger.mcd_userInfo.strUser_no +
            "&item_no=" + nItemindex +
            "&PlayKey=" + strplaykey +
            "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) +
            "&ver=" +  Singleton<MyGameInfo>.Instance.VER +
            "&os=" + MyInfo.Instance.myOS;

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                // These four fields are overwritten without an emptiness check, so a missing key
                // replaces the local value with whatever the cast yields.
                CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
                CFileManger.mcd_userInfo.strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
                CFileManger.mcd_userInfo.strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
                CFileManger.mcd_userInfo.strHeartTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_Time];

                // 아이템 정보
                JSONArray objItem = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_item].AsArray;
                JSONArray objItemInfo = null;
                int nCount = 0;
                // The item array uses the same id-then-values layout and read order as in
                // SendGameStartToServer, so a change to the server format must be made in both
                // places.
                for(int i = 0; i < objItem.Count; i++)
                {
                    objItemInfo = objItem[i].AsArray;
                    nCount = 0;
                    switch(objItemInfo[nCount++].AsInt)
                    {
                        case 153: // TBot Spray
                            CFileManger.mcd_userInfo.strItem_Spray = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_SprayTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strBrushTime = (string)objItemInfo[nCount++];
                            if(CFileManger.mcd_userInfo.iItem_Spray > 0)
                            {
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(0);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Spray);
                            }
                            break;

                        case 152: // TBot Hammer
                            CFileManger.mcd_userInfo.strItem_Hammer = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_HammerTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strHammerTime = (string)objItemInfo[nCount++];
                            if(CFileManger.mcd_userInfo.iItem_Hammer > 0)
                            {
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(1);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hammer);
                            }
                            break;
                        
                        case 151: // TBot Butterfly
                            CFileManger.mcd_userInfo.strItem_Butterfly = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strItem_holdTime = (string)objItemInfo[nCount++];
                            CFileManger.mcd_userInfo.strHoldTime = (string)objItemInfo[nCount++];
                            if(CFileManger.mcd_userInfo.iItem_Butterfly > 0)
                            {
                                Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(2);
                            }else
                            {
                                Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hold);
                            }
                            break;
                            
                        case 154: // TBot Disjoint
                            CFileManger.mcd_userInfo.strItem_Disjoint = (string)objItemInfo[nCount++];
                            break;
        
                        case 101: // Block
                            // Here block, time and sunder are applied without the tutorial gate
                            // used at game start, and nothing is moved into the temporary
                            // counters.
                            CFileManger.mcd_userInfo.strItem_block = (string)objItemInfo[nCount++];
                            break;

                        case 103: // TimeItem
                            CFileManger.mcd_userInfo.strItem_time = (string)objItemInfo[nCount++];
                            break;

                        case 102: // Sunder
                            CFileManger.mcd_userInfo.strItem_Sunder = (string)objItemInfo[nCount++];
                            break;
                    }
                }

                // UI Refresh
                if(SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }

                // UI Refresh
                if(SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);

                // TBot 접속
                MyInfo.Instance.isOnline = true;

                // Clears the shared flag so this call and any earlier waiting call can finish.
                isBreakBuyItemToServer = false;
                
            }else
            {
                // Keeps the wait loop below running until a retry succeeds.
                isBreakBuyItemToServer = true;

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult){
                    if(nResult == 1)
                    {
                        // The retry buys the same item id again, as a new coroutine that clears
                        // the shared flag when it succeeds.
                        StartCoroutine(SendBuyItemToServer(nItemindex));
                    }
                });
            }
        }));
        
        // Waits frame by frame, as in the game-start request, and stays suspended if no retry
        // succeeds.
        while(isBreakBuyItemToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Reports the use of one item (type=59), together with the current map, and applies the count
    /// and cooldown the server returns for that item. Failure shows the use-item connection popup
    /// and waits on isBreakUseItemToServer until a retry with the same id succeeds.
    /// </summary>
    public IEnumerator SendUseItemToServer(int nItemindex)
    {
        if(CFileManger.mcd_userInfo == null)
        {
            yield break;
        }

        // 인디게이터 On
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true ,false);

        // The play key is chosen with the same id ranges as in the buy request.
        string strplaykey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;

        // 튜토리얼 아이템 playKey -1
        if(nItemindex >= 101 && nItemindex <= 103)
        {
            strplaykey = "-1";
        }
        else if(nItemindex >= 251 && nItemindex <= 252) // 공용
        {
            strplaykey = "-1";
        }

        int nCurrent = CFileManger.mcd_userInfo.iStage_current;
        // Same 1-based stage lookup as at game start: the list element at iStage_current - 1 gives
        // the map number sent as mapNo.
        string strMapIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent-1].strStage_Number;

        string postData = "type=59" + 
            "&uid=" + CFileManger.mcd_userInfo.strUser_no +
            "&item_no=" + nItemindex +
            "&PlayKey=" + strplaykey +
            "&mapNo=" + strMapIndex +
            "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) +
            "&ver=" +  Singleton<MyGameInfo>.Instance.VER +
            "&os=" + MyInfo.Instance.myOS;

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                // The reply is a flat object with itemCount and coolTime, not the item array. The
                // case is chosen by the id that was sent, not by anything in the reply.
                switch(nItemindex)
                {
                    case 153: // TBot Spray
                        // The single coolTime value is written into both time fields of the item.
                        CFileManger.mcd_userInfo.strItem_Spray = (string)jsonData["itemCount"];
                        CFileManger.mcd_userInfo.strItem_SprayTime = (string)jsonData["coolTime"];
                        CFileManger.mcd_userInfo.strBrushTime = (string)jsonData["coolTime"];
                        if(CFileManger.mcd_userInfo.iItem_Spray > 0)
                        {
                            Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(0);
                        }else
                        {
                            // Only this path calls Start_CheckTime after setting a new cooldown,
                            // so an item used up here starts its timer at once. The buy and
                            // game-start paths only set the cooldown.
                            Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Spray);
                            Singleton<CItemCoolTimeManager>.Instance.Start_CheckTime();
                        }
                        break;

                    case 152: // TBot Hammer
                        CFileManger.mcd_userInfo.strItem_Hammer = (string)jsonData["itemCount"];
                        CFileManger.mcd_userInfo.strItem_HammerTime = (string)jsonData["coolTime"];
                        CFileManger.mcd_userInfo.strHammerTime = (string)jsonData["coolTime"];
                        if(CFileManger.mcd_userInfo.iItem_Hammer > 0)
                        {
                            Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(1);
                        }else
                        {
                            Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hammer);
                            Singleton<CItemCoolTimeManager>.Instance.Start_CheckTime();
                        }
                        break;
                    
                    case 151: // TBot Butterfly
                        CFileManger.mcd_userInfo.strItem_Butterfly = (string)jsonData["itemCount"];
                        CFileManger.mcd_userInfo.strItem_holdTime = (string)jsonData["coolTime"];
                        CFileManger.mcd_userInfo.strHoldTime = (string)jsonData["coolTime"];
                        if(CFileManger.mcd_userInfo.iItem_Butterfly > 0)
                        {
                            Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(2);
                        }else
                        {
                            Singleton<CItemCoolTimeManager>.Instance.NewSet_ItemCoolTime(Map_Define.emItemCoolTimeType.emItemCoolTimeType_Hold);
                            Singleton<CItemCoolTimeManager>.Instance.Start_CheckTime();
                        }
                        break;
                            
                    case 154: // TBot Disjoint
                        // Disjoint updates only its count. Ids outside 151–154, such as 101–103,
                        // change no local item data here, though the UI is still refreshed.
                        CFileManger.mcd_userInfo.strItem_Disjoint = (string)jsonData["itemCount"];
                        break;
                }

                // UI Refresh
                if(SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }

                // UI Refresh
                if(SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);

                // TBot 접속
                MyInfo.Instance.isOnline = true;

                // Releases the wait loop of this call and of any earlier call waiting on the same
                // flag.
                isBreakUseItemToServer = false;
            }else
            {
                isBreakUseItemToServer = true;

                // 인디게이터 Off
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false ,false);
                // Uses a separate popup type from the other two requests; choosing result 1 sends
                // the same item id again.
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem,string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult){
                    if(nResult == 1)
                    {
                        StartCoroutine(SendUseItemToServer(nItemindex));
                    }
                });
            }
        }));
        
        // Waits frame by frame until a successful attempt clears the shared flag.
        while(isBreakUseItemToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Fetches the stage for the current TBot run entry (type=11001) and saves it as the local
    /// stage files. A run id of "-999" advances to the next entry, and after the last entry the
    /// application quits. Failures retry at once by starting this coroutine again and yielding on
    /// it, with no popup or delay.
    /// </summary>
    public IEnumerator setTBotStageInfoToGameServer()
    {
        // Starting with the flag set means that any path which does not reach a successful
        // callback ends in a retry.
        isBreakSetTBotStageInfoToGameServer = true;
        // Entries are comma-separated text read at m_nStageInfoIndex, which must be inside
        // m_listStageInfo.
        string strInfo = SingletonNotCreate<CTBotManager>.Instance.m_listStageInfo[SingletonNotCreate<CTBotManager>.Instance.m_nStageInfoIndex];

        string[] sInfo;
        // The first three fields become mapNo, stageNo and runId, e.g. "12,3,700" sends
        // mapNo=12&stageNo=3&runId=700. All three are indexed unconditionally, so an entry needs
        // at least three fields.
        sInfo = strInfo.Split(',');

        string postData = "type=11001" + 
            "&mapNo=" + sInfo[0] +
            "&stageNo=" + sInfo[1] +
            "&runId=" + sInfo[2];

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                // The run id from the reply replaces the stored one; it decides both whether the
                // stage is saved and whether the code after the POST moves on.
                SingletonNotCreate<CTBotManager>.Instance.m_strRunId = (string)jsonData["runId"];
                SingletonNotCreate<CTBotManager>.Instance.m_nTBotAILevel = jsonData["aiLevel"].AsInt;

                SingletonNotCreate<CTBotManager>.Instance.m_nStartTBotUseAIHelper = jsonData["colorStatus"].AsInt;

                // For "-999" nothing is saved; the entry is skipped after the POST returns.
                if(SingletonNotCreate<CTBotManager>.Instance.m_strRunId == "-999")
                {
                }
                else
                {
                    CFileManger.mcd_StageInfo mcd_StageInfo = new CFileManger.mcd_StageInfo();
                    // The friend stage list is emptied and a new, empty stage info is saved to
                    // slot 0 before the stage play data is written.
                    SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Clear();
                    SingletonNotCreate<CFileManger>.Instance.SaveStageInfoFile(0 ,mcd_StageInfo);

                    CFileManger.mcd_StagePlay mcd_StagePlay = new CFileManger.mcd_StagePlay();
                    // ToString keeps each JSON node as serialized JSON text, so the stored fields
                    // hold raw JSON rather than plain values.
                    mcd_StagePlay.strSyncstageinfo = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
                    mcd_StagePlay.strSyncstageblock = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
                    mcd_StagePlay.strSyncstageblockSlideType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
                    mcd_StagePlay.strSyncstageblockSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
                    mcd_StagePlay.strSyncstageblockBgSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
                    mcd_StagePlay.strline3Block = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
                    mcd_StagePlay.strline3Setting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
                    mcd_StagePlay.strDropBlockType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
                    mcd_StagePlay.strDropBlockColor = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();
                    mcd_StagePlay.strSyncstageBgLayer1 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
                    mcd_StagePlay.strSyncstageBgLayer2 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
                    mcd_StagePlay.strSyncstageBgLayer3 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();
                    mcd_StagePlay.strmultiModeSetting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_multimode].ToString();
                    // Only the sub-version is read as a number; AsInt yields 0 when the key is
                    // missing.
                    mcd_StagePlay.iStageSubVer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageSubVer].AsInt;
                    // No mission data comes in this reply, so the mission array is cleared.
                    mcd_StagePlay.m_strMissionJsonArray = null;
                    SingletonNotCreate<CFileManger>.Instance.SaveStagePlayFile(0 ,mcd_StagePlay);

                    CFileManger.mcd_userInfo.iImsi_Chat = 0; // 스테이지 신규 적용 필수
                    // Saves the user record so that the reset of iImsi_Chat is kept on disk
                    // together with the new stage.
                    CFileManger.SaveUserInfoFile();

                    // TBot 접속
                    MyInfo.Instance.isOnline = true;
                }

                // Cleared on every successful reply, including "-999"; the check below then
                // decides whether to move on.
                isBreakSetTBotStageInfoToGameServer = false;
                
            }else
            {
                // A failed request keeps the flag set, so the same entry is requested again below.
                isBreakSetTBotStageInfoToGameServer = true;
            }
        }));

        // Reached only after the POST coroutine has returned, so the callback has already set the
        // run id and the flag.
        if(!isBreakSetTBotStageInfoToGameServer)
        {
            if(SingletonNotCreate<CTBotManager>.Instance.m_strRunId == "-999")
            {
                // With 3 entries and index 1, the index becomes 2 and the next entry is requested;
                // at index 2, the last one, the application quits.
                if(SingletonNotCreate<CTBotManager>.Instance.m_nStageInfoIndex < (SingletonNotCreate<CTBotManager>.Instance.m_listStageInfo.Count-1))
                {
                    SingletonNotCreate<CTBotManager>.Instance.m_nStageInfoIndex++;
                    isBreakSetTBotStageInfoToGameServer = true;
                }else
                {
                    // Application.Quit ends the player when every entry has been skipped with
                    // "-999".
                    Application.Quit();
                }
            }
        }

        if(isBreakSetTBotStageInfoToGameServer)
        {
            // Each retry or skip nests one more coroutine, and the outer one resumes only after
            // the innermost succeeds.
            yield return StartCoroutine(setTBotStageInfoToGameServer());
        }
        
        yield return 0;
    }

    /// <summary>
    /// Reports the TBot's play result and its five replay logs (type=11002) and learns from
    /// runStatus whether the bot should stop. A failed request retries at once by nesting another
    /// call.
    /// </summary>
    public IEnumerator SendTBotGameDataToServer()
    {
        // The flag starts set so that any outcome other than a successful callback leads to the
        // retry below.
        isBreakSendTBotResultDataToServer = true;

        // playStatus is 0 when no blocks remain (count 0 or below) and 1 otherwise; turnLeft sends
        // the raw count, which can be negative.
        int playStatus = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0 ? 0 : 1;
        int turnLeft = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
        // turnUse is drop count minus blocks left, capped at the drop count: with 30 drops and 12
        // left it is 18; with 0 or -2 left the difference is 30 or 32, so 30 is sent.
        int turnUse = (MyGameInfo.mcd_playInfo.nDropBlockCount - SingletonNotCreate<CGameManager>.Instance.S_allBlockCount) >= MyGameInfo.mcd_playInfo.nDropBlockCount ? MyGameInfo.mcd_playInfo.nDropBlockCount : (MyGameInfo.mcd_playInfo.nDropBlockCount - SingletonNotCreate<CGameManager>.Instance.S_allBlockCount);
        int playScore = SingletonNotCreate<CGameManager>.Instance.S_numGameScore;

        // Convert.ToInt64 throws FormatException for a non-numeric run id, before any request is
        // sent. playTime sends the same turnUse value, and the replay logs are appended as they
        // are.
        string postData = "type=11002" + 
            "&runId=" + Convert.ToInt64(SingletonNotCreate<CTBotManager>.Instance.m_strRunId) +
            "&botId=" + SingletonNotCreate<CTBotManager>.Instance.m_strBotId +
            "&playStatus=" + playStatus +
            "&turnLeft=" + turnLeft +
            "&turnUse=" + turnUse +
            "&playScore=" + playScore +
            "&playTime=" + turnUse +
            "&replay1=" + SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog1AllColor +
            "&replay2=" + SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog2Action +
            "&replay3=" + SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog3Fish +
            "&replay4=" + SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog4Item + 
            "&replay5=" + SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog5RandomBM;

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                int nTBotIsPlay = jsonData["runStatus"].AsInt;
                // A runStatus of 0, or a missing or non-numeric value read as 0 by AsInt, marks
                // the bot to quit; any other value keeps it running.
                SingletonNotCreate<CTBotManager>.Instance.m_bTBotIsQuit = nTBotIsPlay == 0 ? true :false;

                // Successful replies end the method without the retry below.
                isBreakSendTBotResultDataToServer = false;
            }else
            {
                isBreakSendTBotResultDataToServer = true;
            }
        }));

        if(isBreakSendTBotResultDataToServer)
        {
            // The retry re-reads the game manager and TBot logs, so it sends their values as they
            // are at that moment.
            yield return StartCoroutine(SendTBotGameDataToServer());
        }
        
        yield return 0;
    }

    /// <summary>
    /// Loads a recorded play for the TBot to replay (type=11003) from m_strReplayUrl, which
    /// replaces the game-server URL used elsewhere. It fills the replay lists and added turns, then
    /// saves the returned stage like setTBotStageInfoToGameServer does. Failures retry at once by
    /// nesting another call.
    /// </summary>
    public IEnumerator setTBotReplayToGameServer()
    {
        isBreakSetTBotReplayToGameServer = true;
        // runId, resultId and userNo all pass through Convert.ToInt64, so each must be numeric
        // text or the call throws before anything is sent. The play key is sent as it is.
        string postData = "type=11003" + 
            "&runId=" + Convert.ToInt64(SingletonNotCreate<CTBotManager>.Instance.m_strRunId) +
            "&resultId=" + Convert.ToInt64(SingletonNotCreate<CTBotManager>.Instance.m_strResultId) +
            "&userNo=" + Convert.ToInt64(SingletonNotCreate<CTBotManager>.Instance.m_strUserNo) +
            "&playKey=" + SingletonNotCreate<CTBotManager>.Instance.m_strPlayKey;

        yield return StartCoroutine(CWWWManager.Instance.POST(SingletonNotCreate<CTBotManager>.Instance.m_strReplayUrl, postData, delegate(JSONNode jsonData, emWWWResult result) {
            if(result == emWWWResult.emWWWResult_OK)
            {
                // 리플레이 적용 데이터 초기화
                SingletonNotCreate<CTBotManager>.Instance.InitReplayApplyData();

                // 자료 리플레이 데이터에 할당
                SingletonNotCreate<CTBotManager>.Instance.SetListReplayData_AllColor((string)jsonData["replay1"]);
                // Each log goes through its own setter, after the reset above, so lists from an
                // earlier replay are not mixed with these.
                SingletonNotCreate<CTBotManager>.Instance.SetListReplayData_Action((string)jsonData["replay2"]);
                SingletonNotCreate<CTBotManager>.Instance.SetListReplayData_Fish((string)jsonData["replay3"]);
                SingletonNotCreate<CTBotManager>.Instance.SetListReplayData_Item((string)jsonData["replay4"]);
                SingletonNotCreate<CTBotManager>.Instance.SetListReplayData_RandomBM((string)jsonData["replay5"]);

                // turnAdd reaches the AI manager as a number; a missing key gives 0.
                SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount = jsonData["turnAdd"].AsInt;

                // From here the stage is saved the same way as on the non-"-999" path of the stage
                // request: the friend list is cleared, an empty stage info goes to slot 0, and the
                // stage play is built from JSON text.
                CFileManger.mcd_StageInfo mcd_StageInfo = new CFileManger.mcd_StageInfo();

                SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Clear();
                SingletonNotCreate<CFileManger>.Instance.SaveStageInfoFile(0 ,mcd_StageInfo);

                CFileManger.mcd_StagePlay mcd_StagePlay = new CFileManger.mcd_StagePlay();
                mcd_StagePlay.strSyncstageinfo = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
                mcd_StagePlay.strSyncstageblock = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
                mcd_StagePlay.strSyncstageblockSlideType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
                mcd_StagePlay.strSyncstageblockSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
                mcd_StagePlay.strSyncstageblockBgSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
                mcd_StagePlay.strline3Block = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
                mcd_StagePlay.strline3Setting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
                mcd_StagePlay.strDropBlockType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
                mcd_StagePlay.strDropBlockColor = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();
                mcd_StagePlay.strSyncstageBgLayer1 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
                mcd_StagePlay.strSyncstageBgLayer2 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
                mcd_StagePlay.strSyncstageBgLayer3 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();
                mcd_StagePlay.strmultiModeSetting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_multimode].ToString();
                mcd_StagePlay.iStageSubVer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageSubVer].AsInt;
                mcd_StagePlay.m_strMissionJsonArray = null;
                SingletonNotCreate<CFileManger>.Instance.SaveStagePlayFile(0 ,mcd_StagePlay);

                CFileManger.mcd_userInfo.iImsi_Chat = 0; // 스테이지 신규 적용 필수
                // The user record is saved after the stage files, with iImsi_Chat reset.
                CFileManger.SaveUserInfoFile();

                // TBot 접속
                MyInfo.Instance.isOnline = true;

                // Set only on success; the failure branch leaves the flag set for the retry below.
                isBreakSetTBotReplayToGameServer = false;
                
            }else
            {
                isBreakSetTBotReplayToGameServer = true;
            }
        }));

        if(isBreakSetTBotReplayToGameServer)
        {
            // Each failed attempt nests one more coroutine, and the first call resumes only after
            // a request finally succeeds.
            yield return StartCoroutine(setTBotReplayToGameServer());
        }
        
        yield return 0;
    }
    
}
