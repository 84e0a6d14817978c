/*
 * Asks the game server which resources have changed, then compares the versions in its reply with
 * those stored in encrypted prefs and in local bundle files. Each pending download is counted into
 * the asset bundle manager's m_nAllUpdateCount, and the matching category flag is set. The
 * response callback also saves the merged bundle lists and keeps the stage count, stage info
 * array, reward list, share URLs and language CDN entries for later steps. CorSave_StagePlayInfo
 * depends on SendResoureInfoToServer having run first, because it reads m_JSonArrayStageInfo,
 * _nKakaoStageVersion and the doubled server stage count stored there. It writes each stage
 * through CorFileSave_StagePlayInfo and advances m_nNowUpdateCount, the step counter that
 * Cor_StartPrologDownload also advances. The isBreakSendResoureInfoToServer flag decides when the
 * request coroutine may end.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using static Map_Define;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Sends the player, version, OS, locale and stored stage version to the server. From the
    /// response it counts the downloads needed into m_nAllUpdateCount and records bundle versions
    /// locally.
    /// </summary>
    public IEnumerator SendResoureInfoToServer()
    {
        // 지역 코드를 가져온다.
        isBreakSendResoureInfoToServer = true;
        // The break flag is raised before the request is built, so the wait loop at the end of
        // this coroutine holds until a response callback clears it. A callback can only run after
        // the POST below has been started.
        SingletonNotCreate<CLocaleManager>.Instance.Call_J_O_CheckCountryCode(StatusManager.Instance.CountryCode);

        // The stage version key includes the app version, so a new app version starts over from
        // the default of 1.
        int nStageVer = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageVersion + Singleton<MyGameInfo>.Instance.VER, 1);
        // The request body is a form-style string built by concatenation. The player id and locale
        // are read from encrypted prefs, and each read is given a value from StatusManager or
        // MyGameInfo as its second argument.
        string postData = "type=10001";
        postData += "&pid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
        postData += "&ver=" + Singleton<MyGameInfo>.Instance.VER;
        postData += "&os=" + Singleton<MyInfo>.Instance.myOS;
        postData += "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        // The stage version sent here is the one CorSave_StagePlayInfo last stored for this app
        // version. The server uses it to decide how much stage data to return, so a value that was
        // never updated makes the same stage data come back again.
        postData += "&stageVersion=" + nStageVer;
        // The POST coroutine is yielded, and its lambda receives the parsed response and a result
        // code. Every state change below happens inside that lambda, not in this coroutine's own
        // body.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) =>
        {
            // Only an OK result parses the response. Any other result goes to the offline fallback
            // or the retry popup further down, and in that case the counters are not reset.
            if (result == emWWWResult.emWWWResult_OK)
            {
                // All counters and flags are reset before the response is read, so a retried
                // request does not add onto the previous totals. m_nNowUpdateCount starts at 1
                // because it is the step number, not a count of finished steps.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount = 1;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nMapAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset = 0;

                SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset = 0;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nBossFaceAsset = 0;

                // Every category flag starts false, so a category downloads only if this response
                // marks it as needed.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad = false;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad = false;

                // The xlsx version is saved to file right away, before any download has run.
                SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer = (int)jsonData["xlsx"].AsInt;
                SingletonNotCreate<CFileManger>.Instance.SaveXLSBundleFile();

                // Each theme entry is a two-element array of [index, version]. m_nAllThemeCount
                // takes the server's entry count, however many entries are stored locally.
                JSONArray listThemeBundle = jsonData["themeAsset"].AsArray;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllThemeCount = listThemeBundle.Count;
                // A non-empty server list is merged into the local list. An empty one leaves the
                // local list as it is and only counts its pending entries.
                if (listThemeBundle.Count > 0)
                {
                    // The saved list is loaded first, so positions and versions are compared
                    // against what is on disk, not against whatever was left in memory.
                    SingletonNotCreate<CFileManger>.Instance.LoadThemeBundleFile();
                    for (int i = 0; i < listThemeBundle.Count; ++i)
                    {
                        // Local and server entries are matched by position, not by iIndex. Entries
                        // past the end of the local list are appended as new and always counted
                        // for download.
                        if (i >= SingletonNotCreate<CFileManger>.Instance.listThemeBundle.Count)
                        {
                            // An entry the local list does not have yet starts with iDownLoad 0.
                            // The checks below treat that value as not yet downloaded.
                            CFileManger.mcd_ThemeBundle tempThemeBundle = new CFileManger.mcd_ThemeBundle();
                            tempThemeBundle.iIndex = listThemeBundle[i].AsArray[0].AsInt;
                            tempThemeBundle.iVer = listThemeBundle[i].AsArray[1].AsInt;
                            tempThemeBundle.iDownLoad = 0;
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount++;
                            SingletonNotCreate<CFileManger>.Instance.listThemeBundle.Add(tempThemeBundle);
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad = true;
                        }
                        else
                        {
                            // The previous version is kept before the overwrite, because the
                            // comparison below needs both values.
                            int tempPrevBundleVerNum = SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iVer;
                            SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iIndex = listThemeBundle[i].AsArray[0].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iVer = listThemeBundle[i].AsArray[1].AsInt;
                            // An entry still pending from an earlier run is counted again,
                            // whatever its version. For example, stored iVer 3 with iDownLoad 0
                            // and server version 3 still adds one.
                            if (SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iDownLoad == 0)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad = true;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                            else if (tempPrevBundleVerNum < SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iVer)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad = true;
                                SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iDownLoad = 0;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                        }
                    }
                    // The merged list is saved with its reset iDownLoad values before any download
                    // runs. A restart before the download therefore still finds those entries
                    // pending.
                    SingletonNotCreate<CFileManger>.Instance.SaveThemeBundleFile();
                }
                else
                {
                    // With no server entries, each saved entry whose iDownLoad is 0 adds to the
                    // total, but m_bThemeDownLoad stays false in this branch.
                    SingletonNotCreate<CFileManger>.Instance.LoadThemeBundleFile();
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listThemeBundle.Count; ++i)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listThemeBundle[i].iDownLoad == 0)
                        {
                            ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                        }
                    }
                }

                // The server's text version is kept on the manager even when the stored version is
                // already current.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset = (int)jsonData["textAssetVer"].AsInt;
                // A server version of 0 or less means there is nothing to check for this asset. A
                // stored version lower than the server's counts one download.
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset > 0)
                {
                    // The stored text version is read without a default argument. For example,
                    // stored 2 with server 3 sets m_bTextsDownLoad and adds one, while stored 3
                    // with server 3 adds nothing.
                    int tempTextsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TextsAsset);
                    if (tempTextsAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }

                // Sound assets follow the same rule as texts, using their own prefs key and
                // m_bSoundDownLoad.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset = (int)jsonData["soundAssetVer"].AsInt;
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset > 0)
                {
                    int tempSoundsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SoundsAsset);
                    if (tempSoundsAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }
                // The template asset uses the same rule: a positive server version above the
                // stored one sets m_bTemplateDownLoad and adds one.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset = (int)jsonData["kakaoAssetVer"].AsInt;
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset > 0)
                {
                    int tempTemplateAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TemplateAsset);
                    if (tempTemplateAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }
                // The same rule for Spine assets, with m_bSpineDownLoad as the flag.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset = (int)jsonData["spineAssetVer"].AsInt;
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset > 0)
                {
                    int tempSpineAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SpineAsset);
                    if (tempSpineAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }
                // The same rule for fonts, with m_bFontsDownLoad as the flag.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nFontsAsset = (int)jsonData["fontAssetVer"].AsInt;
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nFontsAsset > 0)
                {
                    int tempFontsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FontsAsset);
                    if (tempFontsAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nFontsAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }
                // The offline stage asset version sets m_bStageAssetDownLoad. That flag is
                // separate from m_bStageDownLoad, which is decided later from stageCount.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset = (int)jsonData["stageOffVersion"].AsInt;
                if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset > 0)
                {
                    int tempStageAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageAsset);
                    if (tempStageAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset)
                    {
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad = true;
                        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                    }
                }
                // The server prologue version is stored on the manager whatever the comparison
                // below finds.
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset = (int)jsonData["prologueAsset"].AsInt;
                int tempPrologueAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_PrologueAsset);
                // The prologue is counted only when some version was stored before. A stored 0, as
                // on a first install, never adds to the count here. m_bStoryDownLoad and the other
                // flags are not touched for it.
                if (tempPrologueAsset != 0 && tempPrologueAsset < SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset)
                {
                    // With a stored version of 3 and a server version of 5 the total rises by one.
                    // With a stored 0 and a server 5 it does not.
                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                }

                // Story bundles use the same positional merge as themes: [index, version] pairs,
                // with new entries appended as pending and m_nAllStoryCount set to the server
                // count.
                JSONArray tempJsonArrayStoryBundle = jsonData["storytelling"].AsArray;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllStoryCount = tempJsonArrayStoryBundle.Count;
                if (tempJsonArrayStoryBundle.Count > 0)
                {
                    SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();
                    for (int i = 0; i < tempJsonArrayStoryBundle.Count; ++i)
                    {
                        if (i >= SingletonNotCreate<CFileManger>.Instance.listStoryBundle.Count)
                        {
                            CFileManger.mcd_StoryBundle tempStoryBundle = new CFileManger.mcd_StoryBundle();
                            tempStoryBundle.iIndex = tempJsonArrayStoryBundle[i].AsArray[0].AsInt;
                            tempStoryBundle.iVer = tempJsonArrayStoryBundle[i].AsArray[1].AsInt;
                            tempStoryBundle.iDownLoad = 0;
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount++;
                            SingletonNotCreate<CFileManger>.Instance.listStoryBundle.Add(tempStoryBundle);
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad = true;
                        }
                        else
                        {
                            int tempPrevBundleVerNum = SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iVer;
                            SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iIndex = tempJsonArrayStoryBundle[i].AsArray[0].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iVer = tempJsonArrayStoryBundle[i].AsArray[1].AsInt;
                            // A pending entry is counted again. A settled entry is reset to
                            // pending only when the server version is higher than the one it had
                            // before the overwrite.
                            if (SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iDownLoad == 0)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad = true;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                            else if (tempPrevBundleVerNum < SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iVer)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad = true;
                                SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iDownLoad = 0;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                        }
                    }
                    SingletonNotCreate<CFileManger>.Instance.SaveStoryBundleFile();
                }
                else
                {
                    // An empty server list leaves the saved story list unchanged and counts only
                    // its pending entries, without setting m_bStoryDownLoad.
                    SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStoryBundle.Count; ++i)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listStoryBundle[i].iDownLoad == 0)
                        {
                            ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                        }
                    }
                }

                // Boss face bundles follow the same merge as themes and stories, with
                // m_nAllBossFaceCount and m_bBossFaceDownLoad.
                JSONArray tempJsonArrayBossFaceFile = jsonData["chatBossFace"].AsArray;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllBossFaceCount = tempJsonArrayBossFaceFile.Count;
                if (tempJsonArrayBossFaceFile.Count > 0)
                {
                    SingletonNotCreate<CFileManger>.Instance.LoadBossFaceBundleFile();
                    for (int i = 0; i < tempJsonArrayBossFaceFile.Count; ++i)
                    {
                        if (i >= SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle.Count)
                        {
                            CFileManger.mcd_BossFaceBundle tempBossFaceBundle = new CFileManger.mcd_BossFaceBundle();
                            tempBossFaceBundle.iIndex = tempJsonArrayBossFaceFile[i].AsArray[0].AsInt;
                            tempBossFaceBundle.iVer = tempJsonArrayBossFaceFile[i].AsArray[1].AsInt;
                            tempBossFaceBundle.iDownLoad = 0;
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount++;
                            SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle.Add(tempBossFaceBundle);
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad = true;
                        }
                        else
                        {
                            // The old version is kept before the overwrite, so the comparison
                            // below can see whether the server raised it.
                            int tempPrevBundleVerNum = SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iVer;
                            SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iIndex = tempJsonArrayBossFaceFile[i].AsArray[0].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iVer = tempJsonArrayBossFaceFile[i].AsArray[1].AsInt;
                            if (SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iDownLoad == 0)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad = true;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                            else if (tempPrevBundleVerNum < SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iVer)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad = true;
                                SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iDownLoad = 0;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                        }
                    }
                    SingletonNotCreate<CFileManger>.Instance.SaveBossFaceBundleFile();
                }
                else
                {
                    // With no server entries, saved pending boss face entries are counted, but the
                    // boss face flag is not set.
                    SingletonNotCreate<CFileManger>.Instance.LoadBossFaceBundleFile();
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle.Count; ++i)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[i].iDownLoad == 0)
                        {
                            ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                        }
                    }
                }


                // Character bundles use the same positional merge and counting, with
                // m_nAllCharacterCount and m_bCharacterDownLoad.
                JSONArray listCharacterBundle = jsonData["characterAsset"].AsArray;
                SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllCharacterCount = listCharacterBundle.Count;
                if (listCharacterBundle.Count > 0)
                {
                    SingletonNotCreate<CFileManger>.Instance.LoadCharacterBundleFile();
                    for (int i = 0; i < listCharacterBundle.Count; ++i)
                    {
                        // This is the same test as i >= Count in the other lists, written the
                        // other way round.
                        if (SingletonNotCreate<CFileManger>.Instance.listCharacterBundle.Count <= i)
                        {
                            CFileManger.mcd_CharacterBundle tempCharacterBundle = new CFileManger.mcd_CharacterBundle();
                            tempCharacterBundle.iIndex = listCharacterBundle[i].AsArray[0].AsInt;
                            tempCharacterBundle.iVer = listCharacterBundle[i].AsArray[1].AsInt;
                            tempCharacterBundle.iDownLoad = 0;
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount++;
                            SingletonNotCreate<CFileManger>.Instance.listCharacterBundle.Add(tempCharacterBundle);
                            SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad = true;
                        }
                        else
                        {
                            int tempPrevBundleVerNum = SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iVer;
                            SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iIndex = listCharacterBundle[i].AsArray[0].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iVer = listCharacterBundle[i].AsArray[1].AsInt;
                            if (SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iDownLoad == 0)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad = true;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                            else if (tempPrevBundleVerNum < SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iVer)
                            {
                                SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad = true;
                                SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iDownLoad = 0;
                                ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                            }
                        }
                    }
                    SingletonNotCreate<CFileManger>.Instance.SaveCharacterBundleFile();
                }
                else
                {
                    SingletonNotCreate<CFileManger>.Instance.LoadCharacterBundleFile();
                    for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listCharacterBundle.Count; ++i)
                    {
                        if (SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[i].iDownLoad == 0)
                        {
                            ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                        }
                    }
                }

                // The reward list is rebuilt from scratch on every successful response. It stays
                // empty if the server sends none.
                SingletonNotCreate<CFileManger>.Instance.ListBoastRewardInfo.Clear();
                // Each reward entry is read by position as [reward type, item code, item count].
                JSONArray listRewardItem = jsonData["rewardItem"].AsArray;
                if (listRewardItem.Count > 0)
                {
                    for (int i = 0; i < listRewardItem.Count; ++i)
                    {
                        CFileManger.mcd_BoastRewardInfo tempBoastRewardInfo = new CFileManger.mcd_BoastRewardInfo();
                        tempBoastRewardInfo.iRewardType = listRewardItem[i][0].AsInt;
                        tempBoastRewardInfo.iItemCode = listRewardItem[i][1].AsInt;
                        tempBoastRewardInfo.iItemCount = listRewardItem[i][2].AsInt;
                        SingletonNotCreate<CFileManger>.Instance.ListBoastRewardInfo.Add(tempBoastRewardInfo);
                    }
                    SingletonNotCreate<CFileManger>.Instance.SaveCharacterBundleFile();
                }

                //스테이지 수정
                _nKakaoStageVersion = (int)jsonData["stageVersion"].AsInt;
                int tempStageCount = (int)jsonData["stageCount"].AsInt;
                // The server count is doubled before it is stored. It is later compared against
                // m_nCalcStageCount to decide whether the stage version may be stored. With
                // stageCount 30 the target is 60.
                SingletonNotCreate<CMainSceneManager>.Instance.m_nServerStageCount = tempStageCount * 2;
                // All stage data counts as one update step, however many stages there are.
                if (tempStageCount > 0)
                {
                    //정보시트
                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                }

                // The flag follows the same stageCount test as the count above. The else branch
                // sets false again, which the reset at the top already did.
                if (tempStageCount > 0)
                {
                    //정보시트
                    SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad = true;
                }
                else
                {
                    SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad = false;
                }

                //스테이지플레이 정보
                m_JSonArrayStageInfo = null;
                // This array is kept for CorSave_StagePlayInfo. If the key is absent, AsArray may
                // yield something other than null, so the null check there may not catch it.
                m_JSonArrayStageInfo = jsonData["stageInfo"].AsArray;

                //페이즈북 연동
                SingletonNotCreate<CFileManger>.Instance.mcd_facebookImage.strURL = (string)jsonData["fbImageUrl"];
                // The share image and page URLs are taken by casting each JSON node to a string.
                // The two share lists below are emptied on every successful response and are not
                // refilled in this callback.
                SingletonNotCreate<CFileManger>.Instance.mcd_facebookScoreBoast.strURL = (string)jsonData["fbImageScoreFile"];
                SingletonNotCreate<CFileManger>.Instance.mcd_facebookLevelBoast.strURL = (string)jsonData["fbImageLevelFile"];
                SingletonNotCreate<CFileManger>.Instance.mcd_facebookEpisodeBoast.strURL = (string)jsonData["fbImageEpisodeFile"];
                SingletonNotCreate<CFileManger>.Instance.mcd_facebookPage.strURL = (string)jsonData["fbPageUrl"];
                SingletonNotCreate<CFileManger>.Instance.listfacebookScoreBoast.Clear();
                SingletonNotCreate<CFileManger>.Instance.listfacebookEpisodeOpen.Clear();

                // The showoff and achieve stage numbers are copied from the response as they are.
                SingletonNotCreate<CMainSceneManager>.Instance.m_nShowoffStage = (int)jsonData["showoffStage"].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveStage = (int)jsonData["achieveStage"].AsInt;

                // The language CDN array is found under a key taken from mcd_jsonKeys, and its
                // entry count becomes m_nMaxLanguage.
                JSONArray tempJsonArrayCDN = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_Language].AsArray;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxLanguage = tempJsonArrayCDN.Count;

                // The saved language bundle file is loaded before the loop, so FindAssetBundle
                // searches the stored entries.
                SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
                if (tempJsonArrayCDN.Count > 0)
                {
                    for (int i = 0; i < tempJsonArrayCDN.Count; ++i)
                    {
                        int nTempLanguge = tempJsonArrayCDN[i].AsArray[0].AsInt;
                        // A null result means no saved entry exists for this language number, so a
                        // new entry is built.
                        CFileManger.mcd_AssetBundle tempAssetBundle = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nTempLanguge);
                        if (tempAssetBundle == null)
                        {
                            //추가된 정보 기존파일 없는 언어정보
                            tempAssetBundle = new CFileManger.mcd_AssetBundle();
                            //기본 언어인 한국어는 기본 제공됨 체크하지 않아도 된다.
                            if (CLocalizeManager.IsResource((emLocationInfo)nTempLanguge))
                            {
                                // A new language for which IsResource is true is marked with
                                // iDownLoad 1. Other new languages start with both download
                                // markers at 0. New languages never add to m_nAllUpdateCount in
                                // this loop.
                                tempAssetBundle.iDownLoad = 1;
                            }
                            else
                            {
                                tempAssetBundle.iDownLoad = 0;
                                tempAssetBundle.iTitleDownLoad = 0;
                            }
                        }
                        else
                        {
                            // For a known language, version changes add to the update total only
                            // when it is the language currently selected in setup. Other languages
                            // just take the new version numbers below, without being counted.
                            if (SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage == nTempLanguge)
                            {
                                // Each of the five versions is compared separately, so the
                                // selected language can add up to five to the total. If only the
                                // font and title versions changed, the total rises by two.
                                if (tempAssetBundle.iFontVer != (int)tempJsonArrayCDN[i].AsArray[2].AsInt)
                                {
                                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                                }
                                if (tempAssetBundle.iStringVer != (int)tempJsonArrayCDN[i].AsArray[3].AsInt)
                                {
                                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                                }
                                if (tempAssetBundle.iImageVer != (int)tempJsonArrayCDN[i].AsArray[4].AsInt)
                                {
                                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                                }
                                // A changed title version also resets iTitleDownLoad and raises
                                // m_nNewTitleBundle, so the title bundle is fetched again.
                                if (tempAssetBundle.iTitleVer != tempJsonArrayCDN[i].AsArray[5].AsInt)
                                {
                                    tempAssetBundle.iTitleDownLoad = 0;
                                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                                    SingletonNotCreate<CMainSceneManager>.Instance.m_nNewTitleBundle = true;
                                }
                                if (tempAssetBundle.iSoundVer != (int)tempJsonArrayCDN[i].AsArray[6].AsInt)
                                {
                                    ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount;
                                }
                            }
                        }
                        // Each server entry is a positional array: language, active, then font,
                        // string, image, title and sound versions at indexes 2 to 6.
                        tempAssetBundle.iLanguageNum = tempJsonArrayCDN[i].AsArray[0].AsInt;
                        // Found and new entries alike get every field overwritten from the server
                        // array and are then passed to AddAssetBundle.
                        tempAssetBundle.iActive = tempJsonArrayCDN[i].AsArray[1].AsInt;
                        tempAssetBundle.iFontVer = tempJsonArrayCDN[i].AsArray[2].AsInt;
                        tempAssetBundle.iStringVer = tempJsonArrayCDN[i].AsArray[3].AsInt;
                        tempAssetBundle.iImageVer = tempJsonArrayCDN[i].AsArray[4].AsInt;
                        tempAssetBundle.iTitleVer = tempJsonArrayCDN[i].AsArray[5].AsInt;
                        tempAssetBundle.iSoundVer = tempJsonArrayCDN[i].AsArray[6].AsInt;
                        SingletonNotCreate<CFileManger>.Instance.AddAssetBundle(tempAssetBundle);
                    }
                }
                // The language file is saved even when the server sent no CDN entries.
                SingletonNotCreate<CFileManger>.Instance.SaveAssetBundleFile();
                // Clearing the flag releases the wait loop at the end of the coroutine. The
                // loading indicator is hidden in this path and in both failure paths.
                isBreakSendResoureInfoToServer = false;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
            }
            else
            {
                // On a first login a failed request falls back to offline data and lets start-up
                // go on. Later failures block start-up behind a popup.
                if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk())
                {
                    //최초 로그인인데 리소스 요청 실패할 경우
                    Set_ResourecesOffLineData();
                    // Set_ResourecesOffLineData supplies the data used instead of the server
                    // reply, and clearing the flag lets the coroutine end.
                    isBreakSendResoureInfoToServer = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                }
                else
                {
                    // The flag is set again here, so the original coroutine stays in its wait loop
                    // while the popup is shown.
                    isBreakSendResoureInfoToServer = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                    //리소스 요청 실패하면 실패 메세지 강제로 띄우기
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(emAlertPopupType.emAlertPopupType_DataSyncFailed,
                    (mPopupType, nResult) =>
                    {
                        if (nResult == 1)
                        {
                            // A confirmed retry starts a fresh request. The outer wait loop stays
                            // blocked until that request succeeds.
                            StartCoroutine(SendResoureInfoToServer());
                        }
                    });
                }
            }
        }));
        // The coroutine only finishes once the callback clears this flag. On success or offline
        // fallback it is cleared; on failure outside first login it stays set, so this loop keeps
        // waiting while the retry popup is up. A confirmed retry (result 1) starts a new request,
        // and that request's success releases this wait too.
        while (isBreakSendResoureInfoToServer)
        {
            // Yielding 0 waits one frame before the flag is checked again.
            yield return 0;
        }
        // One more frame passes after the flag is cleared before the coroutine ends.
        yield return 0;
    }

    /// <summary>
    /// Writes each stage entry received by SendResoureInfoToServer to the device, one per frame,
    /// with progress shown. It does nothing when no stage info has been received.
    /// </summary>
    public IEnumerator CorSave_StagePlayInfo()
    {
        //스테이지 정보가 없으면 스테이지 데이터는 갱신 되지 않음
        if (m_JSonArrayStageInfo == null)
        {
            // A null array means no successful response has stored stage info, so nothing is saved
            // and the step counter does not move.
            yield break;
        }
        // nTempCount is raised once per saved stage by CorFileSave_StagePlayInfo.
        nTempCount = 0;
        // The count is kept as a float so the percentage below uses real division.
        float fChangeCount = (float)m_JSonArrayStageInfo.Count;
        int nChangePercent = 0;
        // Progress starts at 0 under the current step number before the first stage is saved.
        SingletonNotCreate<CTitleManager>.Instance.LoadingProgress(0, SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount);
        for (int nArrayIndex = 0; nArrayIndex < m_JSonArrayStageInfo.Count; ++nArrayIndex)
        {
            // Each stage is saved completely, both files, before the next entry is started.
            yield return StartCoroutine(CorFileSave_StagePlayInfo(m_JSonArrayStageInfo[nArrayIndex]));
            // The entry is released right after saving, and a collection is forced, to keep peak
            // memory low on large stage lists.
            m_JSonArrayStageInfo[nArrayIndex] = null;
            yield return new WaitForEndOfFrame();
            // The collection runs after the end-of-frame wait, once this entry's reference has
            // been cleared.
            System.GC.Collect();
            // fChangeCount is a float, so this is real division, but it uses the index before the
            // entry is counted. With 4 entries the reported values are 0, 25, 50 and 75. 100 is
            // reported only in the block below.
            nChangePercent = (int)((float)(nArrayIndex / fChangeCount) * 100.0f);
            SingletonNotCreate<CTitleManager>.Instance.LoadingProgress(nChangePercent, SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount);
        }
        // The stage version is stored, and the shared update step advanced, only when the server
        // reported stages and the calculated count has reached the server count. Otherwise the old
        // version stays stored, so the next request sends it again and gets the stage data again.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nServerStageCount > 0
         && SingletonNotCreate<CMainSceneManager>.Instance.m_nServerStageCount <= SingletonNotCreate<CMainSceneManager>.Instance.m_nCalcStageCount)
        {
            // The key adds the app version, just as the read at the start of
            // SendResoureInfoToServer does, so the next request sends this stage version.
            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageVersion + Singleton<MyGameInfo>.Instance.VER, _nKakaoStageVersion);
            SingletonNotCreate<CTitleManager>.Instance.LoadingProgress(100, SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount);
            // The shared step advances only in this block, after 100 has been reported for the
            // current step.
            ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount;
        }
    }



    /// <summary>
    /// Stores one stage's layout sections as raw JSON text, then its stage info. The stage number
    /// is the first element of the stage info array. The boss difficulty starts at -1.
    /// </summary>
    IEnumerator CorFileSave_StagePlayInfo(JSONNode jsonData)
    {
        // Each layout section is kept as the JSON text of its node, made with ToString, not as
        // parsed values.
        CFileManger.mcd_StagePlay Playdata = new CFileManger.mcd_StagePlay();
        Playdata.strSyncstageinfo = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
        Playdata.strSyncstageblock = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
        Playdata.strSyncstageblockSlideType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
        Playdata.strSyncstageblockSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
        Playdata.strSyncstageblockBgSlide = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
        Playdata.strline3Block = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
        Playdata.strline3Setting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
        Playdata.strDropBlockType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
        Playdata.strDropBlockColor = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();
        Playdata.strSyncstageBgLayer1 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
        Playdata.strSyncstageBgLayer2 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
        Playdata.strSyncstageBgLayer3 = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();
        Playdata.m_strMissionJsonArray = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_mission].ToString();
        Playdata.strmultiModeSetting = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_multimode].ToString();
        // Only the sub-version is read as a number. The other sections stay text.
        Playdata.iStageSubVer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageSubVer].AsInt;
        // The play file must finish saving before the info file is written under the same stage
        // number.
        yield return StartCoroutine(SingletonNotCreate<CFileManger>.Instance.CorSaveStagePlayFile(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo][0].AsInt, Playdata));

        // The stage info record holds only the stage number and the starting boss difficulty. The
        // stage number is read again from the first element of the stage info array.
        CFileManger.mcd_StageInfo data = new CFileManger.mcd_StageInfo();

        data.iStage = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo][0].AsInt;
        data.iBossDifficult = -1;

        yield return StartCoroutine(SingletonNotCreate<CFileManger>.Instance.CorSaveStageInfoFile(data.iStage, data));

        // The counter rises only after both file saves for this stage have finished.
        ++nTempCount;
    }

    /// <summary>
    /// Downloads the prologue, then advances the shared update step, so the step count stays in
    /// line with the prologue counted in SendResoureInfoToServer.
    /// </summary>
    public IEnumerator Cor_StartPrologDownload()
    {
        // Both break flags are raised before the download starts, and this method does not clear
        // either of them.
        isBreakDownloadProlog = true;
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        yield return StartCoroutine(Cor_PrologDownLoad());
        // The step advances only after the yielded prologue download coroutine has finished.
        ++SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount;
    }

}
