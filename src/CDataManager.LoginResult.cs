/*
 * Applies the server's login reply to the game's shared state as a Unity coroutine on
 * CDataManager. On an OK result it copies many fields from the SimpleJSON node into singletons
 * such as CFileManger.mcd_userInfo, MyInfo, MyGameInfo, CMainSceneManager and CLoginWrapper, and
 * calls the matching Save…File methods as each group is rebuilt. On any other result it reloads
 * local data, may grant local-push rewards and switches to an offline login. Most server arrays
 * are positional: a counter advances through each row, so the order of reads must match the order
 * the server sends. The stored hash key is written first and feeds basePostData, and the
 * dataChoice step near the end decides whether CLoginWrapper.IsBreak halts the normal login flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using MiniJSON;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public partial class CDataManager : Singleton<CDataManager>
{
    #region ::::::: Init :::::::
    /// <summary>
    /// Reads jsonData only when result is emWWWResult_OK; the failure branch ignores it. Both
    /// branches reach the shared cleanup at the end, so isBreakSetUserInfoToGameSever is false once
    /// the coroutine finishes normally.
    /// </summary>
    IEnumerator CorSetUserInfoResult(JSONNode jsonData, emWWWResult result)
    {
        // The check time is stamped before the result test, so _dCheckLoginTime is refreshed in
        // milliseconds on both the online and the offline path.
        _dCheckLoginTime = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(System.DateTime.UtcNow);//----현재시간을 유닉스타임으로 변환
        // Any result other than OK, whatever its kind, goes to the offline branch at the bottom.
        if (result == emWWWResult.emWWWResult_OK)
        {
            //정상반환
            yield return new WaitForEndOfFrame();

            // The login counter goes up once per OK reply, before any field is parsed, so it has
            // already counted the reply even if a later read throws and stops the coroutine.
            Singleton<MyInfo>.Instance.m_nLoginCount = Singleton<MyInfo>.Instance.m_nLoginCount + 1;
            //----유저인덱스 번호//
            CFileManger.mcd_userInfo.strUser_no = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_no];

            
            //안드/아이폰
            string strPrevUserHashKey = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
            // The previous key was read just above, defaulting to "-1", so the dataChoice 4 branch
            // can keep it; this line then overwrites the stored key with the server's value before
            // basePostData is built from it.
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);
            // The auth value is read back from the encrypted prefs, not from jsonData, so it
            // carries exactly what was stored. With user number 42, key K, version V and OS 2 the
            // result is "&uid=42&auth=K&ver=V&os=2".
            basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;


            //----스테이지 정보------------------//
            SingletonNotCreate<CFileManger>.Instance._ReceiveVersion = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ReceiveVersion].AsInt;

            // Stage indexes are appended in server order after whatever _StageIndex already holds.
            JSONArray StageList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_StageIndex].AsArray;
            for (int iCount = 0; iCount < StageList.Count; iCount++)
            {
                SingletonNotCreate<CFileManger>.Instance._StageIndex.Add(StageList[iCount].AsInt);
            }


            //----현재 하트 정보-------------------//
            CFileManger.mcd_userInfo.strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
            CFileManger.mcd_userInfo.strHeart_refreshTIme = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_refreshTime];


            //----유저 골드 정보 -----------------//
            CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];


            //----유저 스소뇽 정보 -----------------//
            CFileManger.mcd_userInfo.strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];


            //----유저 하트무한 정보 -----------------//
            if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited].Value.Length > 0)
            {
                // The unlimited-heart string is copied only when the server sent a non-empty
                // value; an empty value leaves the previous setting in place.
                CFileManger.mcd_userInfo.strHeart_unlimited = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited];
                // iHeart_unlimited is read back after the string is set. Any value at or below 0
                // is forced to 0, except -999, which is kept: -5 becomes 0, -999 stays -999 and 30
                // is left alone.
                if (CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
                {
                    CFileManger.mcd_userInfo.iHeart_unlimited = 0;
                }
            }


            //----유저 아이템 정보 -----------------//
            JSONArray items = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_item].AsArray;
            JSONArray item = null;
            int nCount = 0;
            // Each entry of the item array is itself an array whose element 0 picks the item kind;
            // nCount walks the remaining elements in order.
            for (int i = 0; i < items.Count; i++)
            {
                item = items[i].AsArray;
                nCount = 0;
                // nCount++ consumes the kind code at position 0, so every case starts reading at
                // position 1. Kinds not listed here are skipped without error.
                switch (item[nCount++].AsInt)
                {
                    // Spray rows carry count, item time and brush time at positions 1 to 3; only a
                    // row with five or more elements (Count > 4) sets the brush cool-time on/off
                    // value from position 4. For a four-element row strOnOffBrushCoolTime keeps
                    // its old value.
                    case 153: // spray
                        CFileManger.mcd_userInfo.strItem_Spray = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strItem_SprayTime = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strBrushTime = (string)item[nCount++];
                        if (item.Count > 4)
                        {
                            CFileManger.mcd_userInfo.strOnOffBrushCoolTime = (string)item[nCount++];
                        }
                        break;

                    // Same layout as spray: count, item time and hammer time, plus an optional
                    // fifth value for the hammer cool-time setting.
                    case 152: // hammer
                        CFileManger.mcd_userInfo.strItem_Hammer = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strItem_HammerTime = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strHammerTime = (string)item[nCount++];
                        if (item.Count > 4)
                        {
                            CFileManger.mcd_userInfo.strOnOffHammerCoolTime = (string)item[nCount++];
                        }
                        break;

                    // Holder rows fill the Butterfly count and hold-time fields with the same
                    // layout, with the optional hold cool-time value at position 4.
                    case 151: // holder
                        CFileManger.mcd_userInfo.strItem_Butterfly = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strItem_holdTime = (string)item[nCount++];
                        CFileManger.mcd_userInfo.strHoldTime = (string)item[nCount++];
                        if (item.Count > 4)
                        {
                            CFileManger.mcd_userInfo.strOnOffHoldCoolTime = (string)item[nCount++];
                        }
                        break;

                    // This kind and the three codes below each carry one value at position 1; any
                    // extra elements in the row are ignored.
                    case 154: //Disjoint
                        CFileManger.mcd_userInfo.strItem_Disjoint = (string)item[nCount++];
                        break;

                    case 101:
                        CFileManger.mcd_userInfo.strItem_block = (string)item[nCount++];
                        break;
                    case 103:
                        CFileManger.mcd_userInfo.strItem_time = (string)item[nCount++];
                        break;
                    case 102:
                        CFileManger.mcd_userInfo.strItem_Sunder = (string)item[nCount++];
                        break;
                }
            }

            //대기
            yield return new WaitForEndOfFrame();
            
            //----유저 히스토리 스테이지 정보 -----------------//
            CFileManger.mcd_userInfo.strStage_current = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_current];
            
            //----유저 보스 스테이지 개수 -----------------//
            CFileManger.mcd_userInfo.iBossClear_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_boss].AsInt;

            // The boss-clear count sets the story index in pairs: 3–4 gives 1, 5–6 gives 2, 7–8
            // gives 3, 9–10 gives 4. Counts below 3 or above 10 leave m_nStoryIndex untouched, so
            // 6 yields 2 while 12 keeps whatever was set before.
            if (CFileManger.mcd_userInfo.iBossClear_Count >= 3 && CFileManger.mcd_userInfo.iBossClear_Count < 5)
                SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 1;
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 5 && CFileManger.mcd_userInfo.iBossClear_Count < 7)
                SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 2;
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 7 && CFileManger.mcd_userInfo.iBossClear_Count < 9)
                SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 3;
            else if (CFileManger.mcd_userInfo.iBossClear_Count >= 9 && CFileManger.mcd_userInfo.iBossClear_Count < 11)
                SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex = 4;

            //----유저 히스토리 Max 스테이지 정보 -----------------//
            CFileManger.mcd_userInfo.strStage_max = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_max];

            //----유저 스테이지 정보 -----------------//
            CFileManger.mcd_userInfo.strServer_Time = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];
            CFileManger.mcd_userInfo.strServer_Version = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_version];

            // The episode list is kept as the serialized JSON text of the node rather than as
            // parsed values.
            CFileManger.mcd_userInfo.strEpisodeList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episodeList].ToString();

            //----유저 하트리필 타임 정보 -----------------//
            CFileManger.mcd_userInfo.strHeartTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heartTime];
            
            //----유저 티켓리필 타임 정보 -----------------//
            CFileManger.mcd_userInfo.strTicketTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_ticketTime];

            // fbReward sets the "FirstFacebook" pref: 1 stores "1"; 2 also stores "1" and raises
            // m_bAlreadyFacebookPopup; any other value stores "0".
            if (jsonData["fbReward"].AsInt == 1)
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "1");
            }
            else if (jsonData["fbReward"].AsInt == 2)
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "1");
                SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup = true;
            }
            else
            {
                CEncPlayerPreData.SetEncString("FirstFacebook", "0");
            }

            //----로컬 푸시 설정 ----------------------//
            int nPushReward = jsonData["pushReward"].AsInt;
            // Only positive rewards are kept; zero or negative values are stored as 0, so -1
            // becomes 0.
            if (nPushReward > 0)
            {
                CEncPlayerPreData.SetEncInt("LocalPushGift", nPushReward);
            }
            else
            {
                CEncPlayerPreData.SetEncInt("LocalPushGift", 0);
            }
            // Unset runs before Set, so the local pushes are rebuilt after LocalPushGift has been
            // updated above.
            SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
            SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();

            //----친구 초충 초대 카운트 -------------------//
            int nFriendInvite = jsonData["friendInvite"].AsInt;
            // The invite count is stored as received, with no clamping, unlike LocalPushGift
            // above.
            CEncPlayerPreData.SetEncInt("FriendInviteCount", nFriendInvite);


            //----페이스북 첫 로그인시 NEW!(프리팹) 마크... ---//
            if (jsonData["firstLogin"].AsInt == 1)
            {
                // Only value 1 raises the flag; other values leave m_bFirstFacebookLogin as it was
                // rather than clearing it.
                SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstFacebookLogin = true;
            }


            //----로그인 팝업----//
            SingletonNotCreate<CMainSceneManager>.Instance.m_nLoginPop = jsonData["loginPop"].AsInt;
            int nFree = 0;
            // The 0 assigned just above is overwritten at once; the free-episode value is copied
            // straight through.
            nFree = jsonData["episodeStart"].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_freeEpisode.iFreeEpisode = nFree;

            // The token is saved under keyapkToken as received, even when empty.
            string strToken = (string)jsonData["androidToken"];//---androidToken------------------//
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyapkToken, strToken);



            //대기
            yield return new WaitForEndOfFrame();


            // count is shared by the three shop loops below and is reset to 0 at the start of each
            // row before its six positional reads.
            int count = 0;
            //----유저 샵루비정보 ----------------------------//
            SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();
            // Each shopRuby row is [product no, count, price, type, bonus, total count]; the total
            // is read as a float and truncated, so 12.9 becomes 12. The list is cleared first, so
            // only this reply's rows remain.
            JSONArray ja1 = jsonData["shopRuby"].AsArray;
            for (int i = 0; i < ja1.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                data.iProduct_no = ja1[i].AsArray[count++].AsInt;
                data.iProduct_Count = ja1[i].AsArray[count++].AsInt;
                data.fProduct_Price = ja1[i].AsArray[count++].AsFloat;
                data.iProduct_Type = ja1[i].AsArray[count++].AsInt;
                data.iProduct_Bonus = ja1[i].AsArray[count++].AsInt;
                data.iProduct_AllCount = (int)ja1[i].AsArray[count++].AsFloat;
                SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(data);
            }


            //----유저 골드정보 ----------------------------//
            SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Clear();
            // shopGold rows use the same six-value layout as shopRuby.
            JSONArray ja2 = jsonData["shopGold"].AsArray;
            for (int i = 0; i < ja2.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                data.iProduct_no = ja2[i].AsArray[count++].AsInt;
                data.iProduct_Count = ja2[i].AsArray[count++].AsInt;
                data.fProduct_Price = ja2[i].AsArray[count++].AsFloat;
                data.iProduct_Type = ja2[i].AsArray[count++].AsInt;
                data.iProduct_Bonus = ja2[i].AsArray[count++].AsInt;
                data.iProduct_AllCount = (int)ja2[i].AsArray[count++].AsFloat;
                SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Add(data);
            }


            //----유저 하트정보 -------------------------//
            SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();
            // shopHeart rows use the same six-value layout again.
            JSONArray ja3 = jsonData["shopHeart"].AsArray;
            for (int i = 0; i < ja3.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ShopInfo data = new CFileManger.mcd_ShopInfo();
                data.iProduct_no = ja3[i].AsArray[count++].AsInt;
                data.iProduct_Count = ja3[i].AsArray[count++].AsInt;
                data.fProduct_Price = ja3[i].AsArray[count++].AsFloat;
                data.iProduct_Type = ja3[i].AsArray[count++].AsInt;
                data.iProduct_Bonus = ja3[i].AsArray[count++].AsInt;
                data.iProduct_AllCount = (int)ja3[i].AsArray[count++].AsFloat;
                SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(data);
            }




            // Saved only after all three shop lists are filled, so the saved data holds ruby, gold
            // and heart rows from the same reply.
            SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile();


            //대기
            yield return new WaitForEndOfFrame();


            // ----유저 Store 아이템정보 ----------------------------//
            SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
            // Each store item row has four values (number, ruby price, gold price, discount price)
            // and a fifth count read only when the row has more than four elements; otherwise
            // iItem_Count keeps the default of a new mcd_ItemInfo.
            JSONArray ja00 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_shopItem].AsArray;
            count = 0;
            for (int i = 0; i < ja00.Count; i++)
            {
                count = 0;
                CFileManger.mcd_ItemInfo data = new CFileManger.mcd_ItemInfo();
                data.iItem_no = ja00[i].AsArray[count++].AsInt;
                data.iItem_ruby = ja00[i].AsArray[count++].AsInt;
                data.iItem_gold = ja00[i].AsArray[count++].AsInt;
                data.iItem_DiscountPrice = ja00[i].AsArray[count++].AsInt;
                if (ja00[i].Count > 4)
                {
                    data.iItem_Count = ja00[i].AsArray[count++].AsInt;
                }
                SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(data);
            }

            // Written after the list is rebuilt, so the saved item data matches this reply.
            SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();

            //대기
            yield return new WaitForEndOfFrame();


            //----유저 연속 아이템 정보 ---------------------//
            JSONArray ja02 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_itemContinue].AsArray;

            // The continue-move array is positional: elements 0 to 2 are the three normal prices
            // and 3 to 5 the matching discount prices, six values in all.
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_Price = ja02[0].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_Price = ja02[1].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_Price = ja02[2].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice = ja02[3].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice = ja02[4].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice = ja02[5].AsInt;

            SingletonNotCreate<CFileManger>.Instance.SaveItemMoveInfoFile();

            //대기
            yield return new WaitForEndOfFrame();




            //----유저 루비 판매개수 정보 -----------------//
            JSONArray ja4 = jsonData["shopEvent"].AsArray;
            SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Clear();
            for (int i = 0; i < ja4.Count; i++)
            {
                count = 0;
                // count starts at 1 for each row, so element 0 is skipped: for [x, 20, 3600] the
                // bonus is 20 and the time is 3600, read from positions 1 and 2.
                count++;
                CFileManger.mcd_ShopEventInfo data = new CFileManger.mcd_ShopEventInfo();

                data.iEvent_Bonus = ja4[i].AsArray[count++].AsInt;
                data.iEvent_Time = ja4[i].AsArray[count].AsInt;

                SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Add(data);
            }
            //----유저 서버에서 시간 받아와서 아이템 이벤트 체크 ---------//
            Singleton<CEventItemManager>.Instance.CheckItemEvent();


            // Attendance rewards are rebuilt from dailyItem; each row gives item index, count and
            // dress index at positions 0, 1 and 2.
            SingletonNotCreate<CFileManger>.Instance.listAttendItem.Clear();
            JSONArray ja5 = jsonData["dailyItem"].AsArray;

            for (int i = 0; i < ja5.Count; i++)
            {
                CFileManger.mcd_AttendItem cAttendItem = new CFileManger.mcd_AttendItem();

                cAttendItem.iItem_index = ja5[i][0].AsInt;
                cAttendItem.iItem_count = ja5[i][1].AsInt;
                cAttendItem.iDressIndex = ja5[i][2].AsInt;

                SingletonNotCreate<CFileManger>.Instance.listAttendItem.Add(cAttendItem);
            }

            //출석체크 박스 보상
            SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Clear();
            // Box rewards read only positions 0 and 1; iDressIndex keeps the default of a new
            // mcd_AttendItem.
            JSONArray ja6 = jsonData["dailyItemBox"].AsArray;

            for (int i = 0; i < ja6.Count; i++)
            {
                CFileManger.mcd_AttendItem cAttendBoxItem = new CFileManger.mcd_AttendItem();
                cAttendBoxItem.iItem_index = ja6[i][0].AsInt;
                cAttendBoxItem.iItem_count = ja6[i][1].AsInt;

                SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Add(cAttendBoxItem);
            }


            JSONArray jaEvent = jsonData["eventAlarm"].AsArray;
            for (int i = 0; i < jaEvent.Count; i++)
            {
                Singleton<MyInfo>.Instance.iEventCount = jaEvent[0].AsInt;
                Singleton<MyInfo>.Instance.iEventPoint = jaEvent[1].AsInt;
            }


            //----failureRoulette---//
            int nfailCount = jsonData["failureRoulette"].AsInt;
            // A non-zero roulette count is stored; when it is 0 the stored count is left as is and
            // the coroutine only waits one frame.
            if (nfailCount != 0)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_nFailRouletteOpenCount = jsonData["failureRoulette"].AsInt;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }

            //2015.12.21/프랜드 피드
            SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedCount = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeed].AsInt;
            // The feed timer is read as a float, the feed count as an int, both from keys held in
            // mcd_jsonKeys.
            SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedNextTimer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeedTime].AsFloat;

            //2015.12.22/출석부 더보기 보상
            SingletonNotCreate<CFileManger>.Instance.listFriendFeedItem.Clear();
            // Feed rewards are rebuilt on each reply; the dress index is read only when a row has
            // a third element, otherwise it stays at the default.
            JSONArray jaFriendFeed = jsonData["friendFeedReward"].AsArray;

            for (int i = 0; i < jaFriendFeed.Count; i++)
            {
                CFileManger.mcd_AttendItem cFeedItem = new CFileManger.mcd_AttendItem();

                cFeedItem.iItem_index = jaFriendFeed[i][0].AsInt;
                cFeedItem.iItem_count = jaFriendFeed[i][1].AsInt;
                if (jaFriendFeed[i].Count > 2)
                {
                    cFeedItem.iDressIndex = jaFriendFeed[i][2].AsInt;
                }
                SingletonNotCreate<CFileManger>.Instance.listFriendFeedItem.Add(cFeedItem);
            }


            //============ 2016.01.14

            JSONArray jaValentine = jsonData["valentineEvent"].AsArray;

            // The valentine array is positional: event number first, then two dress indexes.
            Singleton<MyInfo>.Instance._valentineInfo.iEventNum = jaValentine[0].AsInt;
            Singleton<MyInfo>.Instance._valentineInfo.iDressIndex1 = jaValentine[1].AsInt;
            Singleton<MyInfo>.Instance._valentineInfo.iDressIndex2 = jaValentine[2].AsInt;

            yield return new WaitForEndOfFrame();



            //eventList
            JSONArray ja = jsonData["eventList"].AsArray;
            for (int i = 0; i < ja.Count; i++)
            {
                JSONArray jad = ja[i].AsArray;

                int index = 0;
                // The lookup reads position 0 without advancing index, so an event already held by
                // MyInfo is reused and updated in place, and the next line reads that same number
                // again as iEventNum.
                mcd_EventInfo eventdata = Singleton<MyInfo>.Instance.FindEvent(jad[index].AsInt);
                if (eventdata == null)
                {
                    eventdata = new mcd_EventInfo();
                }
                // Rows hold thirteen values, positions 0 to 12, in the order assigned below;
                // iSpineVer sits between the spine URL and the content URL.
                eventdata.iEventNum = jad[index++].AsInt; //이벤트 넘버..UI나 제목,부스터에 필요
                eventdata.iEventTime = jad[index++].AsInt;//Unix시간 이벤트 종료하는 시간....
                eventdata.iEventType = jad[index++].AsInt;//이벤트 타입(1=이벤트 매칭모드, 2=수동시작 이벤트모드
                eventdata.iStageIndex = jad[index++].AsInt;//플레이 스테이지 번호
                eventdata.iItemIndex = jad[index++].AsInt;//보상 아이템 번호
                eventdata.iEvnetClear = jad[index++].AsInt;//클리어 시 보상 획득여부 0=바로수령 1=이벤트 종료시 수령
                eventdata.iContentType = jad[index++].AsInt;//이벤트 컨덴츠 타입 0=단축글, 1=이미지url주소 2=?
                eventdata.strTitleText = (string)jad[index++];        //이벤트 버튼 밑에 표시되는 하단 이벤트명 스트링변수....약 10글자 안 쪽 권장
                eventdata.strContentText = (string)jad[index++];      //이벤트 컨텐츠에 나오는 글
                eventdata.strEvnetTitleURL = (string)jad[index++];    //이벤트 타이틀 이미지의 URL 주소
                eventdata.strEvnetSpineURL = (string)jad[index++];    //이벤트 스파인의 URL 주소
                eventdata.iSpineVer = jad[index++].AsInt;
                eventdata.strEvnetContentURL = (string)jad[index++];  //이벤트 컨텐츠의 URL 주소

                // The record is passed on whether it was found or newly created.
                Singleton<MyInfo>.Instance.AddEvnetList(eventdata);
            }


            /////////////==========================================코스튬  슬롯  정보
            CFileManger.mcd_userInfo.strCoustume_Tutorial = (string)jsonData["dressTutorial"];


            int slotChoiceIndex = jsonData["slotChoice"].AsInt;
            // Slot choices at or below 0 become 0, so -1 selects slot 0.
            if (slotChoiceIndex <= 0)
                slotChoiceIndex = 0;
            CFileManger.mcd_userInfo.iSlotIndex = slotChoiceIndex;


            JSONArray jaCostumeSlot = jsonData["slotList"].AsArray;
            // The slot data is loaded before the loop so FindCostumeSlot can match server rows
            // against stored slots; a found slot is updated in place.
            SingletonNotCreate<CFileManger>.Instance.LoadCostumeSlotFile();
            for (int i = 0; i < jaCostumeSlot.Count; i++)
            {

                JSONArray arr = jaCostumeSlot[i].AsArray;

                int index = 0;
                // slotIndex is read without advancing index, so the next read of position 0
                // returns the same value for iSlotIndex.
                int slotIndex = arr[index].AsInt;
                CFileManger.mcd_CostumeSlot costumeSlot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot(slotIndex);
                if (costumeSlot == null)
                {
                    costumeSlot = new CFileManger.mcd_CostumeSlot();
                }
                costumeSlot.iSlotIndex = arr[index++].AsInt;
                costumeSlot.iDressIndex = arr[index++].AsInt;
                costumeSlot.iSlotState = arr[index++].AsInt;

                //대표슬롯은 기본의상이 1001로
                if (costumeSlot.iSlotIndex == 0 && costumeSlot.iDressIndex <= 0)
                    costumeSlot.iDressIndex = 1001;

                // Before this call, slot 0 with a dress index of 0 or below has been given dress
                // 1001; other slots keep what the server sent.
                SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot(costumeSlot);
            }

            // Saved once, after every slot row has been merged.
            SingletonNotCreate<CFileManger>.Instance.SaveCostumeSlotFile();


            yield return new WaitForEndOfFrame();


            /////////////==========================================코스튬 리스트 정보
            Singleton<MyInfo>.Instance.m_nSnapShotShareReward = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_SnapShotReward].AsInt;

            JSONArray jaCostume = jsonData["dressList"].AsArray;
            // Stored costume data is loaded first so each row updates its matching record, which
            // keeps the download flags and versions used by the checks below.
            SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();
            for (int i = 0; i < jaCostume.Count; i++)
            {
                JSONArray arr = jaCostume[i].AsArray;
                int index = 0;
                // The lookup key is position 0, read without advancing index, so the first field
                // read below gets the same value.
                int slotIndex = arr[index].AsInt;

                CFileManger.mcd_CostumeData costumedata = SingletonNotCreate<CFileManger>.Instance.FindCostumeData(slotIndex);
                if (costumedata == null)
                {
                    costumedata = new CFileManger.mcd_CostumeData();
                }
                // Each dressList row is read in a fixed order: 0 to 9 are index, gain, four prices
                // and four booster floats; 10 to 15 the two item type/count/extra triples; 16
                // spine version; 17 icon version; 18 icon URL; 19 and 20 the skill code and
                // percent arrays; 21 and 22 the mana and move values.
                costumedata.iDressIndex = arr[index++].AsInt;
                costumedata.iGainIndex = arr[index++].AsInt;
                costumedata.iBuyRubyPrice = arr[index++].AsInt;
                costumedata.iBuyGoldPrice = arr[index++].AsInt;
                costumedata.iBuySalePrice = arr[index++].AsInt;
                costumedata.iSellGoldPrice = arr[index++].AsInt;
                costumedata.fHeartBooster = arr[index++].AsFloat;
                costumedata.fHoldBooster = arr[index++].AsFloat;
                costumedata.fHammerBooster = arr[index++].AsFloat;
                costumedata.fBrushBooster = arr[index++].AsFloat;

                costumedata.iItemType1 = arr[index++].AsInt;
                costumedata.iItemCount1 = arr[index++].AsInt;
                costumedata.iItemAddCount1 = arr[index++].AsInt;
                costumedata.iItemType2 = arr[index++].AsInt;
                costumedata.iItemCount2 = arr[index++].AsInt;
                costumedata.iItemAddCount2 = arr[index++].AsInt;



                // IsResource costumes are marked downloaded outright. Others keep their download
                // state unless the server's spine version differs from the stored one, which
                // clears it; the stored iSpineVer is compared before it is overwritten. Stored 2
                // with server 3 clears IsDownLoad; stored 2 with server 2 leaves it as it was.
                if (costumedata.IsResource)
                {
                    costumedata.IsDownLoad = true;
                }
                else
                {
                    if (costumedata.iSpineVer != arr[index].AsInt)
                    {
                        costumedata.IsDownLoad = false;
                    }
                }
                costumedata.iSpineVer = arr[index++].AsInt;


                // Icons follow the same rule, using IsResourceIcon, IsDownLoadIcon and iIconVer.
                if (costumedata.IsResourceIcon)
                {
                    costumedata.IsDownLoadIcon = true;
                }
                else
                {
                    if (costumedata.iIconVer != arr[index].AsInt)
                    {
                        costumedata.IsDownLoadIcon = false;
                    }
                }
                costumedata.iIconVer = arr[index++].AsInt;


                costumedata.strIconURL = (string)arr[index++];

                // The two arrays are parallel: the code at each position picks which skill percent
                // receives the value at the same position of JaPersent.
                JSONArray JaCode = arr[index++].AsArray;
                JSONArray JaPersent = arr[index++].AsArray;

                // Codes 1 to 4 set the color, bubble, jelly and oil percents; other codes are
                // ignored, and a skill whose code is absent keeps its previous value. Codes [2, 4]
                // with percents [0.1, 0.3] set bubble to 0.1 and oil to 0.3.
                for (int iCode = 0; iCode < JaCode.Count; iCode++)
                {
                    if (JaCode[iCode].AsInt == 1)
                    {
                        costumedata.fSkillPercentColor = JaPersent[iCode].AsFloat;
                    }
                    else if (JaCode[iCode].AsInt == 2)
                    {
                        costumedata.fSkillPercentBubble = JaPersent[iCode].AsFloat;
                    }
                    else if (JaCode[iCode].AsInt == 3)
                    {
                        costumedata.fSkillPercentJelly = JaPersent[iCode].AsFloat;
                    }
                    else if (JaCode[iCode].AsInt == 4)
                    {
                        costumedata.fSkillPercentOil = JaPersent[iCode].AsFloat;
                    }
                }


                // These two values come after the two arrays, at positions 21 and 22.
                costumedata.fManaProperties = arr[index++].AsFloat;
                costumedata.iMoveProperties = arr[index++].AsInt;




                SingletonNotCreate<CFileManger>.Instance.AddCostumeData(costumedata);
            }

            // Saved once, after all costume rows have been merged.
            SingletonNotCreate<CFileManger>.Instance.SaveCostumeDataFile();


            yield return new WaitForEndOfFrame();


            /////////////========================================슬롯 구매 가격 정보 [0] = 일반가, [1] = 세일가
            CFileManger.mcd_userInfo.iSlotPrice = jsonData["slotPrice"][0].AsInt;
            CFileManger.mcd_userInfo.iSlotSalePrice = jsonData["slotPrice"][1].AsInt;



            /////////////==========================================일반 스테이지 1~15 골드정보
            SingletonNotCreate<CFileManger>.Instance.m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldNormal = jsonData["normalReward"].AsArray.ToString();
            SingletonNotCreate<CFileManger>.Instance.m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldHard = jsonData["hardReward"].AsArray.ToString();


            // Episode info takes the new-episode value, open time, three friend ticket values and
            // the server time; the server time comes from the same key already stored in
            // mcd_userInfo.strServer_Time.
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_new].AsInt;
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strEpisodeOpenTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_episode_opentime];
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket1];
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket2];
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_ticket3];
            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strServerTime = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];



            SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
            SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
            // mailCount is [message count, gift count] and the total is their sum, so [3, 2] gives
            // 5.
            SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;

            //출석체크
            SingletonNotCreate<CMainSceneManager>.Instance.m_nShowAttendPopup = jsonData["dailyBonus"].AsInt;
            SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendMonth = jsonData["dailyBonusMonth"].AsInt;
            SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount = jsonData["dailyBonusCount"].AsInt;

            //유저정보 초기화 완료 2016 - 01 - 07
            SingletonNotCreate<CMainSceneManager>.Instance.m_bInitUserInfo = true;


            //하트가 꽉 찬 상태이면 하트리필 LocalPush를 해제한다.
            if (CFileManger.mcd_userInfo.iHeart >= 5)
            {
                // When iHeart is 5 or more, push 4 is removed with the localized
                // "ID_LocalPush_LifeFull" text; below 5 nothing changes here.
                SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText("ID_LocalPush_LifeFull"));
            }


            // eventMonthly is [value, item array]; element 0 goes to m_nEventMonthly and each
            // entry of element 1 is appended to m_arrEventMonthlyItem.
            Singleton<MyGameInfo>.Instance.m_nEventMonthly = jsonData["eventMonthly"][0].AsInt;

            JSONArray JaMonthly = jsonData["eventMonthly"][1].AsArray;

            for (int iCount = 0; iCount < JaMonthly.Count; iCount++)
            {
                Singleton<MyGameInfo>.Instance.m_arrEventMonthlyItem.Add(JaMonthly[iCount].AsInt);
            }


            yield return new WaitForEndOfFrame();

            // Only value 1 writes the pref, keyed by "canvasToMobile" plus the player ID so each
            // player has a separate entry; other values leave any earlier entry in place.
            int nCanvasToMovile = jsonData["canvasToMobile"].AsInt;
            if (nCanvasToMovile == 1)
            {
                CEncPlayerPreData.SetEncInt("canvasToMobile" + NMSession.GetInstance().GetPlayerID(), 1);
            }

            // All log sending below depends on m_bSendLog; when it is false neither a join record
            // nor the login log is built.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
            {
                // sign 0 builds a fresh join record, stores it on CLogFileManager and sends it;
                // any other value resends a stored join record only when LoadJoinInfoFile returns
                // true.
                if (jsonData["sign"].AsInt == 0)
                {
                    //첫로그인..
                    CLogFileManager.mcd_JoinInfo LogInfo = new CLogFileManager.mcd_JoinInfo();
                    LogInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                    LogInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    LogInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;//디바이스 OS 종류 1-IOS.2-Android.3-WIndows 이것도....
                    LogInfo.strUserId = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null);
                    SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo = LogInfo;
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendJoinToServer(LogInfo));
                }
                else
                {
                    //load file 신규가입 전송 실패 로그 전송
                    if (SingletonNotCreate<CLogFileManager>.Instance.LoadJoinInfoFile())
                    {
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendJoinToServer(SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo));
                    }
                }

                // 로그인 로그 전송
                SingletonNotCreate<CNewLogDataManager>.Instance.Set_LoginLog(false);
            }
            yield return new WaitForEndOfFrame();

            //사이클 출석체크 이상으로 인한 log add
            try
            {
                // The attendance log is written only when m_nShowAttendPopup is 0. Any exception
                // in this block is caught and logged with its stack trace, so the coroutine still
                // reaches the data-choice step.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowAttendPopup == 0)
                {
                    SingletonNotCreate<CLogFileManager>.Instance.LoadAttendInfoFile();
                    // The reward is picked by m_nAttendCount while the logged iCount is that value
                    // plus one, so a count of 4 logs 5.
                    CFileManger.mcd_AttendItem Data_AttendItem = SingletonNotCreate<CFileManger>.Instance.GetListAttendItem(SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount);

                    int nItemCount = Data_AttendItem.iItem_count;
                    int nItemIndex = Data_AttendItem.iItem_index;

                    CLogFileManager.mcd_AttendInfo AttendInfo = new CLogFileManager.mcd_AttendInfo();
                    AttendInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                    AttendInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                    AttendInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                    AttendInfo.iCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount + 1;

                    // A dress reward logs the dress index with count 1; item indexes 651 to 653
                    // log the box rewards instead; any other item logs its own index and count.
                    if (Data_AttendItem.iDressIndex > 0)
                    {
                        AttendInfo.strGetItemIdx = "" + Data_AttendItem.iDressIndex;
                        AttendInfo.strGetItemCount = "" + 1;
                    }
                    else if (nItemIndex >= 651 && nItemIndex <= 653)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Count > 0)
                        {
                            // The first box reward sets both strings and each later one is
                            // appended directly to them.
                            for (int iCount = 0; iCount < SingletonNotCreate<CFileManger>.Instance.listAttendItemBox.Count; ++iCount)
                            {
                                if (iCount == 0)
                                {
                                    AttendInfo.strGetItemIdx = SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[iCount].strItem_index;
                                    AttendInfo.strGetItemCount = SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[iCount].strItem_count;
                                }
                                else
                                {
                                    AttendInfo.strGetItemIdx = AttendInfo.strGetItemIdx + SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[iCount].strItem_index;
                                    AttendInfo.strGetItemCount = AttendInfo.strGetItemCount + SingletonNotCreate<CFileManger>.Instance.listAttendItemBox[iCount].strItem_count;
                                }
                            }
                        }
                    }
                    else
                    {
                        AttendInfo.strGetItemIdx = "" + nItemIndex;
                        AttendInfo.strGetItemCount = "" + nItemCount;
                    }
                    // The stored attendance log was loaded before this entry is added and is saved
                    // after it, so earlier entries stay in the saved data.
                    SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Add(AttendInfo);
                    SingletonNotCreate<CLogFileManager>.Instance.SaveAttendInfoFile();

                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                    {
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendAttendAllInfo());
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.LogError("applog Userinfo Attend Log error : " + ex.StackTrace);
            }

            yield return new WaitForEndOfFrame();



            //----강제 초기화 여부-----------------------------------------//
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            // IsBreak was reset just above, so only dataChoice 1, 3 and 4 halt the normal login
            // flow; 2 sets isSkipSycDataWhenDownData instead, and other values only write the hash
            // key again. The value is also kept in _nDataChocie.
            int dataChoice = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_dataChoice].AsInt;
            _nDataChocie = dataChoice;


            if (dataChoice == 1)  //-----------캔버스에만 데이터가 있다고 처리
            {
                //강제초기화 메세지 호출해준다.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true; //중단시키고 강제로 초기화창 호출처리

            }
            else if (dataChoice == 3) //모두 데이터가 있다고 처리
            {
                //강제초기화 메세지 호출해준다.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;//중단시키고 강제로 초기화창 호출처리
            }
            else if (dataChoice == 2) //모바일에만 데이터가 있다고 처리
            {
                //정상 다음단계 진행
                SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData = true;
            }
            else if (dataChoice == 4)
            {
                // Case 4 halts the flow, saves the key captured before this reply under
                // keyBeforeUserHashKey, then stores the server's key again.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;//강제로 초기화창 호출처리

                // The key stored before this reply arrived is saved as the previous key.
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforeUserHashKey, strPrevUserHashKey);
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);
            }
            else
            {
                // Values 1, 2 and 3 leave the key written at the start in place; here the same
                // server value is written again.
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);
            }



            //----공지팝업 -------------------------------------//
            string strNotice = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_notice];
            SingletonNotCreate<CMainSceneManager>.Instance.m_strNoticePop = strNotice;///공지는 싱글톤에

            //로그인 정보가 있으니 on으로 조절
            Singleton<MyInfo>.Instance.isOnline = true;

            //인앱 이벤트
            int nTmpCount = 0;
            // payEvent rows are [event code, buy type, five strings, pay event type]; the block is
            // skipped when the key gives no array or an empty one.
            JSONArray jaList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payEvent].AsArray;
            if (jaList != null && jaList.Count > 0)
            {
                string strEventCode = "-1";
                string strBuyType = "-1";
                int nEventCode = -1;
                int nBuyType = -1;
                foreach (JSONArray tmp in jaList)
                {
                    nTmpCount = 0;
                    nEventCode = -1;
                    strEventCode = "-1";
                    strBuyType = "-1";
                    strEventCode = (string)tmp[nTmpCount++];
                    strBuyType = (string)tmp[nTmpCount++];
                    // A row is used only when both of its first two strings are non-empty. A code
                    // that fails to parse falls back to -1 and is still added, so a code of "x"
                    // becomes event -1.
                    if (!string.IsNullOrEmpty(strEventCode) && !string.IsNullOrEmpty(strBuyType))
                    {
                        try
                        {
                            nEventCode = Int32.Parse(strEventCode);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("applog user info nEventCode ipa e : " + e.ToString());
                            nEventCode = -1;
                        }
                        try
                        {
                            nBuyType = Int32.Parse(strBuyType);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("applog user info nBuyType ipa e : " + e.ToString());
                            nBuyType = -1;
                        }

                        // Only the first row with a given event code is kept; for a later
                        // duplicate the remaining fields are never read. Positions 2 to 6 supply
                        // the five strings and position 7 the enum value, read in order.
                        if (Singleton<MyGameInfo>.Instance.m_dicEventInapp.ContainsKey(nEventCode) == false)
                            Singleton<MyGameInfo>.Instance.m_dicEventInapp.Add(nEventCode, new CDataEventInapp(nEventCode, nBuyType
                            , (string)tmp[nTmpCount++]
                            , (string)tmp[nTmpCount++]
                            , (string)tmp[nTmpCount++]
                            , (string)tmp[nTmpCount++]
                            , (string)tmp[nTmpCount++]
                            , (emPayEventType)tmp[nTmpCount].AsInt));
                    }
                }

                // payPop is read only inside this block and only when its text is non-empty;
                // GetImgEventInappMission then runs after the dictionary has been filled.
                if (!string.IsNullOrEmpty((string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop]))
                {
                    Singleton<MyGameInfo>.Instance.m_nPayPop = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop].AsInt;
                    GetImgEventInappMission();
                }
            }


            yield return new WaitForEndOfFrame();

            //이벤트
            nTmpCount = 0;
            jaList = null;
            // eventMain is one positional array: 0 the popup title array kept as JSON text, 1 and
            // 2 start and end time, 3 to 6 two image URLs each with a file name, 7 and 8 the Unix
            // end and open-control times, 9 the list of heart events.
            jaList = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_eventMain].AsArray;
            if (jaList != null && jaList.Count > 0)
            {
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strPopupTitle = jaList[nTmpCount++].AsArray.ToString();//0
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strStartTime = (string)jaList[nTmpCount++];//1
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strEndTime = (string)jaList[nTmpCount++];//2
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrl = (string)jaList[nTmpCount++];//3
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrlFileName = (string)jaList[nTmpCount++];//4
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrl = (string)jaList[nTmpCount++];//5
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrlFileName = (string)jaList[nTmpCount++];//6
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_nUnixEndTime = jaList[nTmpCount++].AsInt;//7
                Singleton<MyGameInfo>.Instance.m_cDataEvent.m_nUnixOpenControlTime = jaList[nTmpCount++].AsInt;//8

                JSONArray jaTempList = jaList[nTmpCount++].AsArray;
                foreach (JSONArray tmp in jaTempList)
                {
                    // nTmpCount is reused and reset for each inner row, which holds four floats,
                    // three ints and three strings in that order.
                    nTmpCount = 0;
                    MyGameInfo.CDataEventHeartOneInfo data = new MyGameInfo.CDataEventHeartOneInfo(
                          tmp[nTmpCount++].AsFloat
                        , tmp[nTmpCount++].AsFloat
                        , tmp[nTmpCount++].AsFloat
                        , tmp[nTmpCount++].AsFloat
                        , tmp[nTmpCount++].AsInt
                        , tmp[nTmpCount++].AsInt
                        , tmp[nTmpCount++].AsInt
                        , (string)tmp[nTmpCount++]
                        , (string)tmp[nTmpCount++]
                        , (string)tmp[nTmpCount++]);
                    Singleton<MyGameInfo>.Instance.m_cDataEvent.m_listEvent.Add(data);
                }
                // Image loading starts only after every heart event has been added.
                GetImgBuyEvent();

            }
        }
        else
        {
            //---실패 의미[앱 킬and 캔버스 로그인유지하고 모빌 로그인시 로그인 실패]-----------//
            Singleton<MyInfo>.Instance.isOnline = false;
            // On failure with isInGameLogin set, user data comes from the local file and
            // basePostData is rebuilt from it and the stored key; otherwise the earlier
            // basePostData stays.
            if (SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
            {
                SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
                basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;
            }

            // m_nLocalPushCount 1 grants 3 ruby and logs it; 2 grants 3 ruby plus one hammer and
            // logs both. Each branch sets the counter back to 0, so a later failed login without a
            // new push grants nothing; other values skip both branches.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_nLocalPushCount == 1)
            {
                // The ruby total goes through an int, so 10 becomes 13 before the user info is
                // saved.
                int nRubycount = (int)CFileManger.mcd_userInfo.lUser_ruby;
                CFileManger.mcd_userInfo.lUser_ruby = nRubycount + 3;
                CFileManger.SaveUserInfoFile();
                SingletonNotCreate<CMainSceneManager>.Instance.m_nLocalPushCount = 0;
                SingletonNotCreate<CLogFileManager>.Instance.LoadPresentInfoFile();
                // The present record first gets "0" in every reward field, then its item index,
                // count and mail type are set below.
                CLogFileManager.mcd_PresentInfo PresentInfo2 = new CLogFileManager.mcd_PresentInfo();
                PresentInfo2.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                PresentInfo2.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                PresentInfo2.iLogin_OS = Singleton<MyInfo>.Instance.myOS;//디바이스 OS 종류 1-IOS.2-Android.3-WIndows 이것도....
                PresentInfo2.strSendUserID = "0";
                PresentInfo2.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
                PresentInfo2.strGetItemIdx = "0";
                PresentInfo2.strGetItemCount = "0";
                PresentInfo2.strGetRuby = "0";
                PresentInfo2.strGetGold = "0";
                PresentInfo2.strGetHeart = "0";
                PresentInfo2.strGetCanvasHeart = "0";

                PresentInfo2.strGetItemIdx = "501";
                PresentInfo2.strGetItemCount = "" + 3;
                PresentInfo2.iMailType = 131;
                SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add(PresentInfo2);
                SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();
                // The present log is saved first and sent only when logging is enabled.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                {
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendPresentAllInfo());
                }
            }
            else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nLocalPushCount == 2)
            {
                int nRubycount = (int)CFileManger.mcd_userInfo.lUser_ruby;
                CFileManger.mcd_userInfo.lUser_ruby = nRubycount + 3;

                int nHammerCount = CFileManger.mcd_userInfo.iItem_Hammer;
                // When the player had no hammers, the UndoTime prefs are reset before the count
                // becomes 1; with one or more hammers they are left alone.
                if (nHammerCount == 0)
                {
                    PlayerPrefs.SetInt("UndoTimeDay", 0);
                    PlayerPrefs.SetInt("UndoTimeHour", 0);
                    PlayerPrefs.SetInt("UndoTimeMin", 0);
                    PlayerPrefs.SetInt("UndoTimeSec", 0);
                    PlayerPrefs.SetString("UndoTimeSaveTime", "-1");
                    PlayerPrefs.SetFloat("UndoTimeTotalSec", -2f);
                    PlayerPrefs.Save();
                }
                CFileManger.mcd_userInfo.iItem_Hammer = nHammerCount + 1;
                CFileManger.SaveUserInfoFile();
                SingletonNotCreate<CMainSceneManager>.Instance.m_nLocalPushCount = 0;

                SingletonNotCreate<CLogFileManager>.Instance.LoadPresentInfoFile();
                CLogFileManager.mcd_PresentInfo PresentInfo = new CLogFileManager.mcd_PresentInfo();
                PresentInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                PresentInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                PresentInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;//디바이스 OS 종류 1-IOS.2-Android.3-WIndows 이것도....
                PresentInfo.strSendUserID = "0";
                PresentInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
                PresentInfo.strGetItemIdx = "0";
                PresentInfo.strGetItemCount = "0";
                PresentInfo.strGetRuby = "0";
                PresentInfo.strGetGold = "0";
                PresentInfo.strGetHeart = "0";
                PresentInfo.strGetCanvasHeart = "0";

                PresentInfo.strGetItemIdx = "152";
                PresentInfo.strGetItemCount = "" + 1;
                PresentInfo.iMailType = 131;
                SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add(PresentInfo);

                // A second record logs the ruby reward, so this branch adds two entries before a
                // single save.
                CLogFileManager.mcd_PresentInfo PresentInfo2 = new CLogFileManager.mcd_PresentInfo();
                PresentInfo2.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                PresentInfo2.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                PresentInfo2.iLogin_OS = Singleton<MyInfo>.Instance.myOS;//디바이스 OS 종류 1-IOS.2-Android.3-WIndows 이것도....
                PresentInfo2.strSendUserID = "0";
                PresentInfo2.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
                PresentInfo2.strGetItemIdx = "0";
                PresentInfo2.strGetItemCount = "0";
                PresentInfo2.strGetRuby = "0";
                PresentInfo2.strGetGold = "0";
                PresentInfo2.strGetHeart = "0";
                PresentInfo2.strGetCanvasHeart = "0";

                PresentInfo2.strGetItemIdx = "501";
                PresentInfo2.strGetItemCount = "" + 3;
                PresentInfo2.iMailType = 131;
                SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add(PresentInfo2);
                SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();

                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                {
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendPresentAllInfo());
                }
            }

            // For the offline path the user info is marked ready, shop data comes from the saved
            // file and IsBreak halts the online flow before OffLineLogin runs.
            SingletonNotCreate<CMainSceneManager>.Instance.m_bInitUserInfo = true;//오프라인 초기화
            SingletonNotCreate<CFileManger>.Instance.LoadShopInfoFile();
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

            //오프라인 로그인처리
            Singleton<CDataManager>.Instance.OffLineLogin();

        }
        // This cleanup runs after either branch: the flag is cleared and the oldest entry in
        // listCheckLogin, if any, is removed, so each finished reply takes one pending check off
        // the list.
        isBreakSetUserInfoToGameSever = false; //초기화 꼬임으로 인해 임시처리
        if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0) //초기화 꼬임으로 인해 임시처리
            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);

        // Yielding 0 waits one more frame before the coroutine ends.
        yield return 0;
    }

    #endregion
}
