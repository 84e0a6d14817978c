using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 데이터 관련
/// 1.Server 정보 주고 받기
/// 2.Local 암호화, 복호화
/// 3.유저별 저장정보 주고 받기
/// </summary>
public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// 하트 수신 설정(on/off)을 게임서버에 보낸다.
    /// </summary>
    public IEnumerator SendHeartSettingToServer(bool bOn)
    {
        isBreakSendHeartSettingToServer = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

        if (CFileManger.mcd_userInfo == null)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            yield break;
        }

        int nHeartOn = 0;

        if (bOn)
        {
            nHeartOn = 1;
        }

        string postData = "type=10092" + basePostData + "&heartStatus=" + nHeartOn;

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
        {

            if (result == emWWWResult.emWWWResult_OK)
            {

                int nHeortOnOff = jsonData["heartStatus"].AsInt;

                bool bHeart = false;

                if (nHeortOnOff == 1)
                {
                    bHeart = true;
                }

                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Set_HeartButton(bHeart);
                }

                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                Singleton<MyInfo>.Instance.isOnline = true;

                isBreakSendHeartSettingToServer = false;

            }
            else
            {
                isBreakSendHeartSettingToServer = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                {
                    if (nResult == 1)
                        StartCoroutine(SendHeartSettingToServer(bOn));
                });

            }

        }));

        while (isBreakSendHeartSettingToServer)
        {
            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// 게임서버(node.js)에서 EP + Map스테이지 + 현재 스테이지  받아온다.
    /// 가져오는 ep 와 Map정보는 저장을 하고   user data(현재 stage,heartTime,ticketTime)는 저장하지 않는다.
    /// </summary>
    public IEnumerator GetKakaoStageMapListEP(bool isLogin, int maxEP)
    {
        isBreakKakaoGetStageMapListEP = true;

        if (!isLogin)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
        }

        string postData = "type=10100";

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonResult, emWWWResult result)
        {

            if (result == emWWWResult.emWWWResult_OK)
            {
#if UNITY_EDITOR
                Debug.Log("result!=null");
#endif
                JSONArray stageinfo = jsonResult["info"].AsArray;

                CFileManger.mcd_StageInfo stageInfoDt = null;

                #region userInfo Ep의 정보를 받아온다

                foreach (JSONNode stageinfoitem in stageinfo)
                {
                    CFileManger.mcd_StagePlay csvap = new CFileManger.mcd_StagePlay();

                    csvap.strSyncstageinfo = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
                    csvap.strSyncstageblock = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
                    csvap.strSyncstageblockSlideType = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
                    csvap.strSyncstageblockSlide = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
                    csvap.strSyncstageblockBgSlide = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
                    csvap.strline3Block = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
                    csvap.strline3Setting = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
                    csvap.strDropBlockType = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
                    csvap.strDropBlockColor = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();

                    csvap.strSyncstageBgLayer1 = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
                    csvap.strSyncstageBgLayer2 = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
                    csvap.strSyncstageBgLayer3 = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();
                    csvap.m_strMissionJsonArray = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_mission].ToString();
                    csvap.strmultiModeSetting = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_multimode].ToString();

                    csvap.iStageSubVer = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageSubVer].AsInt;

                    SingletonNotCreate<CFileManger>.Instance.SaveStagePlayFile(stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo][0].AsInt, csvap);

                    stageInfoDt = null;
                    stageInfoDt = new CFileManger.mcd_StageInfo();
                    stageInfoDt.iStage = stageinfoitem[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo][0].AsInt;
                    stageInfoDt.iBossDifficult = -1;
                    SingletonNotCreate<CFileManger>.Instance.SaveStageInfoFile(stageInfoDt.iStage, stageInfoDt);
                }
                #endregion

                if (!isLogin)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                }

                Singleton<MyInfo>.Instance.isOnline = true;
                isBreakKakaoGetStageMapListEP = false;
            }
            else
            {
                if (!isLogin)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                }
                Singleton<MyInfo>.Instance.isOnline = false;
                isBreakKakaoGetStageMapListEP = false;
            }

        }));

        while (isBreakKakaoGetStageMapListEP)
        {
            yield return 0;
        }

        yield return 0;
    }



    /// <summary>
    /// Gets the kakao friend CI.
    /// </summary>
    /// <returns>The kakao friend CI.</returns>
    private string GetKakaoFriendCID()
    {
        string kakaoID = string.Empty;

        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin && SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
        {
            int i = 0;
            foreach (CFileManger.mcd_FacebookUserInfo mcd_info in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
            {
                if (i == 0)
                    kakaoID = mcd_info.strChannel_ID;
                else
                    kakaoID = kakaoID + "," + mcd_info.strChannel_ID;

                i++;
            }
        }
        return kakaoID;
    }

    /// <summary>
    /// 로컬 IP를 9.4 버전부터 적용해 달라고함.
    /// </summary>
    /// <returns>The my IP.</returns>
    public string GetMyIP()
    {
        string strIP = Network.player.ipAddress;

        if (strIP == null)
            strIP = "-1";

        return strIP;
    }

    private void SetMyItem(JSONArray items)
    {
        JSONArray itemInfo = null;
        int nIndex = 0;
        for (int i = 0; i < items.Count; i++)
        {
            itemInfo = items[i].AsArray;
            nIndex = 0;
            switch (itemInfo[nIndex++].AsInt)
            {
                case (int)Item_Define.emItemType.emItem_Block: CFileManger.mcd_userInfo.strItem_block = itemInfo[nIndex++];
                    break;
                case (int)Item_Define.emItemType.emItem_Hammer: CFileManger.mcd_userInfo.strItem_Hammer = itemInfo[nIndex++];
                    break;
                case (int)Item_Define.emItemType.emItem_Brush: CFileManger.mcd_userInfo.strItem_Spray = itemInfo[nIndex++];
                    break;
                case (int)Item_Define.emItemType.emItem_Magic: CFileManger.mcd_userInfo.strItem_Butterfly = itemInfo[nIndex++];
                    break;
                case (int)Item_Define.emItemType.emItem_Infinity_Magic: CFileManger.mcd_userInfo.strInfinity_Butterfly = itemInfo[nIndex++];
                    break;
                case (int)Item_Define.emItemType.emItem_Infinity_Ton: CFileManger.mcd_userInfo.strInfinity_1Ton = itemInfo[nIndex++];
                    break;
            }
        }
    }

    private string SendUserDataSyc()
    {
        string strSend = "&clientItemBrush=" + CFileManger.mcd_userInfo.strItem_Spray +
            "&clientItemWand=" + CFileManger.mcd_userInfo.strItem_Butterfly +
            "&clientItemHammer=" + CFileManger.mcd_userInfo.strItem_Hammer +
            "&clientItemMove3=" + CFileManger.mcd_userInfo.strItem_block +
            "&clientRuby=" + CFileManger.mcd_userInfo.strUser_ruby +
            "&clientGold=" + CFileManger.mcd_userInfo.strUser_gold +
            "&clientHeart=" + CFileManger.mcd_userInfo.strHeart +
            "&clientHeartTime=" + CFileManger.mcd_userInfo.strHeartTime +
            "&clientTicketTime=" + CFileManger.mcd_userInfo.strTicketTime +
            "&clientMapCurrent=" + CFileManger.mcd_userInfo.strStage_current +
            "&clientMapMax=" + CFileManger.mcd_userInfo.strStage_max;

        return strSend;
    }

    private void SetUserDataSyc(JSONNode jsonData, bool bSave = true)
    {
        string strUser_ruby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
        string strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
        string strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];

        if (!string.IsNullOrEmpty(strUser_ruby))
        {
            CFileManger.mcd_userInfo.strUser_ruby = strUser_ruby;
        }
        if (!string.IsNullOrEmpty(strUser_gold))
        {
            CFileManger.mcd_userInfo.strUser_gold = strUser_gold;
        }
        if (!string.IsNullOrEmpty(strHeart))
        {
            CFileManger.mcd_userInfo.strHeart = strHeart;
        }

        SetMyItem(jsonData["myItem"].AsArray);
        if (bSave)
            CFileManger.SaveUserInfoFile();
    }




    public IEnumerator SendKakaoBuyInfinityItemToServer(string strItemindex)
    {
        isBreakKakaoBuyInfinityItemToServer = true;


        if (CFileManger.mcd_userInfo == null)
            yield break;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

#if UNITY_EDITOR
        Debug.Log("SendKakaoBuyInfinityItemToServer In");
#endif

        string strplaykey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;

        string postData = "type=10027" + basePostData + "&itemNo=" + strItemindex + "&PlayKey=" + strplaykey + SendUserDataSyc();

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
        {


            if (result == emWWWResult.emWWWResult_OK)
            {
                SetUserDataSyc(jsonData);

                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame
                    != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Finish_BuyItem();
                }
                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                Finish_InfinityItem();

                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                Singleton<MyInfo>.Instance.isOnline = true;
                isBreakKakaoBuyInfinityItemToServer = false;

            }
            else
            {
                isBreakKakaoBuyInfinityItemToServer = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                {
                    if (nResult == 1)
                        StartCoroutine(SendKakaoBuyInfinityItemToServer(strItemindex));
                });

            }

        }));

        while (isBreakKakaoBuyInfinityItemToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// 아이템 구입 완료후 
    /// </summary>
    private void Finish_InfinityItem()
    {
        string strBuyItemIndex = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.strItem_index;

        #region 아이템 구매 정보 기록
        SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();

        CLogFileManager.mcd_ItemBuyInfo itemBuyInfo = new CLogFileManager.mcd_ItemBuyInfo();

        itemBuyInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        itemBuyInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        itemBuyInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        itemBuyInfo.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
        itemBuyInfo.strItemIdx = strBuyItemIndex;
        itemBuyInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
        itemBuyInfo.iGetGold = 0;
        itemBuyInfo.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
        itemBuyInfo.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
        itemBuyInfo.iUseGold = 0;
        itemBuyInfo.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
        itemBuyInfo.iMyGold = (int)CFileManger.mcd_userInfo.lUser_gold;
        itemBuyInfo.iMyHeart = CFileManger.mcd_userInfo.iHeart;

        SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(itemBuyInfo);
        #endregion

        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();

        }
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
        {
            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo());
        }
    }

    public IEnumerator setKakaoIndunInfoToGameServer()
    {
        isBreakSetKakaoIndunInfoToGameServer = true;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

        string postData = "type=10111" + basePostData + SendUserDataSyc();

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
        {

            if (result == emWWWResult.emWWWResult_OK)
            {
                //서버에서 온 인피니티 모드 생성수, 인터벌, 색구성을 받아 세팅한다.
                SingletonNotCreate<CFileManger>.Instance.m_lIndunScore = long.Parse(jsonData["indunScore"]);
                SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond = long.Parse(jsonData["indunSecond"]);
                SingletonNotCreate<CFileManger>.Instance.m_nIndunUnlimited = jsonData["indunUnlimited"].AsInt;
                SingletonNotCreate<CFileManger>.Instance.m_fIndunComboTime = jsonData["indunComboTime"].AsFloat;

                SingletonNotCreate<CInfinityTimer>.Instance.StartCheckTimes();

                SingletonNotCreate<CFileManger>.Instance.listInfinityDownInfo.Clear();
                JSONArray InfinityDownJsonArray = jsonData["indunDrop"].AsArray;
                int nIndexInfinityDown = 0;
                for (int i = 0; i <= InfinityDownJsonArray.Count - 1; i++)
                {
                    nIndexInfinityDown = 0;
                    CFileManger.mcd_InfinityDownInfo mcd_Infinity = new CFileManger.mcd_InfinityDownInfo();
                    mcd_Infinity.m_nDownLevel = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownShapeAll = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownShape2X2 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownShape1X3 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownBlockCount = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_fDownSpeedUpPercent = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsFloat;
                    mcd_Infinity.m_nDownUseColor = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor1 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor2 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor3 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor4 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor5 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownColor6 = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nDownClearStage = InfinityDownJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.listInfinityDownInfo.Add(mcd_Infinity);
                }

                SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo.Clear();
                JSONArray InfinityUpJsonArray = jsonData["indunAdd"].AsArray;
                nIndexInfinityDown = 0;
                for (int i = 0; i <= InfinityUpJsonArray.Count - 1; i++)
                {
                    nIndexInfinityDown = 0;
                    CFileManger.mcd_InfinityUpInfo mcd_Infinity = new CFileManger.mcd_InfinityUpInfo();
                    mcd_Infinity.m_nUpLevel = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_fUpCycleTime = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsFloat;
                    mcd_Infinity.m_nUpLayer1 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpLayer2 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpLayer3 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpUseColor = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor1 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor2 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor3 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor4 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor5 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nUpColor6 = InfinityUpJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;

                    SingletonNotCreate<CFileManger>.Instance.listInfinityUpInfo.Add(mcd_Infinity);
                }

                //shop 더미 아이템 리스트를 받아온 다음에 동적으로 shop에 정보 넣기
                SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
                JSONArray itemList = jsonData["itemList"].AsArray;
                nIndexInfinityDown = 0;
                for (int i = 0; i < itemList.Count; i++)
                {
                    nIndexInfinityDown = 0;
                    CFileManger.mcd_ItemInfo mcd_item = new CFileManger.mcd_ItemInfo();
                    mcd_item.iItem_no = itemList[i].AsArray[nIndexInfinityDown++].AsInt;       //아이템 인덱스 
                    mcd_item.iItem_ruby = itemList[i].AsArray[nIndexInfinityDown++].AsInt;     //아이템 루비 가격
                    mcd_item.iItem_DiscountPrice = itemList[i].AsArray[nIndexInfinityDown++].AsInt;     //아이템 할인가격
                    int nItemCount = itemList[i].AsArray[nIndexInfinityDown++].AsInt;
                    if (itemList[i].Count > 3)
                    {
                        mcd_item.iItem_Count = nItemCount;
                    }
                    mcd_item.iItem_gold = itemList[i].AsArray[nIndexInfinityDown++].AsInt;     //gold
                    mcd_item.iItem_DiscountGoldPrice = itemList[i].AsArray[nIndexInfinityDown++].AsInt;     //gold

                    SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(mcd_item);
                }

                SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();
                SetUserDataSyc(jsonData);

                SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
                JSONArray itemListIngame = jsonData["itemList"].AsArray;
                nIndexInfinityDown = 0;
                for (int i = 0; i < itemListIngame.Count; i++)
                {
                    nIndexInfinityDown = 0;
                    CFileManger.mcd_ItemInfo mcd_item = new CFileManger.mcd_ItemInfo();
                    mcd_item.iItem_no = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;       //아이템 인덱스 
                    mcd_item.iItem_ruby = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;     //아이템 루비 가격
                    mcd_item.iItem_DiscountPrice = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;     //아이템 할인가격
                    int nItemCount = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;
                    if (itemList[i].Count > 3)
                    {
                        mcd_item.iItem_Count = nItemCount;
                    }
                    mcd_item.iItem_gold = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;     //gold
                    mcd_item.iItem_DiscountGoldPrice = itemListIngame[i].AsArray[nIndexInfinityDown++].AsInt;     //gold

                    SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(mcd_item);
                }

                //도전 레벨과 해당 레벨 정보를 인피니티 레벨 정보에관한 값 (도전 레벨과 해당 레벨 정보  받아서 저장)
                SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo.Clear();
                JSONArray InfinityBossJsonArray = jsonData["bossList"].AsArray;
                nIndexInfinityDown = 0;


                for (int i = 0; i <= InfinityBossJsonArray.Count - 1; i++)
                {
                    nIndexInfinityDown = 0;
                    CFileManger.mcd_InfinityBossInfo mcd_Infinity = new CFileManger.mcd_InfinityBossInfo();
                    mcd_Infinity.m_nBossIndex = InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nShowBossLevel = InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nBossHp = InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nShowBoss = InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.m_nSkillCount = InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt;
                    mcd_Infinity.SetSkillStep1(
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt
                    );
                    mcd_Infinity.SetSkillStep2(
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt
                    );
                    mcd_Infinity.SetSkillStep3(
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt,
                        InfinityBossJsonArray[i].AsArray[nIndexInfinityDown++].AsInt
                    );

                    SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo.Add(mcd_Infinity);
                }


                if (SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond > 0)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInfinityReady();
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInfinityClose();
                }
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                Singleton<MyInfo>.Instance.isOnline = true;
                isBreakSetKakaoIndunInfoToGameServer = false;

            }
            else
            {
                isBreakSetKakaoIndunInfoToGameServer = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                {
                    if (nResult == 1)
                        StartCoroutine(setKakaoIndunInfoToGameServer());
                });
            }

        }));

        while (isBreakSetKakaoIndunInfoToGameServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    public IEnumerator SendKakaoIndunStartToServer(int nBuy1TonCount, int nBuyButterflyCount, int nUseGold)
    {
        isBreakKakaoIndunStartToServer = true;

        if (CFileManger.mcd_userInfo == null)
            yield break;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

#if UNITY_EDITOR
        Debug.Log("SendKakaoIndunStartToServer In");
#endif

        SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey = Singleton<MyUtil>.Instance.GetGUID(CFileManger.mcd_userInfo.strUser_no);

        _strIndunUseRuby = string.Empty;
        string strBuyItem = string.Empty;
        for (int iCount = 0; iCount < nBuy1TonCount; iCount++)
        {
            strBuyItem += "161" + ",";
        }
        for (int iCount = 0; iCount < nBuyButterflyCount; iCount++)
        {
            strBuyItem += "162" + ",";
        }

        m_strIngameItem = string.Empty;
        #region DGameStart Log 저장

        SingletonNotCreate<CLogFileManager>.Instance.LoadDGameStartInfoFile();

        CLogFileManager.mcd_DGameStartInfo DGameStartInfo = new CLogFileManager.mcd_DGameStartInfo();

        DGameStartInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        DGameStartInfo.strPlayMode = "D";
        DGameStartInfo.strarrItemIdx = Singleton<CDataManager>.Instance.m_strPrevIngameItem;
        DGameStartInfo.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
        DGameStartInfo.strUseGold = "" + nUseGold;

        SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Add(DGameStartInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameStartInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
        {
            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendDGameStartAllInfo());
        }
        #endregion


        string postData = "type=10112" + basePostData + "&PlayKey=" + SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey + "&itemBuy=" + strBuyItem + SendUserDataSyc();

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
        {

            if (result == emWWWResult.emWWWResult_OK)
            {
                SetUserDataSyc(jsonData);
                SingletonNotCreate<CHeartManager>.Instance.downUIHeartTimes();

                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                Singleton<MyInfo>.Instance.isOnline = true;
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady.GetComponent<CPopupInfinityReady>().Infinity_Start();
                }

                isBreakKakaoIndunStartToServer = false;

            }
            else
            {
                isBreakKakaoIndunStartToServer = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                {
                    if (nResult == 1)
                        StartCoroutine(SendKakaoIndunStartToServer(nBuy1TonCount, nBuyButterflyCount, nUseGold));
                });
            }

        }));

        while (isBreakKakaoIndunStartToServer)
        {
            yield return 0;
        }
        yield return 0;
    }
}
