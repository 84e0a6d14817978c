/*
 * Applies the outcome of a finished stage to the saved player data. Set_GameResult reads the
 * shared game-result record from CFileManger. On a clear it updates the friend ranking list and
 * the main-scene popup flags, advances stage progression, adds gold, keeps the best score, stars
 * and open mode for the stage, and saves the AI and map files. On a failure it only raises the AI
 * stress value, and both paths end by saving the user info file. If any step throws,
 * SetResultException repeats just the stage-unlock logic and saves again, while
 * SendGameDataToSever wraps the server upload coroutine and reports its result through a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// 스테이지 클리어, 실패 시 처리 부분
    /// </summary>
    public void Set_GameResult ()
    {
        // _nResultErrorLine is a breadcrumb: each step stores a number before it runs, so when an
        // exception escapes to the catch the field still holds the last step reached; it starts at
        // 0 here and is set back to 0 only after the whole method succeeds.
        _nResultErrorLine = 0;
        try
        {
            // 재접속 방지. 클리어/실패로 정상종료하는 경우
            _nResultErrorLine = 1;
            // Written first, before any step that can throw, so the marker is stored even when the
            // rest of the result handling fails.
            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerGameStart, 1);

            // 원래 스테이지 
            _nResultErrorLine = 2;
            // The stage number comes from the result record, while the progression, score and star
            // code below uses iStage_current from the user info; nStageNo is only used for
            // m_nOldStage and the top-score popup.
            int nStageNo = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_no;
            _nResultErrorLine = 3;

            // 챌린지 결과 브로드캐스팅에 필요한 스테이지 번호 세팅
            Singleton<MyInfo>.Instance.m_nOldStage = nStageNo;

            // 성공
            _nResultErrorLine = 6;
            // Only iStage_clean == 1 counts as a clear; any other value, including 0, takes the
            // failure branch.
            if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_clean == 1)   
            {
                _nResultErrorLine = 7;
                /// block ** 유저정보 
                _nResultErrorLine = 8;
                // iStage_max is captured as a local here, so the unlock check further down
                // compares against the value from before this clear even after strStage_max is
                // rewritten.
                string strUser_no = CFileManger.mcd_userInfo.strUser_no;
                _nResultErrorLine = 9;
                // The ranking score is play score plus bonus, e.g. 12000 + 3000 = 15000; the same
                // sum is recomputed for a new ranking row and for the stage best score.
                int iStage_score = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score;
                _nResultErrorLine = 10;
                int iStage_current = CFileManger.mcd_userInfo.iStage_current;
                _nResultErrorLine = 11;
                int iStage_max = CFileManger.mcd_userInfo.iStage_max;
                _nResultErrorLine = 12;
                // A non-empty friend list means ranking rows for this stage are already present;
                // the empty case is handled in the else branch further down.
                if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count > 0) //기존에 유저정보가 있음
                {
                    // 트로피 순위를 산정하기 위해서
                    _nResultErrorLine = 15;
                    // iRankCount becomes the user's 1-based position in the list before it is
                    // resorted; bExistStageInfo marks that the user's row was found, and
                    // bFindStageInfo marks that the user's score went up or a new row was added.
                    int iRankCount = 0;
                    _nResultErrorLine = 16;
                    bool bExistStageInfo = false;
                    _nResultErrorLine = 17;
                    bool bFindStageInfo = false;
                    _nResultErrorLine = 18;
                    CFileManger.mcd_StageInfoFriend stageInfo = null;
                    _nResultErrorLine = 19;
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++)
                    {
                        _nResultErrorLine = 20;
                        stageInfo = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
                        _nResultErrorLine = 21;
                        iRankCount += 1;
                        //기존의 전체랭킹 유저정보가 있으면
                        _nResultErrorLine = 22;
                        // Matches the user's own row by user number; the stored score is only
                        // replaced when the new one is higher, so a worse run keeps the old best.
                        if (stageInfo.strFriend_DB.Equals(strUser_no))
                        {
                            _nResultErrorLine = 23;
                            if (iStage_score > stageInfo.fScore)
                            {
                                _nResultErrorLine = 24;
                                stageInfo.fScore = iStage_score;
                                _nResultErrorLine = 25;
                                bFindStageInfo = true;
                                _nResultErrorLine = 26;
                            }
                            // The all-clear mark is only ever set to 1 here, never cleared, so a
                            // later run without all clear does not remove it.
                            if (SingletonNotCreate<CGameManager>.Instance.isAllClear)
                            {
                                _nResultErrorLine = 27;
                                stageInfo.iStage_AllClear = 1;
                                _nResultErrorLine = 28;
                            }
                            bExistStageInfo = true;
                            _nResultErrorLine = 29;
                            break;
                        }
                    }

                    string strChannel_ID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;

                    _nResultErrorLine = 30;
                    // When the user had no row, the first loop walked the whole list, leaving
                    // iRankCount equal to the list size; it is reset to 0 so the later checks
                    // treat this as a new entry rather than an old position.
                    if (!bExistStageInfo)//기존 리스트에 없으면
                    {
                        _nResultErrorLine = 31;
                        iRankCount = 0;
                        _nResultErrorLine = 32;
                        // A new row is only added while logged in; otherwise the list stays as it
                        // was and the user does not appear in it.
                        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)//로그인 한 상태면
                        {
                            _nResultErrorLine = 33;
                            CFileManger.mcd_StageInfoFriend stageInfoFriend = new CFileManger.mcd_StageInfoFriend() ;
                            _nResultErrorLine = 34;
                            stageInfoFriend.strFriend_DB = CFileManger.mcd_userInfo.strUser_no;
                            _nResultErrorLine = 35;
                            stageInfoFriend.fScore = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score;
                            _nResultErrorLine = 36;
                            stageInfoFriend.strNick_Name = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name;
                            _nResultErrorLine = 37;
                            stageInfoFriend.strProfile_URL = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL;
                            stageInfoFriend.strChannel_ID = strChannel_ID;
                            _nResultErrorLine = 38;
                            stageInfoFriend.iPossible_Heart = 0;
                            _nResultErrorLine = 39;
                            if (SingletonNotCreate<CGameManager>.Instance.isAllClear)
                            {
                                _nResultErrorLine = 40;
                                stageInfoFriend.iStage_AllClear = 1;
                                _nResultErrorLine = 41;
                            }
                            else
                            {
                                _nResultErrorLine = 42;
                                stageInfoFriend.iStage_AllClear = 0;
                                _nResultErrorLine = 44;
                            }
                            _nResultErrorLine = 45;
                            bFindStageInfo = true;
                            _nResultErrorLine = 46;
                            stageInfoFriend.emFriendRankType = FriendRankType.Friend;
                            _nResultErrorLine = 47;
                            // Adding 0.01 makes the user's new row strictly greater than a friend
                            // row with the same integer score, so the descending sort below puts
                            // the user ahead of it; the fraction is removed again by the
                            // truncation loop further down.
                            if (stageInfoFriend.strChannel_ID.Equals(strChannel_ID))
                            {
                                _nResultErrorLine = 48;
                                float fScore = stageInfoFriend.fScore + 0.01f;
                                _nResultErrorLine = 49;
                                stageInfoFriend.fScore = fScore;
                                _nResultErrorLine = 50;
                            }
                            _nResultErrorLine = 51;
                            SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Add(stageInfoFriend);
                            _nResultErrorLine = 52;
                        }
                    }
                
                    _nResultErrorLine = 53;
                    // Sorts descending by score because p2 is compared to p1, e.g. scores 800,
                    // 1500.01, 1500 become 1500.01, 1500, 800. List.Sort is not stable, so rows
                    // with exactly equal scores may come out in any order.
                    SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Sort(delegate (CFileManger.mcd_StageInfoFriend p1, CFileManger.mcd_StageInfoFriend p2)
                    {
                        _nResultErrorLine = 54;
                        return p2.fScore.CompareTo(p1.fScore);
                    });
                     
                    _nResultErrorLine = 55;
                    // The top-score flag is cleared on every clear and only set again by the check
                    // below.
                    SingletonNotCreate<CMainSceneManager>.Instance.m_bShowStageMaxScore = false;
                    _nResultErrorLine = 56;
                    if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                    {
                        _nResultErrorLine = 57;
                        // Shows the top-score popup when the user now heads the list, the score
                        // improved or a new row was added, and the user was not already first
                        // before the update. Example: the user was 3rd (iRankCount 3) with 900 and
                        // scores 2000, beating everyone, so the head is now the user and the flag
                        // is set with this stage and score. A new row has iRankCount 0, which also
                        // passes the first test.
                        if (iRankCount != 1 && bFindStageInfo && SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[0].strFriend_DB.Equals(strUser_no))
                        {
                            _nResultErrorLine = 58;
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowStageMaxScore = true;
                            _nResultErrorLine = 59;
                            SingletonNotCreate<CMainSceneManager>.Instance.m_nStageMaxScoreStage = nStageNo;
                            _nResultErrorLine = 60;
                            SingletonNotCreate<CMainSceneManager>.Instance.m_nStageMaxScore = iStage_score;
                            _nResultErrorLine = 61;
                        }
                        
                    }

                    _nResultErrorLine = 62;
                    // Second pass finds the user's 1-based position after sorting; if the user has
                    // no row, the loop runs to the end and iRank equals the list size.
                    int iRank = 0;
                    _nResultErrorLine = 63;
                    stageInfo = null;
                    _nResultErrorLine = 64;
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++)
                    {
                        _nResultErrorLine = 65;
                        stageInfo = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
                        _nResultErrorLine = 66;
                        iRank += 1;
                        //기존의 전체랭킹 유저정보가 있으면
                        _nResultErrorLine = 67;
                        if (stageInfo.strFriend_DB.Equals(strUser_no))
                        {
                            _nResultErrorLine = 68;
                            // Applies the same keep-the-higher score and all-clear updates as the
                            // first pass to the row found after sorting.
                            if (iStage_score > stageInfo.fScore)
                            {
                                _nResultErrorLine = 69;
                                stageInfo.fScore = iStage_score;
                                _nResultErrorLine = 70;
                            }
                            _nResultErrorLine = 71;
                            if (SingletonNotCreate<CGameManager>.Instance.isAllClear)
                            {
                                _nResultErrorLine = 72;
                                stageInfo.iStage_AllClear = 1;
                                _nResultErrorLine = 73;
                            }
                            break;
                        }
                    }

                    _nResultErrorLine = 74;
                    // The boast popup is only decided while logged in and with at least two rows;
                    // in every other case m_bShowBoastScorePopup keeps whatever value it already
                    // had.
                    if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                    {
                        _nResultErrorLine = 75;
                        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count > 1)
                        {
                            _nResultErrorLine = 76;
                            // For a new row the popup needs someone ranked below the user: with 5
                            // rows and the user at rank 3, 5 > 3 passes, while rank 5 (last)
                            // fails.
                            if (!bExistStageInfo)
                            {
                                _nResultErrorLine = 77;
                                int nCountInShowoffList = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count;
                                _nResultErrorLine = 78;
                                if (nCountInShowoffList > 1 && nCountInShowoffList > iRank)
                                {
                                    _nResultErrorLine = 79;
                                    // Besides the ranking test, the popup is only turned on once
                                    // the current stage has reached m_nShowoffStage; below that it
                                    // is turned off.
                                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowoffStage <= iStage_current)
                                    {
                                        _nResultErrorLine = 80;
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = true;
                                        _nResultErrorLine = 81;
                                    }
                                    else
                                    {
                                        _nResultErrorLine = 82;
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = false;
                                        _nResultErrorLine = 83;
                                    }
                                }
                            }
                            else
                            {
                                _nResultErrorLine = 84;
                                // For an existing row the popup needs the user to have moved up:
                                // iRankCount is the old position and iRank the new one, e.g.
                                // moving from 4th to 2nd gives 4 > 2, while staying in place
                                // fails.
                                if (iRankCount > 1 && iRankCount > iRank)
                                {
                                    _nResultErrorLine = 85;
                                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowoffStage <= iStage_current)
                                    {
                                        _nResultErrorLine = 86;
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = true;
                                        _nResultErrorLine = 87;
                                    }
                                    else
                                    {
                                        _nResultErrorLine = 88;
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = false;
                                        _nResultErrorLine = 89;
                                    }
                                }
                            }
                        }
                    }

                    _nResultErrorLine = 90;
                    // Final pass renumbers every row by its sorted position and strips the
                    // fraction from each score, e.g. 1500.01 becomes 1500, which undoes the 0.01
                    // tie-break added above.
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++)
                    {
                        _nResultErrorLine = 91;
                        if (CRule.OutOfRange(i, SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend))
                        {
                            _nResultErrorLine = 92;
                            continue;
                        }
                        _nResultErrorLine = 93;
                        // Null rows are skipped and keep whatever iRanking they had.
                        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i] == null)
                        {
                            _nResultErrorLine = 94;
                            continue;
                        }
                        _nResultErrorLine = 95;
                        SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].iRanking = i + 1;

                        _nResultErrorLine = 96;
                        int _fscore = (int) SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].fScore;
                        _nResultErrorLine = 97;
                        SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].fScore = _fscore;
                        _nResultErrorLine = 98;
                        // While the boast popup is on, the user's row and the row right below it
                        // are handed to the main scene; e.g. with iRank 2, index 1 becomes
                        // m_MyStageInfo and index 2 m_FriendStageInfo. If the user is last there
                        // is no row below, and m_FriendStageInfo is not assigned here.
                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup)
                        {
                            _nResultErrorLine = 99;
                            if (i + 1 == iRank)
                            {
                                _nResultErrorLine = 100;
                                SingletonNotCreate<CMainSceneManager>.Instance.m_MyStageInfo = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
                                _nResultErrorLine = 101;
                            }
                            _nResultErrorLine = 102;
                            if (i + 1 == iRank + 1)
                            {
                                _nResultErrorLine = 103;
                                SingletonNotCreate<CMainSceneManager>.Instance.m_FriendStageInfo = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i];
                                _nResultErrorLine = 104;
                            }
                        }
                    }
                    _nResultErrorLine = 105;
                    // iStageRank is the 1-based sorted position, or the list size when the user
                    // has no row.
                    SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStageRank = iRank;
                    _nResultErrorLine = 106;
                }
                else
                {
                    _nResultErrorLine = 107;
                    // With an empty list a logged-in user becomes the only row with rank 1; a
                    // logged-out user gets rank 0 and no row is added.
                    if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                    {
                        _nResultErrorLine = 108;
                        SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStageRank = 1;
                        _nResultErrorLine = 109;
                        CFileManger.mcd_StageInfoFriend stageInfoFriend = new CFileManger.mcd_StageInfoFriend();
                        _nResultErrorLine = 110;
                        stageInfoFriend.strFriend_DB = CFileManger.mcd_userInfo.strUser_no;
                        _nResultErrorLine = 111;
                        stageInfoFriend.fScore = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score;
                        _nResultErrorLine = 112;
                        stageInfoFriend.strNick_Name = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name;
                        _nResultErrorLine = 113;
                        stageInfoFriend.strProfile_URL = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL;
                        stageInfoFriend.strChannel_ID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
                        _nResultErrorLine = 114;
                        stageInfoFriend.iPossible_Heart = 0;
                        _nResultErrorLine = 115;
                        if (SingletonNotCreate<CGameManager>.Instance.isAllClear)
                        {
                            _nResultErrorLine = 116;
                            stageInfoFriend.iStage_AllClear = 1;
                            _nResultErrorLine = 117;
                        }
                        else
                        {
                            _nResultErrorLine = 118;
                            stageInfoFriend.iStage_AllClear = 0;
                            _nResultErrorLine = 119;
                        }
                        _nResultErrorLine = 120;
                        stageInfoFriend.emFriendRankType = FriendRankType.Friend;
                        _nResultErrorLine = 121;
                        stageInfoFriend.iRanking = 1;
                        _nResultErrorLine = 122;
                        SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Add(stageInfoFriend);
                        _nResultErrorLine = 123;
                    }
                    else
                    {
                        _nResultErrorLine = 124;
                        SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStageRank = 0;
                        _nResultErrorLine = 125;
                    }
                }

                _nResultErrorLine = 126;
                // The heart timer is credited one unit only when iHeart_unlimited is zero or
                // below, with -999 excluded.
                if (CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
                {
                    _nResultErrorLine = 127;
                    SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(1);
                    _nResultErrorLine = 128;
                }

                _nResultErrorLine = 129;
                // Progression only runs when the cleared stage is at or beyond the furthest
                // reached stage; replaying an earlier stage skips it. Stage numbers are 1-based
                // and the map list is 0-based, so stage 12 uses listStageMapInfo[11].
                if (iStage_max <= iStage_current)
                {
                    _nResultErrorLine = 130;
                    // Boss stages raise iBossClear_Count to the stage's episode number; the <=
                    // test means the count never goes down.
                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iBoss_Type > 0)
                    {
                        _nResultErrorLine = 131;
                        int iBossCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Number;
                        _nResultErrorLine = 132;
                        if (CFileManger.mcd_userInfo.iBossClear_Count <= iBossCount)    // 보스 에피소드 클리어 숫자 늘어나기
                        {
                            CFileManger.mcd_userInfo.iBossClear_Count = iBossCount;
                        }

                        _nResultErrorLine = 133;
                        // On a boss stage the next stage is opened outright when iLine_Number is
                        // 15, otherwise only when the stage's iEpisode_Open is 0; in the second
                        // case the map index is checked against the list size first.
                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iLine_Number == 15)
                        {
                            _nResultErrorLine = 134;
                            // strStage_max is written as text, e.g. clearing stage 12 stores "13";
                            // the next line then opens the map entry indexed by iStage_max - 1.
                            CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                            _nResultErrorLine = 135;
                            SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                            _nResultErrorLine = 136;
                        }
                        else
                        {
                            _nResultErrorLine = 137;
                            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Open == 0)
                            {
                                _nResultErrorLine = 138;
                                CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                                _nResultErrorLine = 139;
                                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count > CFileManger.mcd_userInfo.iStage_max - 1)
                                {
                                    _nResultErrorLine = 140;
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                                    _nResultErrorLine = 141;
                                }
                            }
                        }
                    }
                    else
                    {
                        _nResultErrorLine = 142;
                        // Non-boss stages with iLine_Number 15 also raise the boss clear count
                        // with the same never-lower rule.
                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iLine_Number == 15)
                        {
                            _nResultErrorLine = 143;
                            int iBossCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Number;
                            _nResultErrorLine = 144;
                            if (CFileManger.mcd_userInfo.iBossClear_Count <= iBossCount)    // 보스 에피소드 클리어 숫자 늘어나기
                            {
                                _nResultErrorLine = 145;
                                CFileManger.mcd_userInfo.iBossClear_Count = iBossCount;
                                _nResultErrorLine = 146;
                            }
                        }
                       
                        _nResultErrorLine = 147;
                        _nResultErrorLine = 148;
                        int iNextStage = iStage_current + 1;
                        _nResultErrorLine = 149;
                        // The map unlock effect is requested only when the pre-clear maximum is
                        // below iMaxStage, the current stage is not 54, and the next stage is
                        // still closed; e.g. clearing stage 12 checks listStageMapInfo[12].
                        if (SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage > iStage_max) //마지막 스테이지는 새로 연 날짜가 없는 상태
                        {
                            _nResultErrorLine = 150;
                            if (iStage_current != 54)
                            {
                                _nResultErrorLine = 151;
                                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iNextStage - 1].iStage_Open == 0)
                                {
                                    _nResultErrorLine = 152;
                                    SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
                                    _nResultErrorLine = 153;
                                }
                            }
                        }
                        _nResultErrorLine = 154;
                        // Unlike the boss branch, a non-boss clear at the frontier always advances
                        // strStage_max and opens the next stage.
                        CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                        _nResultErrorLine = 155;
                        SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                        _nResultErrorLine = 156;
                    }
                }
                // blockEnd **

                _nResultErrorLine = 157;
                // block ** 골드
                _nResultErrorLine = 158;
                _nResultErrorLine = 159;
                // The gold earned in the run is added on every clear, including replays of earlier
                // stages.
                CFileManger.mcd_userInfo.lUser_gold = CFileManger.mcd_userInfo.lUser_gold + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetGold;
                // blockEnd **

                // 플레이 점수
                _nResultErrorLine = 160;
                // Keeps the best score on the map entry of iStage_current: the stored value is
                // replaced only when the new sum is equal or higher.
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iStage_score <=
                    SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score)
                {
                    _nResultErrorLine = 161;
                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iStage_score = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score;
                    _nResultErrorLine = 162;
                }

                _nResultErrorLine = 163;
                // Stars follow the same keep-the-highest rule, so a replay with fewer stars does
                // not lower them.
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iStage_star <=
                    SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetStar)
                {
                    _nResultErrorLine = 164;
                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iStage_star = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetStar;
                    _nResultErrorLine = 165;
                }

                _nResultErrorLine = 166;
                // The open mode is raised to nPlayMode + 1 but only for nPlayMode 0 or 1, so it
                // never goes above 2: mode 0 gives at least 1, mode 1 gives 2, and mode 2 leaves
                // it unchanged.
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].nOpenMode <=
                    Singleton<MyGameInfo>.Instance.nPlayMode + 1)
                {
                    _nResultErrorLine = 167;
                    if (Singleton<MyGameInfo>.Instance.nPlayMode < 2)
                    {
                        _nResultErrorLine = 168;
                        SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].nOpenMode = Singleton<MyGameInfo>.Instance.nPlayMode + 1;
                        _nResultErrorLine = 169;
                    }
                }
                
                _nResultErrorLine = 170;
                // The clear count rises on every clear, and the stress value is reset to 0 before
                // the AI data and map file are saved.
                SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iStage_ClearCount++;
                _nResultErrorLine = 171;
                SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress = 0;
                _nResultErrorLine = 172;
                SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
                _nResultErrorLine = 173;
                SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();
                _nResultErrorLine = 174;
            }
            else
            {
                _nResultErrorLine = 175;
                // 실패
                _nResultErrorLine = 176;
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so each
                // failure adds 1 or 2 stress.
                SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, 3);
                _nResultErrorLine = 177;
                SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
                _nResultErrorLine = 178;
            }

            _nResultErrorLine = 179;
            // Runs for both clear and failure, after all in-memory changes, so the user info file
            // holds the final values.
            CFileManger.SaveUserInfoFile();

            _nResultErrorLine = 0;
        }
        catch (Exception e)
        {
            // Any exception, including index errors on the map list, is logged and then
            // SetResultException reapplies stage progression so the next-stage unlock is still
            // stored.
            Debug.Log("Set_GameResult e = " + e);
            SetResultException();
        }
    }

    /// <summary>
    /// Fallback after a failed Set_GameResult: repeats only the progression block (boss clear
    /// count, map effect flag, next-stage unlock) and saves the user info file, without touching
    /// ranking, gold, scores or AI data. Its own exceptions are logged and swallowed, so it never
    /// rethrows.
    /// </summary>
    private void SetResultException()
    {
        try
        {
            int iStage_current = CFileManger.mcd_userInfo.iStage_current;
            int iStage_max = CFileManger.mcd_userInfo.iStage_max;
            // Reads iStage_current and iStage_max fresh from the user info, so any progression the
            // main method already applied before throwing is reflected in this comparison.
            if (iStage_max <= iStage_current)
            {
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iBoss_Type > 0)
                {
                    int iBossCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Number;
                    if (CFileManger.mcd_userInfo.iBossClear_Count <= iBossCount)    // 보스 에피소드 클리어 숫자 늘어나기
                    {
                        CFileManger.mcd_userInfo.iBossClear_Count = iBossCount;
                    }

                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iLine_Number == 15)
                    {
                        CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                        SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                    }
                    else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Open == 0)
                    {
                        // Same rule as the main method: a boss stage without iLine_Number 15 opens
                        // the next stage only when iEpisode_Open is 0, with a bounds check on the
                        // map list.
                        CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count > CFileManger.mcd_userInfo.iStage_max - 1)
                        {
                            SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                        }   
                    }
                }
                else
                {
                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iLine_Number == 15)
                    {
                        int iBossCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStage_current - 1].iEpisode_Number;
                        if (CFileManger.mcd_userInfo.iBossClear_Count <= iBossCount)    // 보스 에피소드 클리어 숫자 늘어나기
                        {
                            CFileManger.mcd_userInfo.iBossClear_Count = iBossCount;
                        }
                    }                
                
                    int iNextStage = iStage_current + 1;
                    // Same map effect conditions as the main method: maximum below iMaxStage,
                    // stage not 54, and next stage still closed.
                    if (SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage > iStage_max) //마지막 스테이지는 새로 연 날짜가 없는 상태
                    {
                        if (iStage_current != 54)
                        {
                            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iNextStage - 1].iStage_Open == 0)
                            {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
                            }
                        }
                    }               
                    CFileManger.mcd_userInfo.strStage_max = string.Empty + (iStage_current + 1);
                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
                }
            }

            // Saved even when progression was skipped because the stage is below the maximum.
            CFileManger.SaveUserInfoFile();
        }
        catch (Exception e)
        {
            Debug.Log("SetResultException e = " + e);
        }
    }

    /// <summary>
    /// Sets emGameDataToSever to Fail first, so if the inner upload coroutine does not set it the
    /// callback receives the failure value. Waits for SendGameDataToSever(isLogin) to finish
    /// through StartCoroutine, then passes the result to func as an int; a null func is allowed and
    /// simply skipped.
    /// </summary>
    public IEnumerator SendGameDataToSever(bool isLogin, CMethod.FunctionInt func)
    {
        emGameDataToSever = emTCPResult.Fail;
        yield return StartCoroutine(SendGameDataToSever(isLogin));

        if (func != null)
        {
            func((int)emGameDataToSever);
        }
    }
}
