/*
 * Logs the player in against the game server from the canvas entry path and copies the server's
 * reply into shared client state. The coroutine builds a form body from encrypted stored
 * preferences, the screen size and the played-friend list, then waits on the CWWWManager POST
 * coroutine and handles the reply in one callback. On success the callback fills the static user
 * record and the CFileManger, CMainSceneManager, MyInfo and MyGameInfo singletons, mostly from
 * positional JSON arrays, and saves several of them to files as it goes. On failure it shows a
 * sync-failed alert whose confirm button starts this same coroutine again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using UnityEngine;
using System.Security.Cryptography;


public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Coroutine, so it must be run through StartCoroutine. It finishes one frame after the POST
    /// coroutine completes. Its only result is the side effects made by the response callback. A
    /// retry from the failure popup starts a fresh, independent run of this method and does not
    /// wait for it.
    /// </summary>
    public IEnumerator setCanvasUserInitToGameSever()
    {
        // IsBreak is raised before any work is done. The success path lowers it again only near
        // the end, after the attendance log has been written. The failure path raises it again
        // before showing the alert.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        // Accumulates the comma-separated friend list sent as "fid". It stays empty when the
        // player has no played friends and no Facebook key.
        string StrIDs = string.Empty;
        // The response callback writes straight into this static record, so it must exist before
        // the request goes out. An existing record is reused, and fields the server does not send
        // keep their old values.
        if (CFileManger.mcd_userInfo == null)
            CFileManger.mcd_userInfo = new CFileManger.mcd_UserInfoNew();

        // Initialised to null here and assigned exactly once below, just before the request is
        // sent.
        string postData = null;
        // The player's own Facebook key. It is used twice: to skip the player's own entry in the
        // friend list, and to append the player at the end of "fid".
        string strMyFID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strFBUser_Key;
        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
        {
            // Counts the friends already written, so that the first friend is written without a
            // leading comma.
            int iCount = 0;
            // Friends are joined in list order. Note that an entry is skipped by comparing its
            // Facebook key, but the value written is the entry's user key.
            foreach (CFileManger.mcd_FacebookUserInfo FriendInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
            {
                // Drops the player's own entry if it appears in the played-friend list, so the
                // player is added only once, at the end.
                if (FriendInfo.strFBUser_Key.Equals(strMyFID))
                    continue;

                // Example: friends with user keys "10" and "11" give "10,11" after this loop.
                if (iCount == 0)
                    StrIDs = FriendInfo.strUser_Key;
                else
                    StrIDs = StrIDs + "," + FriendInfo.strUser_Key;

                iCount++;
            }
        }

        // Appends the player's own Facebook key last. Continuing the example, with own key "F" the
        // list becomes "10,11,F". With no friends it is just "F". With an empty own key the list
        // is left as it was.
        if (!string.IsNullOrEmpty(strMyFID))
        {
            if (!string.IsNullOrEmpty(StrIDs))
                StrIDs = StrIDs + "," + strMyFID;
            else
                StrIDs = strMyFID;
        }

        // The empty-string start value is overwritten on the very next line.
        string strDisplay = string.Empty;
        // Reports the screen size as width, " X ", height. For example, a 1080 by 1920 screen is
        // sent as "1080 X 1920".
        strDisplay = CScreenManager.Instance.m_MyPhoneScreenW + " X " + CScreenManager.Instance.m_MyPhoneScreenH;
        // Form body for the login call. type is fixed at 2, and cn and uid are sent as literal -1
        // because the user number is not known until the reply arrives. The id, token, locale, fb
        // and auth values come from the encrypted preference store. The channel fields repeat the
        // player's Facebook key and nickname, and fid carries the joined list built above.
        postData = "type=2" +
                    "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID) +
                    "&token=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, null) +
                    "&cn=-1&uid=-1" +
                    "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) +
                    "&fb=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1") +
                    "&display=" + strDisplay +
                    "&channel_id=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strFBUser_Key +
                    "&channel_name=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name +
                    "&fid=" + StrIDs +
                    "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") +
                    "&ver=" + Singleton<MyGameInfo>.Instance.VER;

        // Waits for the POST coroutine to finish before this method moves on. All result handling
        // happens inside the delegate handed to POST, which receives the parsed reply and a result
        // code.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (SimpleJSON.JSONNode jsonData, emWWWResult result)
        {
            // Only an OK result is parsed. Any other result falls through to the retry popup in
            // the else branch.
            if (result == emWWWResult.emWWWResult_OK)
            {
                // The login counter goes up only on a successful reply, so failed attempts and
                // retries are not counted.
                Singleton<MyInfo>.Instance.m_nLoginCount = Singleton<MyInfo>.Instance.m_nLoginCount + 1;
                // The user number must be stored before basePostData is built two lines below,
                // because that string embeds it.
                CFileManger.mcd_userInfo.strUser_no = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_no];
                // The new hash key is written first so that the GetEncString call in basePostData
                // reads this fresh value and not the one sent in this request.
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);
                // Builds the suffix shared by later requests from this class: uid, auth and ver.
                // It uses the user number and hash key that were just stored.
                basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no +
                    "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") +
                    "&ver=" + Singleton<MyGameInfo>.Instance.VER;

                CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
                CFileManger.mcd_userInfo.strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
                CFileManger.mcd_userInfo.strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
                // The unlimited-heart field is overwritten only when the server sends a non-empty
                // value. An empty value keeps the previous one.
                if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited].Value.Length > 0)
                {
                    CFileManger.mcd_userInfo.strHeart_unlimited = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited];
                    // After the string is set, a negative unlimited-heart value is clamped to 0,
                    // but -999 is left as it is. For example, -5 becomes 0, while -999 stays -999.
                    if (CFileManger.mcd_userInfo.iHeart_unlimited < 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
                        CFileManger.mcd_userInfo.iHeart_unlimited = 0;
                }
                // This value is written again further down from the separate heartTime key, and
                // that later write is the one that remains.
                CFileManger.mcd_userInfo.strHeartTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_Time];
                CFileManger.mcd_userInfo.strHeart_refreshTIme = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_refreshTime];
                // Each element of this array is itself an array. Its first entry is an item id,
                // and the entries after it are that item's values.
                SimpleJSON.JSONArray cd_UserItem = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_item].AsArray;
                SimpleJSON.JSONArray cd_UserItemInfo = null;
                int iJsonCount = 0;
                // iJsonCount is reset for each element, so every item is read from position 0. An
                // empty array leaves all item fields unchanged.
                for (int iItemCount = 0; iItemCount < cd_UserItem.Count; iItemCount++)
                {
                    cd_UserItemInfo = cd_UserItem[iItemCount].AsArray;
                    iJsonCount = 0;
                    // The id is read at position 0 and the cursor moves to 1. Ids with no case
                    // here are ignored. Example: the entry [152, "3", "a", "b"] puts "3", "a" and
                    // "b" into the three hammer fields.
                    switch (cd_UserItemInfo[iJsonCount++].AsInt)
                    {
                        // Ids 151 to 153 each carry three values after the id: a count followed by
                        // two time strings.
                        case 153:
                            CFileManger.mcd_userInfo.strItem_Spray = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strItem_SprayTime = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strBrushTime = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        case 152:
                            CFileManger.mcd_userInfo.strItem_Hammer = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strItem_HammerTime = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strHammerTime = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        case 151:
                            CFileManger.mcd_userInfo.strItem_Butterfly = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strItem_holdTime = (string)cd_UserItemInfo[iJsonCount++];
                            CFileManger.mcd_userInfo.strHoldTime = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        // Ids 154, 101, 103 and 102 carry a single value after the id. Any extra
                        // entries in the array are not read.
                        case 154:
                            CFileManger.mcd_userInfo.strItem_Disjoint = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        case 101:
                            CFileManger.mcd_userInfo.strItem_block = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        case 103:
                            CFileManger.mcd_userInfo.strItem_time = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                        case 102:
                            CFileManger.mcd_userInfo.strItem_Sunder = (string)cd_UserItemInfo[iJsonCount++];
                            break;
                    }
                }
                CFileManger.mcd_userInfo.strStage_current = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_current];
                // The boss-clear count sets the story index in steps of two. A value from 3 to 4
                // gives 1, 5 to 6 gives 2, 7 to 8 gives 3, and 9 to 10 gives 4. For example, a
                // count of 6 gives 2. A count below 3, or 11 and above, leaves the story index
                // unchanged.
                CFileManger.mcd_userInfo.iBossClear_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_boss].AsInt;
                if (CFileManger.mcd_userInfo.iBossClear_Count >= 3 && CFileManger.mcd_userInfo.iBossClear_Count < 5)
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 1;
                else if (CFileManger.mcd_userInfo.iBossClear_Count >= 5 && CFileManger.mcd_userInfo.iBossClear_Count < 7)
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 2;
                else if (CFileManger.mcd_userInfo.iBossClear_Count >= 7 && CFileManger.mcd_userInfo.iBossClear_Count < 9)
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 3;
                else if (CFileManger.mcd_userInfo.iBossClear_Count >= 9 && CFileManger.mcd_userInfo.iBossClear_Count < 11)
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 4;

                CFileManger.mcd_userInfo.strStage_max = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_max];
                CFileManger.mcd_userInfo.strServer_Time = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];
                CFileManger.mcd_userInfo.strServer_Version = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_version];

                // The episode list is kept as raw JSON text, for other code to parse later.
                CFileManger.mcd_userInfo.strEpisodeList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episodeList].ToString();

                // This write replaces the heart time set earlier from the heart_Time key.
                CFileManger.mcd_userInfo.strHeartTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heartTime];
                CFileManger.mcd_userInfo.strTicketTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_ticketTime];


                // The tutorial flag is read here, but it is only copied to the scene manager after
                // the preference writes below.
                int nCanvasTutorial = jsonData["canvasTutorial"].AsInt;
                // Marks the Facebook first-login preference as done and clears the in-memory flag
                // for that popup.
                CEncPlayerPreData.SetEncString("FirstFacebook", "1");
                SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup = false;

                CEncPlayerPreData.SetEncInt("LocalPushGift", 2);


                // The local-push call removes the scheduled notifications before calling
                // Set_LocalPush. This order keeps the reschedule from stacking on top of the old
                // entries.
                SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial = nCanvasTutorial;
                SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
                SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();

                // The friend-invite count is stored in the encrypted preferences rather than in a
                // manager field.
                int nFriendInviteCount = jsonData["friendInvite"].AsInt;
                CEncPlayerPreData.SetEncInt("FriendInviteCount", nFriendInviteCount);

                // The first-login flag is only ever set to true here. A reply without firstLogin
                // equal to 1 leaves the earlier value unchanged.
                if (jsonData["firstLogin"].AsInt == 1)
                    SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstFacebookLogin = true;

                SingletonNotCreate<CMainSceneManager>.Instance.m_nLoginPop = jsonData["loginPop"].AsInt;


                // Shared cursor for the positional shop, item and event arrays below. Each loop
                // sets it back to 0 for every element.
                int nShopIndex = 0;
                int nFirstEpisode = jsonData["episodeStart"].AsInt;

                // The episodeStart value is stored as the free-episode number.
                SingletonNotCreate<CFileManger>.Instance.mcd_freeEpisode.iFreeEpisode = nFirstEpisode;

                // The three shop lists are cleared and rebuilt from the reply. An empty or missing
                // array leaves that list empty.
                SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();
                SimpleJSON.JSONArray arrayShopRuby = jsonData["shopRuby"].AsArray;
                // Each ruby product is a six-value array: number, count, price, type, bonus and
                // total count, read in that order.
                for (int nRubyIndex = 0; nRubyIndex < arrayShopRuby.Count; nRubyIndex++)
                {
                    nShopIndex = 0;
                    CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                    data.iProduct_no = arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Count = arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsInt;
                    data.fProduct_Price = arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsFloat;
                    data.iProduct_Type = arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Bonus = arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsInt;
                    // The total count arrives as a float and is cast to int, which drops the
                    // fraction. For example, 12.7 becomes 12.
                    data.iProduct_AllCount = (int)arrayShopRuby[nRubyIndex].AsArray[nShopIndex++].AsFloat;
                    SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(data);
                }


                // The gold shop uses the same six-position layout as the ruby shop.
                SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Clear();
                SimpleJSON.JSONArray arrayShopGold = jsonData["shopGold"].AsArray;
                for (int nGoldIndex = 0; nGoldIndex < arrayShopGold.Count; nGoldIndex++)
                {
                    nShopIndex = 0;
                    CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                    data.iProduct_no = arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Count = arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsInt;
                    data.fProduct_Price = arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsFloat;
                    data.iProduct_Type = arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Bonus = arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_AllCount = (int)arrayShopGold[nGoldIndex].AsArray[nShopIndex++].AsFloat;
                    SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Add(data);
                }


                // The heart shop uses the same six-position layout again.
                SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();
                SimpleJSON.JSONArray arrayShopHeart = jsonData["shopHeart"].AsArray;
                for (int nHeartIndex = 0; nHeartIndex < arrayShopHeart.Count; nHeartIndex++)
                {
                    nShopIndex = 0;
                    CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                    data.iProduct_no = arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Count = arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsInt;
                    data.fProduct_Price = arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsFloat;
                    data.iProduct_Type = arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_Bonus = arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsInt;
                    data.iProduct_AllCount = (int)arrayShopHeart[nHeartIndex].AsArray[nShopIndex++].AsFloat;
                    SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(data);
                }

                // Saved once, after all three shop lists are rebuilt, so the file holds the three
                // together.
                SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile();



                // Each shop item is a four-value array: item number, ruby price, gold price and
                // discount price.
                SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
                SimpleJSON.JSONArray arrayItemInfo = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_shopItem].AsArray;
                // This reset has no effect, because the loop sets the cursor back to 0 for each
                // element anyway.
                nShopIndex = 0;
                for (int i = 0; i < arrayItemInfo.Count; i++)
                {
                    nShopIndex = 0;
                    CFileManger.mcd_ItemInfo data = new CFileManger.mcd_ItemInfo();
                    data.iItem_no = arrayItemInfo[i].AsArray[nShopIndex++].AsInt;
                    data.iItem_ruby = arrayItemInfo[i].AsArray[nShopIndex++].AsInt;
                    data.iItem_gold = arrayItemInfo[i].AsArray[nShopIndex++].AsInt;
                    data.iItem_DiscountPrice = arrayItemInfo[i].AsArray[nShopIndex++].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(data);
                }

                // The item list is saved right after it is rebuilt.
                SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();


                // A fixed six-position array. Positions 0 to 2 are the continue-move prices for
                // tiers 1 to 3, and positions 3 to 5 are the discount prices for the same tiers.
                SimpleJSON.JSONArray arrayItemInfoMove = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_itemContinue].AsArray;
                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_Price = arrayItemInfoMove[0].AsInt;
                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_Price = arrayItemInfoMove[1].AsInt;
                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_Price = arrayItemInfoMove[2].AsInt;

                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice = arrayItemInfoMove[3].AsInt;
                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice = arrayItemInfoMove[4].AsInt;
                SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice = arrayItemInfoMove[5].AsInt;

                // Saved after all six prices are assigned.
                SingletonNotCreate<CFileManger>.Instance.SaveItemMoveInfoFile();



                SimpleJSON.JSONArray arrayShopEvent = jsonData["shopEvent"].AsArray;
                // The shop event list is rebuilt from scratch each login.
                SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Clear();
                for (int i = 0; i < arrayShopEvent.Count; i++)
                {
                    nShopIndex = 0;
                    // Position 0 of each shop event array is skipped. The bonus is read from
                    // position 1 and the time from position 2.
                    nShopIndex++;
                    CFileManger.mcd_ShopEventInfo data = new CFileManger.mcd_ShopEventInfo();
                    data.iEvent_Bonus = arrayShopEvent[i].AsArray[nShopIndex++].AsInt;
                    // The cursor is not advanced after this last read, so nothing in the array
                    // after position 2 is read.
                    data.iEvent_Time = arrayShopEvent[i].AsArray[nShopIndex].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Add(data);
                }

                // Called after the event list is rebuilt, so CheckItemEvent sees this login's
                // data.
                Singleton<CEventItemManager>.Instance.CheckItemEvent();


                // Each daily attendance reward is a three-value array: item index, count and dress
                // index.
                SingletonNotCreate<CFileManger>.Instance.listAttendItem.Clear();
                SimpleJSON.JSONArray arrayAttendItem = jsonData["dailyItem"].AsArray;
                for (int i = 0; i < arrayAttendItem.Count; i++)
                {
                    CFileManger.mcd_AttendItem data = new CFileManger.mcd_AttendItem();
                    data.iItem_index = arrayAttendItem[i][0].AsInt;
                    data.iItem_count = arrayAttendItem[i][1].AsInt;
                    data.iDressIndex = arrayAttendItem[i][2].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.listAttendItem.Add(data);
                }

                // Box rewards use only the first two positions, index and count. The dress index
                // keeps its default.
                SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Clear();
                SimpleJSON.JSONArray arrayAttendItemBox = jsonData["dailyItemBox"].AsArray;
                for (int i = 0; i < arrayAttendItemBox.Count; i++)
                {
                    CFileManger.mcd_AttendItem data = new CFileManger.mcd_AttendItem();
                    data.iItem_index = arrayAttendItemBox[i][0].AsInt;
                    data.iItem_count = arrayAttendItemBox[i][1].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Add(data);
                }

                // The event alarm array supplies the event count and event point from its
                // positions 0 and 1.
                SimpleJSON.JSONArray arrayEventAlarm = jsonData["eventAlarm"].AsArray;
                for (int i = 0; i < arrayEventAlarm.Count; i++)
                {
                    Singleton<MyInfo>.Instance.iEventCount = arrayEventAlarm[0].AsInt;
                    Singleton<MyInfo>.Instance.iEventPoint = arrayEventAlarm[1].AsInt;
                }

                // A non-zero roulette value is stored as the fail-roulette open count. When it is
                // zero, the friend-feed count is read instead, so only one of the two fields is
                // updated per login.
                int nShowRoulette = jsonData["failureRoulette"].AsInt;
                if (nShowRoulette != 0)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nFailRouletteOpenCount = jsonData["failureRoulette"].AsInt;
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedCount = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeed].AsInt;
                }


                // The feed timer is read in both cases.
                SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedNextTimer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeedTimer].AsInt;


                // Friend-feed rewards are rebuilt from scratch. Each entry holds an index and a
                // count.
                SingletonNotCreate<CFileManger>.Instance.listFriendFeedItem.Clear();
                SimpleJSON.JSONArray arrayListFriendFeed = jsonData["friendFeedReward"].AsArray;
                for (int i = 0; i < arrayListFriendFeed.Count; i++)
                {
                    CFileManger.mcd_AttendItem data = new CFileManger.mcd_AttendItem();
                    data.iItem_index = arrayListFriendFeed[i][0].AsInt;
                    data.iItem_count = arrayListFriendFeed[i][1].AsInt;

                    // The dress index is optional. It is read only when the entry has more than
                    // two values, and otherwise the new object keeps its default.
                    if (arrayListFriendFeed[i].Count > 2)
                    {
                        data.iDressIndex = arrayListFriendFeed[i][2].AsInt;
                    }
                    SingletonNotCreate<CFileManger>.Instance.listFriendFeedItem.Add(data);
                }

                //밸런타인 이벤트
                SimpleJSON.JSONArray arrayValentineEvent = jsonData["valentineEvent"].AsArray;
                // The Valentine event data is a fixed three-position array: event number followed
                // by two dress indices.
                Singleton<MyInfo>.Instance._valentineInfo.iEventNum = arrayValentineEvent[0].AsInt;
                Singleton<MyInfo>.Instance._valentineInfo.iDressIndex1 = arrayValentineEvent[1].AsInt;
                Singleton<MyInfo>.Instance._valentineInfo.iDressIndex2 = arrayValentineEvent[2].AsInt;

                SimpleJSON.JSONArray arrayEvent = jsonData["eventList"].AsArray;
                for (int i = 0; i < arrayEvent.Count; i++)
                {
                    // Each event is a 13-value positional array. Its order matches the field
                    // comments below.
                    SimpleJSON.JSONArray eventData = arrayEvent[i].AsArray;
                    int index = 0;
                    // Position 0 is read without moving the cursor, only to find an existing event
                    // with that number. That event is updated in place, or a new one is created,
                    // and the same position is then read again as iEventNum.
                    mcd_EventInfo cdEventInfo = Singleton<MyInfo>.Instance.FindEvent(eventData[index].AsInt);
                    if (cdEventInfo == null)
                        cdEventInfo = new mcd_EventInfo();

                    cdEventInfo.iEventNum = eventData[index++].AsInt;                       // 이벤트 번호
                    cdEventInfo.iEventTime = eventData[index++].AsInt;                       // 이벤트 기간
                    cdEventInfo.iEventType = eventData[index++].AsInt;                       // 이벤트 타입
                    cdEventInfo.iStageIndex = eventData[index++].AsInt;                       // 맵idx
                    cdEventInfo.iItemIndex = eventData[index++].AsInt;                       // 재화idx
                    cdEventInfo.iEvnetClear = eventData[index++].AsInt;                       // 달성점수
                    cdEventInfo.iContentType = eventData[index++].AsInt;                       // 이벤트 상세 타입
                    cdEventInfo.strTitleText = eventData[index++].Value;                       // 이벤트 제목
                    cdEventInfo.strContentText = eventData[index++].Value;                       // 이벤트 내용
                    cdEventInfo.strEvnetTitleURL = eventData[index++].Value;                       // 이벤트타이틀 URL
                    cdEventInfo.strEvnetSpineURL = eventData[index++].Value;                       // 이벤트스파인 URL
                    cdEventInfo.iSpineVer = eventData[index++].AsInt;                       // 이벤트스파인 버전
                    cdEventInfo.strEvnetContentURL = eventData[index++].Value;                       // 이벤트컨텐츠 URL
                    // Both updated and new events are passed to AddEvnetList.
                    Singleton<MyInfo>.Instance.AddEvnetList(cdEventInfo);
                }

                // The costume tutorial flag is stored as a string.
                CFileManger.mcd_userInfo.strCoustume_Tutorial = (string)jsonData["dressTutorial"];
                int nSlotIndex = jsonData["slotChoice"].AsInt;
                // Slot choices of zero or below are stored as 0. For example, -1 becomes 0.
                if (nSlotIndex <= 0)
                    nSlotIndex = 0;
                CFileManger.mcd_userInfo.iSlotIndex = nSlotIndex;
                // The user record is saved at this point. Fields written to mcd_userInfo after
                // this line are only in memory until the next save.
                CFileManger.SaveUserInfoFile();

                SimpleJSON.JSONArray arrayCostumeSlot = jsonData["slotList"].AsArray;
                // The stored slots are loaded first, so that FindCostumeSlot can match server
                // entries against saved ones and update them rather than add fresh objects.
                SingletonNotCreate<CFileManger>.Instance.LoadCostumeSlotFile();
                for (int i = 0; i < arrayCostumeSlot.Count; i++)
                {
                    SimpleJSON.JSONArray CostumeSlotInfo = arrayCostumeSlot[i].AsArray;
                    int index = 0;

                    // The slot number is read without moving the cursor, to look up an existing
                    // slot. It is then read again as iSlotIndex.
                    int nTempIndex = CostumeSlotInfo[index].AsInt;
                    CFileManger.mcd_CostumeSlot data = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot(nTempIndex);
                    if (data == null)
                        data = new CFileManger.mcd_CostumeSlot();

                    data.iSlotIndex = CostumeSlotInfo[index++].AsInt;   // 슬롯 번호
                    data.iDressIndex = CostumeSlotInfo[index++].AsInt;   // 코스튬 번호
                    // Each slot is a three-value array: slot number, dress number and state.
                    data.iSlotState = CostumeSlotInfo[index++].AsInt;   // 사용여부

                    if (data.iSlotIndex == 0 && data.iDressIndex <= 0)  // 첫 슬롯에 코스튬이 없으면 기본 코스튬 지정.
                        data.iDressIndex = 1001;

                    SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot(data);
                }
                // Saved once, after every server slot has been merged.
                SingletonNotCreate<CFileManger>.Instance.SaveCostumeSlotFile();

                SimpleJSON.JSONArray arrayCostumeData = jsonData["dressList"].AsArray;
                // Loaded first so that saved download flags and versions are available for the
                // comparisons below.
                SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();
                for (int i = 0; i < arrayCostumeData.Count; i++)
                {
                    // Each costume is a 23-value positional array. Positions 0 to 15 are the stats
                    // and item grants. After them come the spine version, icon version, icon URL,
                    // skill type array, skill percent array, mana value and move value.
                    SimpleJSON.JSONArray CostumeDataArray = arrayCostumeData[i].AsArray;
                    int index = 0;

                    // The dress number is read without moving the cursor, to find the stored
                    // entry. It is then read again as iDressIndex.
                    int nTempIndex = CostumeDataArray[index].AsInt;
                    CFileManger.mcd_CostumeData data = SingletonNotCreate<CFileManger>.Instance.FindCostumeData(nTempIndex);
                    if (data == null)
                        data = new CFileManger.mcd_CostumeData();

                    data.iDressIndex = CostumeDataArray[index++].AsInt;  // 코스튬 번호
                    data.iGainIndex = CostumeDataArray[index++].AsInt;  // 획득방법
                    data.iBuyRubyPrice = CostumeDataArray[index++].AsInt;  // 구매가격(루비)
                    data.iBuyGoldPrice = CostumeDataArray[index++].AsInt;  // 구매가격(골드)
                    data.iBuySalePrice = CostumeDataArray[index++].AsInt;  // 할인 구매가격
                    data.iSellGoldPrice = CostumeDataArray[index++].AsInt;  // 판매 골드
                    data.fHeartBooster = CostumeDataArray[index++].AsFloat;  // 코스튬 능력치(생명)
                    data.fHoldBooster = CostumeDataArray[index++].AsFloat;  // 코스튬 능력치(지배)
                    data.fHammerBooster = CostumeDataArray[index++].AsFloat;  // 코스튬 능력치(망치)
                    data.fBrushBooster = CostumeDataArray[index++].AsFloat;  // 코스튬 능력치(브러쉬)
                    data.iItemType1 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템1)
                    data.iItemCount1 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템1 개수)
                    data.iItemAddCount1 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템1 추가개수)
                    data.iItemType2 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템2)
                    data.iItemCount2 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템2 개수)
                    data.iItemAddCount2 = CostumeDataArray[index++].AsInt;  // 코스튬 제공(아이템2 추가개수)

                    // Costumes marked as a resource are always flagged as downloaded. For other
                    // costumes, the stored spine version is compared with the incoming one before
                    // it is overwritten. A change clears the download flag. For example, stored 3
                    // and incoming 4 gives false, while equal versions leave the stored flag
                    // unchanged.
                    if (data.IsResource == true)
                    {
                        data.IsDownLoad = true;
                    }
                    else
                    {
                        // The cursor is not advanced here, so the next line reads the same spine
                        // version again.
                        if (data.iSpineVer != CostumeDataArray[index].AsInt)
                        {
                            data.IsDownLoad = false;
                        }
                    }
                    // Assigned only after the comparison above. Assigning it first would make the
                    // versions always equal, and a changed spine would never be re-downloaded.
                    data.iSpineVer = CostumeDataArray[index++].AsInt;  // 코스튬 스파인 버전


                    // The icon follows the same rule as the spine. Resource icons count as
                    // downloaded, and a changed icon version clears the flag.
                    if (data.IsResourceIcon == true)
                    {
                        data.IsDownLoadIcon = true;
                    }
                    else
                    {
                        if (data.iIconVer != CostumeDataArray[index].AsInt)
                            data.IsDownLoadIcon = false;
                    }
                    data.iIconVer = CostumeDataArray[index++].AsInt;  // 코스튬 아이콘 버전
                    data.strIconURL = (string)CostumeDataArray[index++];  // 코스튬 아이콘 URL


                    // Two parallel arrays. The skill type at position j picks which skill field
                    // receives the percent at the same position j, so the percent array must be at
                    // least as long as the type array.
                    SimpleJSON.JSONArray arraySlotInfo = CostumeDataArray[index++].AsArray;
                    SimpleJSON.JSONArray arrayPercentSlotInfo = CostumeDataArray[index++].AsArray;
                    for (int j = 0; j < arraySlotInfo.Count; j++)
                    {
                        // Types 1 to 4 map to color, bubble, jelly and oil. Other type values are
                        // ignored. For example, types [2, 4] with percents [0.1, 0.3] set bubble
                        // to 0.1 and oil to 0.3.
                        if (arraySlotInfo[j].AsInt == 1)
                            data.fSkillPercentColor = arrayPercentSlotInfo[j].AsFloat;
                        else if (arraySlotInfo[j].AsInt == 2)
                            data.fSkillPercentBubble = arrayPercentSlotInfo[j].AsFloat;
                        else if (arraySlotInfo[j].AsInt == 3)
                            data.fSkillPercentJelly = arrayPercentSlotInfo[j].AsFloat;
                        else if (arraySlotInfo[j].AsInt == 4)
                            data.fSkillPercentOil = arrayPercentSlotInfo[j].AsFloat;
                    }

                    data.fManaProperties = CostumeDataArray[index++].AsFloat;  // 망치/브러쉬 능력치
                    data.iMoveProperties = CostumeDataArray[index++].AsInt;      // 이동제한 추가시간
                    // Passed on whether the entry was found or newly created, like the slots
                    // above.
                    SingletonNotCreate<CFileManger>.Instance.AddCostumeData(data);
                }

                // Saved once, after every costume has been merged.
                SingletonNotCreate<CFileManger>.Instance.SaveCostumeDataFile();

                SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex = jsonData["mapTheme"].AsInt;
                // slotPrice is a two-value array: normal price first, then sale price.
                CFileManger.mcd_userInfo.iSlotPrice = jsonData["slotPrice"][0].AsInt;
                CFileManger.mcd_userInfo.iSlotSalePrice = jsonData["slotPrice"][1].AsInt;

                // Both stage reward tables are kept as JSON array text, for parsing by other code.
                SingletonNotCreate<CFileManger>.Instance.m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldNormal = jsonData["normalReward"].AsArray.ToString();
                SingletonNotCreate<CFileManger>.Instance.m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldHard = jsonData["hardReward"].AsArray.ToString();


                // The three friend ticket values and the server time are also copied into the
                // episode info. The server time read here uses the same key as the one in the user
                // record.
                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket1];
                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket2];
                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket3];
                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strServerTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];

                // mailCount holds the message count and the gift count. The total is their sum.
                // For example, 3 and 2 give 5.
                SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nShowAttendPopup = jsonData["dailyBonus"].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendMonth = jsonData["dailyBonusMonth"].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount = jsonData["dailyBonusCount"].AsInt;

                // The mobile popup is applied only when position 0 of toMobilePopup gives a
                // non-empty string. Position 1 is the image URL.
                if (!string.IsNullOrEmpty(jsonData["toMobilePopup"][0].ToString()))
                {
                    Singleton<MyGameInfo>.Instance.m_nMobilceInducePop = jsonData["toMobilePopup"][0].AsInt;
                    Singleton<MyGameInfo>.Instance.m_strMobilceInduceUrl = (string)jsonData["toMobilePopup"][1];

                    // The image coroutine is started without being waited on, and only when a URL
                    // is present.
                    if (!string.IsNullOrEmpty(Singleton<MyGameInfo>.Instance.m_strMobilceInduceUrl))
                        StartCoroutine(CorGetImgMobileInduce());
                }

                // Marks the user data as initialised. The steps after this line are notifications,
                // logs and event data.
                SingletonNotCreate<CMainSceneManager>.Instance.m_bInitUserInfo = true;


                // When iHeart is 5 or more, the life-full local notification is removed.
                if (CFileManger.mcd_userInfo.iHeart >= 5)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText("ID_LocalPush_LifeFull"));
                }


                // Join and login logs are sent only when logging is enabled in the scene manager.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true)
                {
                    // sign equal to 0 builds a fresh join record from the current time, language,
                    // OS and player id, keeps it in the log manager and sends it. Any other value
                    // resends the join record saved on the device, and only if LoadJoinInfoFile
                    // reports success.
                    if (jsonData["sign"].AsInt == 0)
                    {
                        CLogFileManager.mcd_JoinInfo Local_join;
                        Local_join = new CLogFileManager.mcd_JoinInfo();
                        Local_join.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                        Local_join.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                        Local_join.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                        Local_join.strUserId = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null);
                        SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo = Local_join;
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendJoinToServer(Local_join));
                    }
                    else
                    {
                        if (SingletonNotCreate<CLogFileManager>.Instance.LoadJoinInfoFile())
                        {
                            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendJoinToServer(SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo));
                        }
                    }
                    // The login log call runs after either join branch.
                    SingletonNotCreate<CNewLogDataManager>.Instance.Set_LoginLog(false);
                }

                // The attendance record is built only when m_nShowAttendPopup is 0.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowAttendPopup == 0)
                {
                    // Saved attendance records are loaded first, so the new record is appended to
                    // them rather than replacing them.
                    SingletonNotCreate<CLogFileManager>.Instance.LoadAttendInfoFile();
                    // The reward is looked up by the attendance count from this reply. That is why
                    // dailyItem had to be rebuilt earlier in this callback.
                    CFileManger.mcd_AttendItem ItemInfo = SingletonNotCreate<CFileManger>.Instance.GetListAttendItem(SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount);
                    int iCount = ItemInfo.iItem_count;
                    int iIndex = ItemInfo.iItem_index;

                    CLogFileManager.mcd_AttendInfo Local_Attend;
                    Local_Attend = new CLogFileManager.mcd_AttendInfo();
                    Local_Attend.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                    Local_Attend.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    Local_Attend.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    // The logged count is one more than the server value. For example, a count of
                    // 4 is logged as 5.
                    Local_Attend.iCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount + 1;

                    // Branch order matters. A dress reward wins over every index check and is
                    // logged as that dress with a count of "1".
                    if (ItemInfo.iDressIndex > 0)
                    {
                        Local_Attend.strGetItemIdx = string.Empty + ItemInfo.iDressIndex;
                        Local_Attend.strGetItemCount = "1";
                    }
                    else if (iIndex == 501)
                    {
                        Local_Attend.iGetRuby = iCount;
                        Local_Attend.iGetGold = 0;
                        Local_Attend.iGetHeart = 0;
                        Local_Attend.strGetItemIdx = string.Empty;
                        Local_Attend.strGetItemCount = string.Empty;
                    }
                    else if (iIndex == 502)
                    {
                        Local_Attend.iGetRuby = 0;
                        Local_Attend.iGetGold = iCount;
                        Local_Attend.iGetHeart = 0;
                        Local_Attend.strGetItemIdx = string.Empty;
                        Local_Attend.strGetItemCount = string.Empty;
                    }
                    else if (iIndex == 503)
                    {
                        Local_Attend.iGetRuby = 0;
                        Local_Attend.iGetGold = 0;
                        Local_Attend.iGetHeart = iCount;
                        Local_Attend.iGetCanvasHeart = 0;
                        Local_Attend.strGetItemIdx = string.Empty;
                        Local_Attend.strGetItemCount = string.Empty;
                    }
                    else if (iIndex >= 651 && iIndex <= 653)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Count > 0)
                        {
                            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Count; i++)
                            {
                                if (i == 0)
                                {
                                    Local_Attend.strGetItemIdx = SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[i].strItem_index;
                                    Local_Attend.strGetItemCount = SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[i].strItem_count;
                                }
                                else
                                {
                                    Local_Attend.strGetItemIdx = Local_Attend.strGetItemIdx + SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[i].strItem_index;
                                    Local_Attend.strGetItemCount = Local_Attend.strGetItemCount + SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[i].strItem_count;
                                }
                            }
                        }
                    }
                    else
                    {
                        Local_Attend.iGetRuby = 0;
                        Local_Attend.iGetGold = 0;
                        Local_Attend.iGetHeart = 0;
                        Local_Attend.iGetCanvasHeart = 0;
                        Local_Attend.strGetItemIdx = string.Empty + iIndex;
                        Local_Attend.strGetItemCount = string.Empty + iCount;
                    }
                    // The new record is added to the loaded list and the whole list is written
                    // back to the file.
                    SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Add(Local_Attend);
                    SingletonNotCreate<CLogFileManager>.Instance.SaveAttendInfoFile();

                    // The full attendance log is sent only when logging is enabled. The record is
                    // saved to the file in either case.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true)
                    {
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendAttendAllInfo());
                    }
                }

                // 로딩 인디케이터 종료.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;


                // The notice text is handed to the scene manager as is.
                string strNotice = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_notice];
                SingletonNotCreate<CMainSceneManager>.Instance.m_strNoticePop = strNotice;

                // The player is marked online only on this success path.
                Singleton<MyInfo>.Instance.isOnline = true;

                //이벤트 인앱
                int icurr = 0;
                // Each in-app event entry has eight positions. Positions 0 and 1 are the event
                // code and buy type as strings. Positions 2 to 6 are five more strings, and
                // position 7 is the event type.
                SimpleJSON.JSONArray arrayPayEvent = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payEvent].AsArray;
                if (arrayPayEvent != null && arrayPayEvent.Count > 0)
                {
                    string strTempID = "-1";
                    string strGoods_idx = "-1";
                    int nEventCode = -1;
                    int nBuyType = -1;
                    // nBuyType is not reset at the top of each pass, but every entry that passes
                    // the empty check sets it in one of the two try blocks.
                    foreach (SimpleJSON.JSONArray itemarrayPayEvent in arrayPayEvent)
                    {
                        icurr = 0;
                        nEventCode = -1;
                        strTempID = "-1";
                        strGoods_idx = "-1";
                        strTempID = (string)itemarrayPayEvent[icurr++];
                        strGoods_idx = (string)itemarrayPayEvent[icurr++];

                        // Entries with an empty code or an empty buy type are skipped entirely.
                        if (!string.IsNullOrEmpty(strTempID) && !string.IsNullOrEmpty(strGoods_idx))
                        {
                            try
                            {
                                // A code that does not parse is logged and replaced with -1, so a
                                // bad entry is still added under key -1.
                                nEventCode = int.Parse(strTempID);
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogError("devlog user info nEventCode ipa e : " + e.ToString());
                                nEventCode = -1;
                            }
                            try
                            {
                                nBuyType = int.Parse(strGoods_idx);
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogError("devlog user info nBuyType ipa e : " + e.ToString());
                                nBuyType = -1;
                            }
                            // Dictionary.Add throws if the key is already present. Event codes
                            // must therefore be unique in this list and must not already be in
                            // m_dicEventInapp.
                            Singleton<MyGameInfo>.Instance.m_dicEventInapp.Add(nEventCode, new CDataEventInapp(nEventCode, nBuyType, (string)itemarrayPayEvent[icurr++], (string)itemarrayPayEvent[icurr++], (string)itemarrayPayEvent[icurr++], (string)itemarrayPayEvent[icurr++], (string)itemarrayPayEvent[icurr++], (emPayEventType)itemarrayPayEvent[icurr].AsInt));
                        }
                    }

                    // payPop is read only when the event list above is non-empty and the key has a
                    // value. The mission image load runs after it is set.
                    if (!string.IsNullOrEmpty(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop]))
                    {
                        Singleton<MyGameInfo>.Instance.m_nPayPop = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop].AsInt;
                        GetImgEventInappMission();
                    }
                }

                // The cursor and the variable are reused for the main event array, so they are
                // reset here.
                icurr = 0;
                arrayPayEvent = null;

                // The main event is nine positional values followed, at position 9, by a list of
                // sub-arrays.
                arrayPayEvent = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_eventMain].AsArray;
                if (arrayPayEvent != null && arrayPayEvent.Count > 0)
                {
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strPopupTitle = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strStartTime = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strEndTime = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrl = (string)arrayPayEvent[icurr++];
                    
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrlFileName = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrl = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrlFileName = (string)arrayPayEvent[icurr++];
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_nUnixEndTime = arrayPayEvent[icurr++].AsInt;
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_nUnixOpenControlTime = arrayPayEvent[icurr++].AsInt;
                    // icurr moves past the list here. After this line, the outer cursor is no
                    // longer used, which is why the loop can reset it.
                    SimpleJSON.JSONArray listarrayPayEvent = arrayPayEvent[icurr++].AsArray;
                    foreach (SimpleJSON.JSONArray itemarrayPayEvent in listarrayPayEvent)
                    {
                        // Each sub-array is read with the same cursor starting again at 0. Its
                        // layout is four floats, three ints, then three strings.
                        icurr = 0;
                        MyGameInfo.CDataEventHeartOneInfo tempResult = new MyGameInfo.CDataEventHeartOneInfo(
                               itemarrayPayEvent[icurr++].AsFloat,
                               itemarrayPayEvent[icurr++].AsFloat,
                               itemarrayPayEvent[icurr++].AsFloat,
                               itemarrayPayEvent[icurr++].AsFloat,
                               itemarrayPayEvent[icurr++].AsInt,
                               itemarrayPayEvent[icurr++].AsInt,
                               itemarrayPayEvent[icurr++].AsInt,
                               (string)itemarrayPayEvent[icurr++],
                               (string)itemarrayPayEvent[icurr++],
                               (string)itemarrayPayEvent[icurr++]);

                        // Entries are appended to the existing m_listEvent.
                        Singleton<MyGameInfo>.Instance.m_cDataEvent.m_listEvent.Add(tempResult);
                    }

                    // The image load for the buy event runs only when the main event array is
                    // present and non-empty.
                    GetImgBuyEvent();
                }



            }
            else
            {
                // On any non-OK result, IsBreak stays raised while the sync-failed alert is shown.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed,
                                   delegate (Map_Define.emAlertPopupType mPopupType, int nResult)
                                   {
                                       // Only a result of 1 retries. Any other choice leaves the
                                       // login unfinished.
                                       if (nResult == 1)
                                       {
                                           // The indicator is shown again before the retry, except
                                           // on the title scene.
                                           if (!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
                                           {
                                               SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                                           }
                                           // Starts a new run of this coroutine, which rebuilds
                                           // the request from current state. The alert callback
                                           // does not wait for it.
                                           StartCoroutine(setCanvasUserInitToGameSever());
                                       }
                                   });
            }
        }));



        // Yields one frame after the POST has finished, then the coroutine ends.
        yield return 0;
    }
}
