/*
 * Applies the game server's reply to the post-login user-info request. A successful reply is
 * parsed field by field into CFileManger.mcd_userInfo, lists on CFileManger.Instance, flags on
 * CMainSceneManager.Instance and encrypted prefs. The shop, item and continue-move tables are then
 * written to files, and join, attendance and present log uploads are started. A failed reply
 * either runs an offline login from locally saved files, granting any pending local-push reward
 * first, or shows a sync-failed alert whose confirm button retries the request. The work is spread
 * over several frames by yielding WaitForEndOfFrame between groups of fields.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Map_Define;
using SimpleJSON;
using System.Security.Cryptography;
using Random = UnityEngine.Random;
public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Coroutine run with the parsed reply and its transport result. Only emWWWResult_OK takes the
    /// parsing path; any other result goes to the offline or retry branch. Most array reads below
    /// are positional, so the server must send each array with its elements in exactly the order
    /// read here.
    /// </summary>
    private IEnumerator CorKakaoSetUserInfoResult(JSONNode jsonData, emWWWResult result)
    {
        // Stamped before the result is checked, so _dCheckLoginTime records every attempt in Unix
        // milliseconds, whether it succeeds or fails.
        _dCheckLoginTime = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(DateTime.UtcNow);
        if (result == emWWWResult.emWWWResult_OK)
        {
            // The first frame break; each later WaitForEndOfFrame likewise ends one batch of
            // parsing and resumes the rest on the next frame.
            yield return new WaitForEndOfFrame();

            // Counts only successful logins; the failure branch never increments it.
            Singleton<MyInfo>.Instance.m_nLoginCount++;

            CFileManger.mcd_userInfo.strUser_no = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_no];
            // The PID comes from encrypted prefs under keyPlayerId, with
            // StatusManager.Instance.PlayerID passed as the second argument.
            CFileManger.mcd_userInfo.strUser_PID = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

            // The hash key must be stored before basePostData is built on the next line, because
            // that line reads it back from encrypted prefs with "-1" as the fallback.
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);
            // Shared query suffix appended to later requests: user number, PID, auth hash, client
            // version and OS. The offline branch builds the same string without the pid part.
            basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no + "&pid=" + CFileManger.mcd_userInfo.strUser_PID + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;

            CFileManger.mcd_userInfo.strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
            CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];

            CFileManger.mcd_userInfo.strHeart_refreshTIme = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_refreshTime];
            CFileManger.mcd_userInfo.strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
            // The unlimited-heart field is copied only when the server sent a non-empty value, so
            // an empty value keeps whatever was stored before.
            if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited].Value.Length > 0)
            {
                CFileManger.mcd_userInfo.strHeart_unlimited = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited];
                // After the string is assigned, a non-positive iHeart_unlimited is clamped to 0,
                // except for the exact value -999, which is left as it is.
                if (CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
                {
                    CFileManger.mcd_userInfo.iHeart_unlimited = 0;
                }
            }

            // Owned items arrive as the "myItem" array and are handed to SetMyItem before the
            // stage fields are read.
            SetMyItem(jsonData["myItem"].AsArray);


            yield return new WaitForEndOfFrame();

            CFileManger.mcd_userInfo.strStage_current = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_current];

            // Boss clear count read as an int; it selects the story index below.
            CFileManger.mcd_userInfo.iBossClear_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_boss].AsInt;

            // Maps the count in pairs: 3–4 gives 1, 5–6 gives 2, 7–8 gives 3, 9–10 gives 4. For
            // example, 6 clears set m_nStoryIndex to 2. Counts below 3 or from 11 up leave
            // m_nStoryIndex unchanged.
            if (CFileManger.mcd_userInfo.iBossClear_Count >= 3 && CFileManger.mcd_userInfo.iBossClear_Count < 5)
            {
                CMainSceneManager.Instance.m_nStoryIndex = 1;
            }
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 5 && CFileManger.mcd_userInfo.iBossClear_Count < 7)
            {
                CMainSceneManager.Instance.m_nStoryIndex = 2;
            }
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 7 && CFileManger.mcd_userInfo.iBossClear_Count < 9)
            {
                CMainSceneManager.Instance.m_nStoryIndex = 3;
            }
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 9 && CFileManger.mcd_userInfo.iBossClear_Count < 11)
            {
                CMainSceneManager.Instance.m_nStoryIndex = 4;
            }

            CFileManger.mcd_userInfo.strStage_max = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_max];
            CFileManger.mcd_userInfo.strServer_Time = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];

            CFileManger.mcd_userInfo.strServer_Version = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_version];

            // Stored as raw JSON text through ToString rather than as parsed values.
            CFileManger.mcd_userInfo.strEpisodeList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episodeList].ToString();

            // heart refresh time
            CFileManger.mcd_userInfo.strHeartTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heartTime];

            //ticket refresh time
            CFileManger.mcd_userInfo.strTicketTime = (string)jsonData["openTime"];

            //user replay status
            CFileManger.mcd_userInfo.iUserRePlay = jsonData["replayStatus"].AsInt;

            // Called only after the heart refresh time, heart time and ticket time above have been
            // stored.
            CHeartManager.Instance.Init_Loop();

            CMainSceneManager.Instance.m_nTheHallOfFameGuest = jsonData["theHallOfFameGuest"].AsInt;

            // facebookSignReward values 1 and 2 both store "1" under "FirstFacebook", and 2 also
            // sets m_bAlreadyFacebookPopup. Any other value, including a missing key read as 0,
            // stores "0".
            if (jsonData["facebookSignReward"].AsInt == 1)
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "1");
            }
            else if (jsonData["facebookSignReward"].AsInt == 2)
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "1");

                CMainSceneManager.Instance.m_bAlreadyFacebookPopup = true;
            }
            else
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "0");
            }

            // A missing or non-positive localPushStatus is stored as 0, so "LocalPushGift" never
            // holds a negative value.
            int nPushReward = jsonData["localPushStatus"].AsInt;
            if (nPushReward > 0)
            {
                CEncPlayerPreData.SetEncInt("LocalPushGift", nPushReward);
            }
            else
            {
                CEncPlayerPreData.SetEncInt("LocalPushGift", 0);
            }

            // Clearing and then setting the local pushes again re-registers them against the
            // values just received.
            CMainSceneManager.Instance.UnSet_LocalPush(true);
            CMainSceneManager.Instance.Set_LocalPush();

            int nFriendInvite = jsonData["friendInviteCount"].AsInt;
            // The invite count and reward index are applied only while m_bShowInviteReward is
            // already true. Otherwise friendInviteCount is read but not stored.
            if (CMainSceneManager.Instance.m_bShowInviteReward == true)
            {
                CEncPlayerPreData.SetEncInt("FriendInviteCount", nFriendInvite);

                CMainSceneManager.Instance.m_nShowInviteRewardIndex = jsonData["friendInviteReward"].AsInt;
            }

            // sign equal to 0 only ever sets m_bFirstFacebookLogin to true here; a non-zero sign
            // leaves the flag as it was. The same test later decides whether a fresh join log is
            // built.
            if (jsonData["sign"].AsInt == 0)
            {
                CMainSceneManager.Instance.m_bFirstFacebookLogin = true;
            }

            CMainSceneManager.Instance.m_nLoginPop = jsonData["loginPop"].AsInt;

            int nFree = jsonData["episodeFree"].AsInt;
            CFileManger.Instance.mcd_freeEpisode.iFreeEpisode = nFree;


            yield return new WaitForEndOfFrame();

            // Shared cursor for the positional reads below; it is reset to 0 at the start of every
            // entry.
            int count = 0;

            // The ruby shop list is rebuilt from scratch, so products missing from this reply
            // disappear.
            CFileManger.Instance.listShopRubyInfo.Clear();

            JSONArray ja1 = jsonData["shopRuby"].AsArray;

            // Each shopRuby entry is an array of six values in the order number, count, price,
            // type, bonus, all-count. An entry like [1,10,1.99,0,2,12] gives iProduct_no 1,
            // fProduct_Price 1.99 and iProduct_AllCount 12. The all-count is read as a float and
            // truncated to int.
            for (int i = 0; i < ja1.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();

                //shop_id
                data.iProduct_no = ja1[i].AsArray[count++].AsInt;
                //product_count
                data.iProduct_Count = ja1[i].AsArray[count++].AsInt;
                //product_price
                data.fProduct_Price = ja1[i].AsArray[count++].AsFloat;
                //product_type
                data.iProduct_Type = ja1[i].AsArray[count++].AsInt;
                //product_bonus
                data.iProduct_Bonus = ja1[i].AsArray[count++].AsInt;
                //product_allcount
                data.iProduct_AllCount = (int)ja1[i].AsArray[count++].AsFloat;

                CFileManger.Instance.listShopRubyInfo.Add(data);
            }

            // The heart shop uses the same six-value layout and parsing as the ruby shop above.
            CFileManger.Instance.listShopHeartInfo.Clear();

            JSONArray ja3 = jsonData["shopHeart"].AsArray;
            for (int i = 0; i < ja3.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();

                //shop_id
                data.iProduct_no = ja3[i].AsArray[count++].AsInt;
                //product_count
                data.iProduct_Count = ja3[i].AsArray[count++].AsInt;
                //product_price
                data.fProduct_Price = ja3[i].AsArray[count++].AsFloat;
                //product_type
                data.iProduct_Type = ja3[i].AsArray[count++].AsInt;
                //product_bonus
                data.iProduct_Bonus = ja3[i].AsArray[count++].AsInt;
                //product_allcount
                data.iProduct_AllCount = (int)ja3[i].AsArray[count++].AsFloat;

                CFileManger.Instance.listShopHeartInfo.Add(data);
            }

            // Persists both shop lists. On the failure branch the offline path reloads them with
            // LoadShopInfoFile.
            CFileManger.Instance.SaveShopInfoFile();

            yield return new WaitForEndOfFrame();

            // Each itemList entry holds up to six positional values: number, ruby price,
            // discounted ruby price, count, gold price and discounted gold price.
            JSONArray ja00 = jsonData["itemList"].AsArray;

            CFileManger.Instance.listItemInfo.Clear();
            count = 0;
            for (int i = 0; i < (int)ja00.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ItemInfo data = new CFileManger.mcd_ItemInfo();

                //item_index
                data.iItem_no = ja00[i].AsArray[count++].AsInt;
                //item_ruby
                data.iItem_ruby = ja00[i].AsArray[count++].AsInt;
                //item_DiscountPrice
                data.iItem_DiscountPrice = ja00[i].AsArray[count++].AsInt;
                //item_Count

                int nItemCount = ja00[i].AsArray[count++].AsInt;
                // The count is always read, but it is assigned only when the entry has more than
                // three elements. Otherwise iItem_Count keeps the default of the new mcd_ItemInfo.
                if (ja00[i].Count > 3)
                    data.iItem_Count = nItemCount;
                //item_gold
                data.iItem_gold = ja00[i].AsArray[count++].AsInt;
                //item_DiscountGoldPrice
                data.iItem_DiscountGoldPrice = ja00[i].AsArray[count++].AsInt;

                CFileManger.Instance.listItemInfo.Add(data);
            }

            CFileManger.Instance.SaveItemInfoFile();

            yield return new WaitForEndOfFrame();

            // The itemContinue array must hold at least nine values. Indexes 0–2 are the three
            // prices, 3–5 the discounted prices and 6–8 the move counts, in that order for moves
            // 1, 2 and 3.
            JSONArray ja02 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_itemContinue].AsArray;

            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_Price = ja02[0].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_Price = ja02[1].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_Price = ja02[2].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice = ja02[3].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice = ja02[4].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice = ja02[5].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_num = ja02[6].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_num = ja02[7].AsInt;
            CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_num = ja02[8].AsInt;

            CFileManger.Instance.SaveItemMoveInfoFile();

            yield return new WaitForEndOfFrame();

            JSONArray ja4 = jsonData["shopEvent"].AsArray;
            // The event list is cleared and rebuilt only when AsArray returns an array. Otherwise
            // the previous shop events stay in place.
            if (ja4 != null)
            {
                CFileManger.Instance.listShopEventInfo.Clear();

                for (int i = 0; i < ja4.Count; i++)
                {
                    count = 0;
                    // The extra increment skips element 0 of every entry, so the bonus comes from
                    // index 1 and the time from index 2. For example, [7,20,3600] gives bonus 20
                    // and time 3600.
                    count++;
                    CFileManger.mcd_ShopEventInfo data = new CFileManger.mcd_ShopEventInfo();

                    //event_Bonus
                    data.iEvent_Bonus = ja4[i].AsArray[count++].AsInt;
                    //event_Time
                    data.iEvent_Time = ja4[i].AsArray[count].AsInt;

                    CFileManger.Instance.listShopEventInfo.Add(data);
                }
            }


            // Runs after listShopEventInfo is rebuilt. The open shop popup, if one exists, is told
            // to re-check its item event as well.
            CEventItemManager.Instance.CheckItemEvent();
            if (CMainSceneManager.Instance.ObjectPopupShop != null)
            {
                CMainSceneManager.Instance.ObjectPopupShop.GetComponent<Popup_KaKaoShop>().Check_ItemEvent();
            }

            CFileManger.Instance.listAttendItem.Clear();

            // dailyItem entries are triples of item index, item count and dress index. The
            // attendance logging below looks these up by attend count.
            JSONArray ja5 = jsonData["dailyItem"].AsArray;
            for (int i = 0; i < ja5.Count; i++)
            {
                CFileManger.mcd_AttendItem cAttendItem = new CFileManger.mcd_AttendItem();
                cAttendItem.iItem_index = ja5[i][0].AsInt;
                cAttendItem.iItem_count = ja5[i][1].AsInt;
                cAttendItem.iDressIndex = ja5[i][2].AsInt;
                CFileManger.Instance.listAttendItem.Add(cAttendItem);
            }

            CFileManger.Instance.listInviteReward.Clear();
            JSONArray jaInvite = jsonData["inviteReward"].AsArray;
            // inviteReward entries also use mcd_AttendItem, but in a different order: invite count
            // first, then item index and item count.
            for (int i = 0; i < jaInvite.Count; i++)
            {
                CFileManger.mcd_AttendItem cAttendItem = new CFileManger.mcd_AttendItem();

                cAttendItem.iInviteCount = jaInvite[i][0].AsInt;
                cAttendItem.iItem_index = jaInvite[i][1].AsInt;
                cAttendItem.iItem_count = jaInvite[i][2].AsInt;

                CFileManger.Instance.listInviteReward.Add(cAttendItem);
            }

            yield return new WaitForEndOfFrame();

            // The slot index is reset to 0 on every successful login.
            CFileManger.mcd_userInfo.iSlotIndex = 0;

            yield return new WaitForEndOfFrame();


            CFileManger.Instance.ListKakaoEventGoodInfo.Clear();

            // Each eventPrtList entry holds seven positional values: sequence, number, three URL
            // strings, item number and price. The URL nodes are assigned to strings through
            // SimpleJSON's implicit string conversion.
            JSONArray Eventja = jsonData["eventPrtList"].AsArray;

            count = 0;
            for (int i = 0; i < Eventja.Count; i++)
            {
                count = 0;
                CFileManger.mcd_KakaoEventGood data = new CFileManger.mcd_KakaoEventGood();

                data.iEvent_Seq = Eventja[i].AsArray[count++].AsInt;
                data.iEvent_No = Eventja[i].AsArray[count++].AsInt;
                data.strMain_URL = Eventja[i].AsArray[count++];
                data.strBanner_URL = Eventja[i].AsArray[count++];
                data.strDetail_URL = Eventja[i].AsArray[count++];
                data.iItem_No = Eventja[i].AsArray[count++].AsInt;

                data.fItem_Price = Eventja[i].AsArray[count++].AsFloat;

                CFileManger.Instance.ListKakaoEventGoodInfo.Add(data);
            }

            //view event product
            CMainSceneManager.Instance.m_nEventGoodView = jsonData["eventPrtView"].AsInt;


            // pkgType chooses how pkgItem is read. 0 and any value other than 1 or 2 leave the
            // package list empty with m_nItemAllCount at 0. Types 1 and 2 are parsed identically.
            int nBuyType = jsonData["pkgType"].AsInt;
            int nPackageDay = jsonData["pkgDay"].AsInt;

            CFileManger.Instance.m_nItemAllCount = 0;
            CFileManger.Instance.m_nItemRewardType = nBuyType;
            CFileManger.Instance.m_nPackageDay = nPackageDay;
            CFileManger.Instance.ListKakaoPackageItemInfo.Clear();

            if (nBuyType == 0)
            {
                //bonus package
            }
            else if (nBuyType == 1)
            {
                JSONArray pkgitems = jsonData["pkgItem"].AsArray;
                JSONArray pkgitem = null;

                int nCount = 0;
                // Each pkgItem entry is an [item number, count] pair. m_nItemAllCount ends equal
                // to the number of pairs; for example, three pairs give 3.
                for (int i = 0; i < pkgitems.Count; i++)
                {
                    pkgitem = pkgitems[i].AsArray;
                    nCount = 0;
                    CFileManger.mcd_KakaoPackageItem pkgData = new CFileManger.mcd_KakaoPackageItem();

                    pkgData.iItem_No = pkgitem[nCount++].AsInt;
                    pkgData.iItem_Count = pkgitem[nCount++].AsInt;

                    CFileManger.Instance.ListKakaoPackageItemInfo.Add(pkgData);

                    CFileManger.Instance.m_nItemAllCount++;
                }
            }
            else if (nBuyType == 2)
            {
                JSONArray pkgitems = jsonData["pkgItem"].AsArray;
                JSONArray pkgitem = null;

                int nCount = 0;
                for (int i = 0; i < pkgitems.Count; i++)
                {
                    pkgitem = pkgitems[i].AsArray;
                    nCount = 0;
                    CFileManger.mcd_KakaoPackageItem pkgData = new CFileManger.mcd_KakaoPackageItem();

                    pkgData.iItem_No = pkgitem[nCount++].AsInt;
                    pkgData.iItem_Count = pkgitem[nCount++].AsInt;

                    CFileManger.Instance.ListKakaoPackageItemInfo.Add(pkgData);

                    CFileManger.Instance.m_nItemAllCount++;
                }
            }

            // The survey start and end are plain ints. surveyMiddle is copied into a freshly
            // cleared list in server order.
            CMainSceneManager.Instance.m_nSurveyStart = jsonData["surveyStart"].AsInt;
            CMainSceneManager.Instance.m_nSurveyEnd = jsonData["surveyEnd"].AsInt;

            CMainSceneManager.Instance.m_ListSurveyMiddle.Clear();
            JSONArray Surveyja = jsonData["surveyMiddle"].AsArray;

            for (int i = 0; i < Surveyja.Count; i++)
            {
                CMainSceneManager.Instance.m_ListSurveyMiddle.Add(Surveyja[i].AsInt);
            }

            CFileManger.Instance.ListUpdateRewardItemInfo.Clear();
            JSONArray migrationRewards = jsonData["migrationReward"].AsArray;
            JSONArray migrationReward = null;

            int MyCount = 0;

            int nShowCount = 0;
            // migrationReward entries are [item number, count] pairs. All of them are stored, but
            // only pairs with a positive count add to nShowCount. For example, [[501,0],[502,5]]
            // gives nShowCount 1.
            for (int i = 0; i < migrationRewards.Count; i++)
            {
                migrationReward = migrationRewards[i].AsArray;
                MyCount = 0;
                CFileManger.mcd_KakaoPackageItem migData = new CFileManger.mcd_KakaoPackageItem();

                migData.iItem_No = migrationReward[MyCount++].AsInt;
                migData.iItem_Count = migrationReward[MyCount++].AsInt;
                if (migData.iItem_Count > 0)
                {
                    nShowCount++;
                }
                CFileManger.Instance.ListUpdateRewardItemInfo.Add(migData);
            }

            // This only ever turns m_bShowUpdateReward on; a reply with no positive counts leaves
            // the flag's earlier value in place.
            if (nShowCount > 0)
            {
                CMainSceneManager.Instance.m_bShowUpdateReward = true;
            }

            yield return new WaitForEndOfFrame();

            CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_new].AsInt;

            //ticket friend info
            CFileManger.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket1];
            CFileManger.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket2];
            CFileManger.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket3];
            // The same server-time key already filled mcd_userInfo.strServer_Time; here it is also
            // copied onto the episode info.
            CFileManger.Instance.mcd_episodeInfo.strServerTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];

            Debug.Log(CTicketTimeManager.Instance.ToString());

            // mailCount is a two-element array of message count then gift count. For example,
            // [2,3] gives an all-mail count of 5.
            CMainSceneManager.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
            CMainSceneManager.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;

            CMainSceneManager.Instance.m_nAllMailCount = CMainSceneManager.Instance.m_nMessageMailCount + CMainSceneManager.Instance.m_nGiftMailCount;

            CMainSceneManager.Instance.m_nAttendCount = jsonData["dailyBonusCount"].AsInt;
            CMainSceneManager.Instance.m_nAchieveBadge = jsonData["achieveBadge"].AsInt;

            int nPhotoAll = jsonData["pictureStatus"].AsInt;
            // pictureStatus is applied as the PhotoAll setup value. The two push settings further
            // down go through the same Set_SetupValue call.
            CMainSceneManager.Instance.Set_SetupValue(nPhotoAll, emSetupCheckIndex.emSetupCheckIndex_PhotoAll);

            // Marks user info as loaded; the offline branch sets the same flag after reading local
            // files.
            CMainSceneManager.Instance.m_bInitUserInfo = true;

            // With five or more hearts, local push 4 is unset, passing the localized
            // "ID_LocalPush_LifeFull" text.
            if (CFileManger.mcd_userInfo.iHeart >= 5)
            {
                CLoginWrapper.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText("ID_LocalPush_LifeFull"));
            }

            yield return new WaitForEndOfFrame();

            // Join logging runs only while m_bSendLog is true. A new user (sign 0) gets a fresh
            // join record that is cached on CLogFileManager and sent. Otherwise a join record
            // saved on disk is re-sent if LoadJoinInfoFile finds one. Either way the login log
            // flag is then cleared.
            if (CMainSceneManager.Instance.m_bSendLog == true)
            {
                if (jsonData["sign"].AsInt == 0)
                {
                    CLogFileManager.mcd_JoinInfo LogInfo = new CLogFileManager.mcd_JoinInfo();
                    LogInfo.strNow_Time = CNewLogDataManager.Instance.GetNowTime();
                    LogInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    LogInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    LogInfo.strUserId = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null);

                    CLogFileManager.Instance.mcd_joinInfo = LogInfo;
                    StartCoroutine(CNewLogDataManager.Instance.Log_SendJoinToServer(LogInfo));
                }
                else if (CLogFileManager.Instance.LoadJoinInfoFile() == true)
                {
                    StartCoroutine(CNewLogDataManager.Instance.Log_SendJoinToServer(CLogFileManager.Instance.mcd_joinInfo));
                }

                CNewLogDataManager.Instance.Set_LoginLog(false);
            }

            int nGradeBadge = 0;
            // An empty or missing gradeBadge yields 0 instead of being parsed.
            if (string.IsNullOrEmpty((string)jsonData["gradeBadge"]) == false)
            {
                nGradeBadge = jsonData["gradeBadge"].AsInt;
            }

            CMainSceneManager.Instance.m_nMyGradeBadge = nGradeBadge;
            CMainSceneManager.Instance.m_nMyGradeID = jsonData["gradeId"].AsInt;

            yield return new WaitForEndOfFrame();

            //InitPopupSetting
            JSONArray PopupRotation = jsonData["popupRotation"].AsArray;
            CMainSceneManager.Instance.m_ListOncePopup.Clear();
            CMainSceneManager.Instance.m_ListLoopPopup.Clear();

            // Every popupRotation entry goes into the loop list in order, and the once list is
            // cleared but not refilled here. Any entry equal to 31 sets m_nShowAttendPopup to 0,
            // which enables the attendance logging below.
            for (int i = 0; i < PopupRotation.Count; i++)
            {
                if (PopupRotation[i].AsInt == 31)
                {
                    CMainSceneManager.Instance.m_nShowAttendPopup = 0;
                }

                CMainSceneManager.Instance.m_ListLoopPopup.Add(PopupRotation[i].AsInt);
            }

            // The attendance log is built inside try/catch so that a failed lookup or file error
            // is logged with its stack trace and the rest of the reply is still applied. No yield
            // sits in this block because C# does not allow yield return inside a try that has a
            // catch.
            try
            {
                if (CMainSceneManager.Instance.m_nShowAttendPopup == 0)
                {
                    CLogFileManager.Instance.LoadAttendInfoFile();

                    int nAttendCount = CMainSceneManager.Instance.m_nAttendCount;

                    // The reward is looked up by the current attendance count before the count is
                    // bumped for the log record.
                    CFileManger.mcd_AttendItem Data_AttendItem = CFileManger.Instance.GetListAttendItem(nAttendCount);
                    int nItemCount = Data_AttendItem.iItem_count;
                    int nItemIndex = Data_AttendItem.iItem_index;

                    CLogFileManager.mcd_AttendInfo AttendInfo = new CLogFileManager.mcd_AttendInfo();
                    AttendInfo.strNow_Time = CNewLogDataManager.Instance.GetNowTime();
                    AttendInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    AttendInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    // The log stores the attendance day as count + 1. For example, a server
                    // dailyBonusCount of 4 is logged as day 5.
                    AttendInfo.iCount = nAttendCount + 1;
                    AttendInfo.iGetRuby = 0;
                    AttendInfo.iGetGold = 0;
                    AttendInfo.iGetHeart = 0;
                    AttendInfo.iGetCanvasHeart = 0;
                    AttendInfo.iGetItemIdx = 0;
                    AttendInfo.iGetItemCount = 0;
                    // A positive dress index is logged as a single costume and takes the place of
                    // the item fields. Otherwise item index 501 goes to iGetRuby, 502 to iGetGold,
                    // 503 to iGetHeart and 523 to iGetCanvasHeart. Any other index is logged as a
                    // generic item index and count.
                    if (Data_AttendItem.iDressIndex > 0)
                    {
                        AttendInfo.strGetItemIdx = "" + Data_AttendItem.iDressIndex;
                        AttendInfo.strGetItemCount = "1";
                    }
                    else
                    {
                        if (nItemIndex == 501)
                        {
                            AttendInfo.iGetRuby = nItemCount;
                        }
                        else if (nItemIndex == 502)
                        {
                            AttendInfo.iGetGold = nItemCount;
                        }
                        else if (nItemIndex == 503)
                        {
                            AttendInfo.iGetHeart = nItemCount;
                        }
                        else if (nItemIndex == 523)
                        {
                            AttendInfo.iGetCanvasHeart = nItemCount;
                        }
                        else
                        {
                            AttendInfo.strGetItemIdx = "" + nItemIndex;
                            AttendInfo.strGetItemCount = "" + nItemCount;
                        }
                    }

                    // The record is appended to the attendance list loaded above and saved before
                    // any upload starts, so it stays on disk when m_bSendLog is false.
                    CLogFileManager.Instance.listAttendInfo.Add(AttendInfo);
                    CLogFileManager.Instance.SaveAttendInfoFile();
                    if (CMainSceneManager.Instance.m_bSendLog == true)
                    {
                        StartCoroutine(CNewLogDataManager.Instance.Log_SendAttendAllInfo());
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("devlog Userinfo Attend Log error : " + e.StackTrace);
            }


            yield return new WaitForEndOfFrame();

            // Only the value 1 turns m_bHeartStatus on; any other value, including a missing key,
            // turns it off.
            int nHeartStatus = jsonData["heartStatus"].AsInt;
            if (nHeartStatus == 1)
            {
                CMainSceneManager.Instance.m_bHeartStatus = true;
            }
            else
            {
                CMainSceneManager.Instance.m_bHeartStatus = false;
            }

            CMainSceneManager.Instance.m_nNowSendHeart = jsonData["heartSendPeople"].AsInt;
            CMainSceneManager.Instance.m_nMaxSendHeart = jsonData["heartTotalPeople"].AsInt;

            CFileManger.Instance.m_nIndunPlayCount = jsonData["indunPlayCount"].AsInt;
            CFileManger.Instance.m_nIndunOpenStage = jsonData["indunOpenStage"].AsInt;
            // long.Parse throws if indunSecond is missing or not numeric. That exception is not
            // caught, so it ends the coroutine before the remaining fields are applied.
            CFileManger.Instance.m_lIndunSecond = long.Parse((string)jsonData["indunSecond"]);
            CFileManger.Instance.m_nIndunUnlimited = jsonData["indunUnlimited"].AsInt;


            int nallowGamePush = jsonData["allowGamePush"].AsInt;
            int nallowNoticePush = jsonData["allowNoticePush"].AsInt;
            int nallowNightNoticePush = jsonData["allowNightNoticePush"].AsInt;

            CMainSceneManager.Instance.Set_SetupValue(nallowNoticePush, emSetupCheckIndex.emSetupCheckIndex_NoticePush);
            CMainSceneManager.Instance.Set_SetupValue(nallowNightNoticePush, emSetupCheckIndex.emSetupCheckIndex_NightNoticePush);

            CMainSceneManager.Instance.m_nEventCount = jsonData["fenretoEventCount"].AsInt;

            Singleton<MyInfo>.Instance.m_HellOfFrameInfo = new mcd_HellOfFrameInfo();
            // theHallOfFame is read as a triple of clear stage number, item code and item count.
            // joinReward below reuses the same info type with only the code and count.
            Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iClearStageNum = jsonData["theHallOfFame"][0].AsInt;
            Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iItemCode = jsonData["theHallOfFame"][1].AsInt;
            Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iItemCount = jsonData["theHallOfFame"][2].AsInt;

            Singleton<MyInfo>.Instance.m_TutorialRewardInfo = new mcd_HellOfFrameInfo();
            Singleton<MyInfo>.Instance.m_TutorialRewardInfo.iItemCode = jsonData["joinReward"][0].AsInt;
            Singleton<MyInfo>.Instance.m_TutorialRewardInfo.iItemCount = jsonData["joinReward"][1].AsInt;

            // isOnline is set only on this success path; the failure branch sets it to false.
            Singleton<MyInfo>.Instance.isOnline = true;

            // The stage gold value and the boss bonus score array are kept as JSON nodes rather
            // than parsed into numbers here.
            CFileManger.Instance.m_cDataGameInfo_stagePerGold.m_strStagePerGold = jsonData["stageRewardGold"];
            CFileManger.Instance.m_cDataGameInfo_stagePerGold.m_strJsonArrayBossBonusScore = jsonData["bossBonusScore"].AsArray;

            // userType 1 is a normal account: the break flags are cleared and the first pending
            // entry of listCheckLogin is removed. userType 9 waits for the user to answer a popup.
            // Any other value changes none of these login flags.
            if (jsonData["userType"].AsInt == 1)
            {
                CMainSceneManager.Instance.m_bAccountDisConnectUser = false;
                CLoginWrapper.Instance.IsBreak = false;
                _bBreakKakaoUserInfoToGameServer = false;

                if (CLoginWrapper.Instance.listCheckLogin.Count > 0)
                {
                    CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
                }
            }
            else if (jsonData["userType"].AsInt == 9)
            {
                CMainSceneManager.Instance.m_bAccountDisConnectUser = true;
                CMainSceneManager.Instance.Create_PopupMessage(emMessagePopupType.emMessagePopupType_KakaoBackAccountDisConnect, string.Empty,
                    delegate (emMessagePopupType mPopupType, int nResult)
                    {
                        // Result 1 continues the login with the same flag clearing as userType 1,
                        // except that m_bAccountDisConnectUser stays true.
                        if (nResult == 1)
                        {
                            CLoginWrapper.Instance.IsBreak = false;
                            _bBreakKakaoUserInfoToGameServer = false;

                            if (CLoginWrapper.Instance.listCheckLogin.Count > 0)
                            {
                                CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
                            }
                        }
                        else if (nResult == 0)
                        {
                            // Result 0 stops this manager's coroutines along with those of
                            // CLoginKaKao and CWWWManager, clears the patch wait, popups and
                            // pending login checks, and returns to the title scene.
                            StopAllCoroutines();
                            CLoginKaKao.Instance.StopAllCoroutines();
                            CWWWManager.Instance.StopAllCoroutines();
                            CWWWManager.m_bWaitPatch = false;
                            CLoginWrapper.Instance.IsBreak = false;
                            CMainSceneManager.Instance.Destroy_AllPopup();
                            CMainSceneManager.Instance.m_bBlockMapStageTouch = false;
                            CLoginWrapper.Instance.listCheckLogin.Clear();
                            CMainSceneManager.Instance.RemoveTitleSceneAndGoTitleScene();
                        }
                    });
            }
        }
        else
        {
            // Failure path: the player is marked offline whether or not a local fallback follows.
            Singleton<MyInfo>.Instance.isOnline = false;

            // The offline fallback runs only if Get_FristLoginOk reports true. Otherwise the alert
            // branch below offers a retry.
            if (CMainSceneManager.Instance.Get_FristLoginOk() == true)
            {
                _bBreakKakaoUserInfoToGameServer = false;

                // For an in-game login, the saved user info is reloaded and basePostData is
                // rebuilt from it without the pid part.
                if (CLoginWrapper.Instance.isInGameLogin)
                {
                    CFileManger.Instance.LoadUserInfoFile();
                    basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;
                }

                // m_nLocalPushCount picks a pending local-push reward to grant offline. 1 grants 3
                // ruby; 2 grants 3 ruby and one hammer. Each grant saves user info, resets the
                // counter to 0 so it is not granted twice, and records present log entries with
                // mail type 131.
                if (CMainSceneManager.Instance.m_nLocalPushCount == 1)
                {
                    // lUser_ruby is narrowed to int before 3 is added. For example, 40 becomes 43.
                    int nRubyer = (int)CFileManger.mcd_userInfo.lUser_ruby;
                    CFileManger.mcd_userInfo.lUser_ruby = nRubyer + 3;

                    CFileManger.SaveUserInfoFile();

                    CMainSceneManager.Instance.m_nLocalPushCount = 0;

                    CLogFileManager.Instance.LoadPresentInfoFile();

                    CLogFileManager.mcd_PresentInfo PresentInfo = new CLogFileManager.mcd_PresentInfo();
                    PresentInfo.strNow_Time = CNewLogDataManager.Instance.GetNowTime();
                    PresentInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    PresentInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    PresentInfo.strSendUserID = "0";
                    PresentInfo.iCharacterIdx = CFileManger.Instance.GetCostumeDressIndex();
                    PresentInfo.strGetItemIdx = "0";
                    PresentInfo.strGetItemCount = "0";
                    PresentInfo.strGetRuby = "0";
                    PresentInfo.strGetGold = "0";
                    PresentInfo.strGetHeart = "0";
                    PresentInfo.strGetCanvasHeart = "0";
                    // This overwrites the "0" set a few lines above, so the record logs item 501
                    // with count 3.
                    PresentInfo.strGetItemIdx = "501";
                    PresentInfo.strGetItemCount = "3";
                    PresentInfo.iMailType = 131;

                    CLogFileManager.Instance.listPresentInfo.Add(PresentInfo);
                    CLogFileManager.Instance.SavePresentInfoFile();
                    if (CMainSceneManager.Instance.m_bSendLog == true)
                    {
                        StartCoroutine(CNewLogDataManager.Instance.Log_SendPresentAllInfo());
                    }
                }

                else if (CMainSceneManager.Instance.m_nLocalPushCount == 2)
                {
                    int nRubyer = (int)CFileManger.mcd_userInfo.lUser_ruby;
                    CFileManger.mcd_userInfo.lUser_ruby = nRubyer + 3;

                    int nHammerCount = CFileManger.mcd_userInfo.iItem_Hammer;
                    // When the player had no hammers, the undo timer prefs are reset and saved
                    // before the hammer count goes from 0 to 1.
                    if (nHammerCount == 0)
                    {
                        PlayerPrefs.SetInt("UndoTimeDay", 0);
                        PlayerPrefs.SetInt("UndoTimeHour", 0);
                        PlayerPrefs.SetInt("UndoTimeMin", 0);
                        PlayerPrefs.SetInt("UndoTimeSec", 0);
                        PlayerPrefs.SetString("UndoTimeSaveTime", "-1");
                        PlayerPrefs.SetFloat("UndoTimeTotalSec", -2);

                        PlayerPrefs.Save();
                    }
                    CFileManger.mcd_userInfo.iItem_Hammer = nHammerCount + 1;

                    CFileManger.SaveUserInfoFile();

                    CMainSceneManager.Instance.m_nLocalPushCount = 0;

                    CLogFileManager.Instance.LoadPresentInfoFile();

                    CLogFileManager.mcd_PresentInfo PresentInfo = new CLogFileManager.mcd_PresentInfo();
                    PresentInfo.strNow_Time = CNewLogDataManager.Instance.GetNowTime();
                    PresentInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    PresentInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    PresentInfo.strSendUserID = "0";
                    PresentInfo.iCharacterIdx = CFileManger.Instance.GetCostumeDressIndex();
                    PresentInfo.strGetItemIdx = "0";
                    PresentInfo.strGetItemCount = "0";
                    PresentInfo.strGetRuby = "0";
                    PresentInfo.strGetGold = "0";
                    PresentInfo.strGetHeart = "0";
                    PresentInfo.strGetCanvasHeart = "0";
                    // The hammer grant is logged as item "152" x1; a second record below logs the
                    // ruby as "501" x3. Both are appended before a single save.
                    PresentInfo.strGetItemIdx = "152";
                    PresentInfo.strGetItemCount = "1";
                    PresentInfo.iMailType = 131;

                    CLogFileManager.Instance.listPresentInfo.Add(PresentInfo);


                    CLogFileManager.mcd_PresentInfo PresentInfo2 = new CLogFileManager.mcd_PresentInfo();
                    PresentInfo2.strNow_Time = CNewLogDataManager.Instance.GetNowTime();
                    PresentInfo2.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    PresentInfo2.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    PresentInfo2.strSendUserID = "0";
                    PresentInfo2.iCharacterIdx = CFileManger.Instance.GetCostumeDressIndex();
                    PresentInfo2.strGetItemIdx = "0";
                    PresentInfo2.strGetItemCount = "0";
                    PresentInfo2.strGetRuby = "0";
                    PresentInfo2.strGetGold = "0";
                    PresentInfo2.strGetHeart = "0";
                    PresentInfo2.strGetCanvasHeart = "0";
                    PresentInfo2.strGetItemIdx = "501";
                    PresentInfo2.strGetItemCount = "3";
                    PresentInfo2.iMailType = 131;

                    CLogFileManager.Instance.listPresentInfo.Add(PresentInfo2);
                    CLogFileManager.Instance.SavePresentInfoFile();
                    if (CMainSceneManager.Instance.m_bSendLog == true)
                    {
                        StartCoroutine(CNewLogDataManager.Instance.Log_SendPresentAllInfo());
                    }

                }

                CMainSceneManager.Instance.m_bInitUserInfo = true;

                // The shop tables saved on the last successful login are reloaded before the
                // offline login is started.
                CFileManger.Instance.LoadShopInfoFile();

                CLoginWrapper.Instance.IsBreak = true;
                CLoginGlobal.Instance.OffLineLogin();
            }
            else
            {
                // Both break flags are raised so the login stays halted until the alert is
                // answered. Only result 1 starts setKakaoUserInfoToGameServer(true) again; any
                // other result leaves the flags set.
                CLoginWrapper.Instance.IsBreak = true;
                _bBreakKakaoUserInfoToGameServer = true;
                CMainSceneManager.Instance.Create_PopupAlertMessage(emAlertPopupType.emAlertPopupType_DataSyncFailed,
                    delegate (emAlertPopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(setKakaoUserInfoToGameServer(true));
                        }
                    });
            }
        }

        // A final one-frame yield before the coroutine ends on every path.
        yield return 0;
    }
}
