/*
 * Persists and queries per-device game data for a partial file-manager singleton: costume slots
 * and owned costume data, character bundles, stage definitions, episode info, local pushes, SNS
 * logs and stage text assets. Each category follows the same pattern: an Init method creates the
 * container and its CFileIOManager, a Save method writes the list or object to the file named in
 * mcd_fileNameInfo, and a Load method reads it back or seeds defaults when the file is absent.
 * Costume lookups load lazily: when CRule.IsNullOrEmpty reports the cached list, the Load method
 * runs before the query. Slot, costume and episode loads compare a DeviceKey in the stored data
 * with SystemInfo.deviceUniqueIdentifier and raise a SecurityError popup on mismatch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{
    #region CDataCDNSelect

    /// <summary>
    /// When the file is absent, an already-loaded m_cDataCDNSelect is kept, and a new default
    /// object is created only if nothing was loaded before. The existing file is read without an
    /// MD5 check.
    /// </summary>
    public void LoadCDataCDNSelect()
    {
        if (_cFileIOCDataCDNSelect.isExistFile(mcd_fileNameInfo.fileDataCDNSelect))
        {
            m_cDataCDNSelect = _cFileIOCDataCDNSelect.LoadFileNoMD5(mcd_fileNameInfo.fileDataCDNSelect);
        }
        else
        {
            if (m_cDataCDNSelect == null)
            {
                m_cDataCDNSelect = new CDataCDNSelect();
            }
        }
    }

    #endregion

    #region CharacterBundle

    private void Init_ListCharacterBundle()
    {
        listCharacterBundle = new List<mcd_CharacterBundle>();
        FIOM_CharacterBundle = new CFileIOManager<mcd_CharacterBundle>();
    }

    /// <summary>
    /// Writes the whole list, so any edits made to entries returned by FindCharacter become
    /// persistent only after this call.
    /// </summary>
    public void SaveCharacterBundleFile()
    {
        FIOM_CharacterBundle.SaveFileList(listCharacterBundle, mcd_fileNameInfo.fileCharacterBundle);
    }

    /// <summary>
    /// Guards against a null list or manager so the method can run before Init_ListCharacterBundle.
    /// The list is cleared first, so a failed or absent load never leaves stale entries mixed in.
    /// </summary>
    public void LoadCharacterBundleFile()
    {
        if(listCharacterBundle == null)
        {
            listCharacterBundle = new List<mcd_CharacterBundle>();
        }
        if(FIOM_CharacterBundle == null)
        {
            FIOM_CharacterBundle = new CFileIOManager<mcd_CharacterBundle>();
        }

        listCharacterBundle.Clear();
        if(FIOM_CharacterBundle.isExistFile(mcd_fileNameInfo.fileCharacterBundle))
        {
            // Replaces the list object with the loaded one instead of filling the cleared list.
            listCharacterBundle = FIOM_CharacterBundle.LoadFileList(mcd_fileNameInfo.fileCharacterBundle);
        }
        else
        {
            // With no file, one default entry is seeded (index 1001, iDownLoad 0, version 1) and
            // saved at once, so later loads read it from disk.
            mcd_CharacterBundle tempData = new mcd_CharacterBundle();
            tempData.iIndex = 1001;
            tempData.iDownLoad = 0;
            tempData.iVer = 1;
            listCharacterBundle.Add(tempData);
            SaveCharacterBundleFile();
        }
    }

    /// <summary>
    /// Returns null both when the list was never created and when no entry has the given iIndex; if
    /// several entries match, only the first is returned.
    /// </summary>
    public mcd_CharacterBundle FindCharacter(int index)
    {
        if (listCharacterBundle == null)
            return null;

        return listCharacterBundle.Find((mcd_CharacterBundle data) =>
        {
            return data.iIndex == index;
        });
    }
    #endregion


    #region CostumeSlot

    /// <summary>
    /// Matching uses the list's equality test (Contains), not iSlotIndex. An entry already in the
    /// list is removed and appended again, which moves it to the end instead of duplicating it. A
    /// different object with the same slot index is added as a second entry.
    /// </summary>
    public void AddCostumeSlot(mcd_CostumeSlot data)
    {
        if (listCostumeSlot.Contains(data))
        {
            listCostumeSlot.Remove(data);
        }
        listCostumeSlot.Add(data);
    }

    public mcd_CostumeSlot FindCostumeSlot(int Index)
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return listCostumeSlot.Find((mcd_CostumeSlot data) => {
            return data.iSlotIndex == Index;
        });
    }

    /// <summary>
    /// Resolves the dress worn in the user's current slot (mcd_userInfo.iSlotIndex). Any exception
    /// from the lookup or the lazy file load is logged and turned into 0, which is the same value
    /// returned when the slot holds nothing.
    /// </summary>
    public int GetCostumeDressIndex()
    {
        int iDressIndex = 0;

        try
        {
            iDressIndex = FindCostumeDressIndex(mcd_userInfo.iSlotIndex);
        }
        catch (System.Exception e)
        {
            Debug.LogError("devlog GetCostumeDressIndex error : " + e.StackTrace);
            return 0;
        }

        return iDressIndex;
    }

    /// <summary>
    /// Returns 0 when the slot is missing or holds no dress, so 0 works as the "no dress" value for
    /// callers such as GetCurrentCostumeData.
    /// </summary>
    public int FindCostumeDressIndex(int slotIndex)
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        if (listCostumeSlot != null)
        {
            mcd_CostumeSlot costumeSlot = listCostumeSlot.Find(
                (mcd_CostumeSlot data) => {
                    return data.iSlotIndex == slotIndex;
                });
            if (costumeSlot == null)
            {
                return 0;
            }
            else
            {
                return costumeSlot.iDressIndex;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns 0 both when slot 0 holds the dress and when no slot does; ExistsCostumeSlotDress
    /// tells these cases apart. With the default slots, dress 1001 maps to slot 0.
    /// </summary>
    public int FindCostumeSlotIndex(int dressIndex)
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        mcd_CostumeSlot costumeSlot = listCostumeSlot.Find(
            (mcd_CostumeSlot data) => {
                return data.iDressIndex == dressIndex;
            });
        if (costumeSlot == null)
            return 0;
        else
            return costumeSlot.iSlotIndex;
    }

    /// <summary>
    /// Returns the first Lock slot in the current list order, or 0 when none is locked. With the
    /// seeded defaults this is slot 5.
    /// </summary>
    public int GetCostumeLockSlotIndex()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        mcd_CostumeSlot costumeSlot = listCostumeSlot.Find(data => (data.emSlotState == emCostumeSlotState.Lock));

        if (costumeSlot == null)
            return 0;
        else
            return costumeSlot.iSlotIndex;
    }

    public bool ExistsCostumeSlot(int slotIndex)
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return listCostumeSlot.Exists(
            (mcd_CostumeSlot data) =>
            {
                return data.iSlotIndex == slotIndex;
            });
    }

    public bool ExistsCostumeSlotDress(int dressIndex)
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return listCostumeSlot.Exists(
            (mcd_CostumeSlot data) =>
            {
                return data.iDressIndex == dressIndex;
            });
    }

    public List<mcd_CostumeSlot> GetCostumeSlotList()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();

        return listCostumeSlot;
    }

    /// <summary>
    /// Sorts the shared cached list in place with SortComparer and returns that same list, so the
    /// order later seen through GetCostumeSlotList changes as well.
    /// </summary>
    public List<mcd_CostumeSlot> GetCostumeSlotSortList()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();

        listCostumeSlot.Sort(SortComparer);
        return listCostumeSlot;
    }

    /// <summary>
    /// Counts slots in the Exist state. With the seeded defaults this is 1, since only slot 0 holds
    /// a dress.
    /// </summary>
    public int GetCostumeExistCount()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return listCostumeSlot.FindAll(data => (data.emSlotState == emCostumeSlotState.Exist)).Count;
    }

    /// <summary>
    /// Counts every slot that is not Lock (Exist and Empty together). With the six seeded defaults
    /// this gives 5.
    /// </summary>
    public int GetCostumeSlotCount()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return listCostumeSlot.FindAll(data => (data.emSlotState != emCostumeSlotState.Lock)).Count;
    }

    /// <summary>
    /// Orders slots by three keys. First, Exist slots sort before every other state, and other
    /// differing states compare by enum value. Second, positive dress indices sort ascending, and
    /// slots with dress index 0 or below go after them. Third, slot index ascending. Example: two
    /// Exist slots, slot 1 with dress 1002 and slot 0 with dress 1001, give 1002 - 1001 = 1, so
    /// slot 0 sorts first.
    /// </summary>
    int SortComparer(mcd_CostumeSlot lParam, mcd_CostumeSlot RParam)
    {
        if (lParam.emSlotState != RParam.emSlotState)
        {
            if (lParam.emSlotState == emCostumeSlotState.Exist)
                return -1;
            else if (RParam.emSlotState == emCostumeSlotState.Exist)
                return 1;
            else
                return (int)lParam.emSlotState - (int)RParam.emSlotState;
        }

        if (lParam.iDressIndex != RParam.iDressIndex)
        {
            // Two different non-positive dress indices count as equal here, and the comparison
            // returns 0 without reaching the slot-index key.
            if (lParam.iDressIndex <= 0 && RParam.iDressIndex <= 0)
                return 0;
            else if (lParam.iDressIndex <= 0)
                return 1;
            else if (RParam.iDressIndex <= 0)
                return -1;
            else
                return lParam.iDressIndex - RParam.iDressIndex;
        }

        if (lParam.iSlotIndex != RParam.iSlotIndex)
        {
            return lParam.iSlotIndex - RParam.iSlotIndex;
        }

        return 0;
    }


    /// <summary>
    /// Full means that no slot is Empty; Lock slots do not count as free. The seeded defaults are
    /// not full because slots 1 to 4 are Empty.
    /// </summary>
    public bool IsFullCostumeSlot()
    {
        if (CRule.IsNullOrEmpty(listCostumeSlot)) LoadCostumeSlotFile();
        return !(listCostumeSlot.Exists((mcd_CostumeSlot data) =>
        {
            return data.emSlotState == emCostumeSlotState.Empty;
        }));
    }

    /// <summary>
    /// The first entry carries the device key. It is stamped with this device's identifier only
    /// when still null, before the write, so the saved file holds the key that LoadCostumeSlotFile
    /// checks.
    /// </summary>
    public void SaveCostumeSlotFile()
    {
        if (listCostumeSlot != null && listCostumeSlot.Count > 0 && listCostumeSlot[0].DeviceKey == null)
            listCostumeSlot[0].DeviceKey = SystemInfo.deviceUniqueIdentifier;

        FIOM_CostumeSlot.SaveFileList(listCostumeSlot, mcd_fileNameInfo.fileCostumeSlot);
    }

    /// <summary>
    /// Returns true on both the file path and the default path. The cleared list object is replaced
    /// on load, so a reference obtained earlier from GetCostumeSlotList will not see the loaded
    /// entries.
    /// </summary>
    public bool LoadCostumeSlotFile()
    {
        bool result = false;
        listCostumeSlot.Clear();
        if (FIOM_CostumeSlot.isExistFile(mcd_fileNameInfo.fileCostumeSlot))
        {
            listCostumeSlot = FIOM_CostumeSlot.LoadFileList(mcd_fileNameInfo.fileCostumeSlot);
            result = true;
        }
        else
        {
            // Default layout: slot 0 holds dress 1001 and is Exist, slots 1 to 4 are Empty, and
            // slot 5 is Lock. Dress 1001 matches the first entry seeded by LoadCostumeDataFile.
            mcd_CostumeSlot tempSlot0 = new mcd_CostumeSlot();
            tempSlot0.iSlotIndex = 0;
            tempSlot0.iDressIndex = 1001;
            tempSlot0.emSlotState = emCostumeSlotState.Exist;

            mcd_CostumeSlot tempSlot1 = new mcd_CostumeSlot();
            tempSlot1.iSlotIndex = 1;
            tempSlot1.iDressIndex = 0;
            tempSlot1.emSlotState = emCostumeSlotState.Empty;

            mcd_CostumeSlot tempSlot2 = new mcd_CostumeSlot();
            tempSlot2.iSlotIndex = 2;
            tempSlot2.iDressIndex = 0;
            tempSlot2.emSlotState = emCostumeSlotState.Empty;

            mcd_CostumeSlot tempSlot3 = new mcd_CostumeSlot();
            tempSlot3.iSlotIndex = 3;
            tempSlot3.iDressIndex = 0;
            tempSlot3.emSlotState = emCostumeSlotState.Empty;

            mcd_CostumeSlot tempSlot4 = new mcd_CostumeSlot();
            tempSlot4.iSlotIndex = 4;
            tempSlot4.iDressIndex = 0;
            tempSlot4.emSlotState = emCostumeSlotState.Empty;

            mcd_CostumeSlot tempSlot5 = new mcd_CostumeSlot();
            tempSlot5.iSlotIndex = 5;
            tempSlot5.iDressIndex = 0;
            tempSlot5.emSlotState = emCostumeSlotState.Lock;

            listCostumeSlot.Add(tempSlot0);
            listCostumeSlot.Add(tempSlot1);
            listCostumeSlot.Add(tempSlot2);
            listCostumeSlot.Add(tempSlot3);
            listCostumeSlot.Add(tempSlot4);
            listCostumeSlot.Add(tempSlot5);

            // Saving here also stamps this device's key on slot 0, so the check below passes for
            // freshly seeded defaults.
            SaveCostumeSlotFile();

            result = true;
        }

        // The popup appears only when a key is present and differs from this device's identifier;
        // a file without a key raises nothing. The loaded data stays in place either way.
        if (listCostumeSlot != null && listCostumeSlot.Count > 0 && listCostumeSlot[0].DeviceKey != null && !listCostumeSlot[0].DeviceKey.Equals(SystemInfo.deviceUniqueIdentifier))
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);

        return result;
    }

    #endregion

	#region CostumeData

	/// <summary>
	/// Same move-to-end rule as AddCostumeSlot: equality follows Contains, not iDressIndex.
	/// </summary>
	public void AddCostumeData(mcd_CostumeData data)
	{
		if (listCostumeData.Contains(data))
		{
			listCostumeData.Remove(data);
		}
		listCostumeData.Add(data);
	}

    /// <summary>
    /// Chains current slot → dress index → costume data. Returns null when the slot holds no dress
    /// and no costume entry has iDressIndex 0.
    /// </summary>
    public mcd_CostumeData GetCurrentCostumeData()
    {
        mcd_CostumeData data = FindCostumeData(GetCostumeDressIndex());
        if (data == null)
            return null;
        else
            return data;
    }

    public mcd_CostumeData FindCostumeData(int dressIndex)
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();
        return listCostumeData.Find((mcd_CostumeData data) => {
            return data.iDressIndex == dressIndex;
        });
    }

    /// <summary>
    /// Looks up the dress through the slot list first, which may trigger a slot-file load, and then
    /// searches the costume data. An unknown slot becomes dress 0.
    /// </summary>
    public mcd_CostumeData FindCostumeSlotDressData(int slotIndex)
    {
        int dressIndex = FindCostumeDressIndex(slotIndex);
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();
        return listCostumeData.Find((mcd_CostumeData data) =>
        {
            return data.iDressIndex == dressIndex;
        });
    }

    public bool ExistsCostumeData(int Index)
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();
        return listCostumeData.Exists((mcd_CostumeData data) => {
            return data.iDressIndex == Index;
        });
    }

    public List<mcd_CostumeData> GetCostumeDataList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();

        return listCostumeData;
    }

    /// <summary>
    /// Filters by gain type into a new list. The returned list is a copy of references, so removing
    /// items from it leaves the cache untouched, but edits to entries affect the cache.
    /// </summary>
    public List<mcd_CostumeData> GetCostumeShopDataList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();

        return listCostumeData.FindAll((mcd_CostumeData data) => {
            return data.emGainType == emCostumeGainType.Shop;
        }); 
    }

    public List<mcd_CostumeData> GetCostumeDailyDataList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();
        
        return listCostumeData.FindAll((mcd_CostumeData data) => {
            return data.emGainType == emCostumeGainType.Daily;
        });
    }


    public List<mcd_CostumeData> GetCostumeBossDataList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();

        return listCostumeData.FindAll((mcd_CostumeData data) =>
        {
            return data.emGainType == emCostumeGainType.Boss;
        });
    }

    /// <summary>
    /// Sorts the cached list in place by ascending dress index and returns the cache itself, not a
    /// copy.
    /// </summary>
    public List<mcd_CostumeData> GetCostumeDataSortList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) LoadCostumeDataFile();

        listCostumeData.Sort(delegate (mcd_CostumeData l, mcd_CostumeData r)
        {
            return l.iDressIndex.CompareTo(r.iDressIndex);
        });
        return listCostumeData;
    }

    /// <summary>
    /// Unlike the other queries, the three "new goods" methods do not load the file on an empty
    /// cache; they return null, 0 or false instead. A new good is a Shop entry whose icon has not
    /// been downloaded (IsDownLoadIcon false).
    /// </summary>
    public List<mcd_CostumeData> GetCostumeShopNewGoodsList()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) return null;

        return listCostumeData.FindAll((mcd_CostumeData data) => {
            return data.emGainType == emCostumeGainType.Shop && !data.IsDownLoadIcon;
        });
    }

    public int GetCostumeShopNewGoodsCount()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) return 0;

        return listCostumeData.FindAll((mcd_CostumeData data) => {
            return data.emGainType == emCostumeGainType.Shop && !data.IsDownLoadIcon;
        }).Count;
    }

    public bool IsCostumeShopNewGoods()
    {
        if (CRule.IsNullOrEmpty(listCostumeData)) return false;

        return listCostumeData.Exists((mcd_CostumeData data) => {
            return data.emGainType == emCostumeGainType.Shop && !data.IsDownLoadIcon;
        });
    }

    public string GetIconURL(mcd_CostumeData costumeData)
    {
        return BundleDefine.MCS_COSTUMEICON_URL + costumeData.strIconURL;
    }

    /// <summary>
    /// Builds the local icon file name from dress index and icon version, for example dress 1002
    /// with iIconVer 3 gives basePath + "/costume_1002_3". A new icon version therefore lands at a
    /// different path.
    /// </summary>
    public string GetIconPath(mcd_CostumeData costumeData)
    {
        return CPathManger.getBasePath() + "/costume_" + costumeData.iDressIndex + "_" + costumeData.iIconVer;
    }

    /// <summary>
    /// Stamps the device key on the first costume entry before writing, matching the check in
    /// LoadCostumeDataFile.
    /// </summary>
    public void SaveCostumeDataFile()
    {
        if (listCostumeData != null && listCostumeData.Count > 0 && listCostumeData[0].DeviceKey == null)
            listCostumeData[0].DeviceKey = SystemInfo.deviceUniqueIdentifier;

        FIOM_CostumeData.SaveFileList(listCostumeData, mcd_fileNameInfo.fileCostumeData);
    }

    /// <summary>
    /// Returns true on both branches. Seeds two default costumes when no file exists: 1001 (free)
    /// and 1002 (2000 gold to buy, 100 gold on sale back), both marked as downloaded with icons
    /// present.
    /// </summary>
    public bool LoadCostumeDataFile()
    {
        bool result = false;
        listCostumeData.Clear();
        if (FIOM_CostumeData.isExistFile(mcd_fileNameInfo.fileCostumeData))
        {
            listCostumeData = FIOM_CostumeData.LoadFileList(mcd_fileNameInfo.fileCostumeData);
            result = true;
        }
        else
        {
            mcd_CostumeData costumeData0 = new mcd_CostumeData();
            costumeData0.iDressIndex = 1001;
            costumeData0.iGainIndex = 0;
            costumeData0.iBuyGoldPrice = 0;
            costumeData0.iBuyRubyPrice = 0;
            costumeData0.iBuySalePrice = 0;
            costumeData0.iSellGoldPrice = 0;
            costumeData0.fHeartBooster = 0;
            costumeData0.fHoldBooster = 0;
            costumeData0.fHammerBooster = 0;
            costumeData0.fBrushBooster = 0;
            costumeData0.fSkillPercentColor = 0;
            costumeData0.fSkillPercentBubble = 0;
            costumeData0.fSkillPercentJelly = 0;
            costumeData0.fSkillPercentOil = 0;
            costumeData0.iItemType1 = 0;
            costumeData0.iItemCount1 = 0;
            costumeData0.iItemAddCount1 = 0;
            costumeData0.iItemType2 = 0;
            costumeData0.iItemCount2 = 0;
            costumeData0.iItemAddCount2 = 0;
            costumeData0.iSpineVer = 0;
            costumeData0.IsDownLoad = true;
            costumeData0.IsDownLoadIcon = true;
            costumeData0.strIconURL = string.Empty;
            // Unlike the slot defaults, these seeded entries are not written to disk here. The
            // file stays absent until SaveCostumeDataFile runs, and each empty-cache load seeds
            // them again.
            AddCostumeData(costumeData0);

            mcd_CostumeData costumeData1 = new mcd_CostumeData();
            costumeData1.iDressIndex = 1002;
            costumeData1.iGainIndex = 0;
            costumeData1.iBuyGoldPrice = 2000;
            costumeData1.iBuyRubyPrice = 0;
            costumeData1.iBuySalePrice = 0;
            costumeData1.iSellGoldPrice = 100;
            costumeData1.fHeartBooster = 0;
            costumeData1.fHoldBooster = 0;
            costumeData1.fHammerBooster = 0;
            costumeData1.fBrushBooster = 0;
            costumeData1.fSkillPercentColor = 0;
            costumeData1.fSkillPercentBubble = 0;
            costumeData1.fSkillPercentJelly = 0;
            costumeData1.fSkillPercentOil = 0;
            costumeData1.iItemType1 = 0;
            costumeData1.iItemCount1 = 0;
            costumeData1.iItemAddCount1 = 0;
            costumeData1.iItemType2 = 0;
            costumeData1.iItemCount2 = 0;
            costumeData1.iItemAddCount2 = 0;
            costumeData1.iSpineVer = 0;
            costumeData1.IsDownLoad = true;
            costumeData1.IsDownLoadIcon = true;
            costumeData1.strIconURL = string.Empty;
            AddCostumeData(costumeData1);

            result = true;
        }

        // Seeded defaults have no DeviceKey yet, so they never raise the popup; only a stored key
        // from another device does.
        if (listCostumeData != null && listCostumeData.Count > 0 && listCostumeData[0].DeviceKey != null && !listCostumeData[0].DeviceKey.Equals(SystemInfo.deviceUniqueIdentifier))
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);

        return result;
    }

    /// <summary>
    /// Takes slot 1, or creates a new one if the lazy load finds none, and sets it to hold dress
    /// 1002 in the Exist state. AddCostumeSlot then moves or appends it, and both the slot file and
    /// the user info file are saved.
    /// </summary>
    public void BuyTutorialCostume()
    {
        mcd_CostumeSlot slot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot(1);
        if (slot == null)
            slot = new mcd_CostumeSlot();

        slot.iSlotIndex = 1;
        slot.iDressIndex = 1002;
        slot.emSlotState = emCostumeSlotState.Exist;

        SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot(slot);
        SaveCostumeSlotFile();

        SaveUserInfoFile();
    }

    #endregion

    #region DefineStageInfo

    /// <summary>
    /// Recreates both the data object and its file manager, and sets iMaxStage to 135 as the
    /// default.
    /// </summary>
    private void Init_DefineStageInfo()
    {
        mcd_defineStageInfo = new mcd_DefineStageInfo();
        FIOM_defineStageInfo = new CFileIOManager<mcd_DefineStageInfo>();
        mcd_defineStageInfo.iMaxStage = 135;
    }

    public void SaveDefineStageInfo()
    {
        FIOM_defineStageInfo.SaveFile(mcd_defineStageInfo, mcd_fileNameInfo.fileDefineStageInfo);
    }

    /// <summary>
    /// When LoadFile returns null, the default from Init_DefineStageInfo replaces it, and a fresh
    /// CFileIOManager is created as well.
    /// </summary>
    public void LoadDefineStageInfo()
    {
        mcd_defineStageInfo = null;
        mcd_defineStageInfo = FIOM_defineStageInfo.LoadFile(mcd_fileNameInfo.fileDefineStageInfo);
        if (mcd_defineStageInfo == null)
        {
            Init_DefineStageInfo();
        }
        else
        {
        }

    }
    #endregion DefineStageInfo

    #region EpisodeInfo

    private void Init_EpisodeInfo()
    {
        mcd_episodeInfo = new mcd_EpisodeInfo();
        FIOM_EpisodeInfo = new CFileIOManager<mcd_EpisodeInfo>();
    }

    public void SaveEpisodeInfoFile()
    {
        FIOM_EpisodeInfo.SaveFile(mcd_episodeInfo, mcd_fileNameInfo.fileEpisodeInfo);
    }

    /// <summary>
    /// Needs Init_EpisodeInfo to have run, because a null manager, null info object or null
    /// mcd_fileNameInfo returns false without loading. Past those guards the result is true on both
    /// branches.
    /// </summary>
    public bool LoadEpisodeInfoFile()
    {
        if (FIOM_EpisodeInfo == null || mcd_episodeInfo == null)
            return false;

        if (mcd_fileNameInfo == null)
            return false;

        bool isXls = false;
        if (FIOM_EpisodeInfo.isExistFile(mcd_fileNameInfo.fileEpisodeInfo))
        {
            mcd_episodeInfo = null;
            mcd_episodeInfo = FIOM_EpisodeInfo.LoadFile(mcd_fileNameInfo.fileEpisodeInfo);
            isXls = true;
        }
        else
        {
            mcd_episodeInfo = null;
            mcd_episodeInfo = FIOM_EpisodeInfo.LoadFile(mcd_fileNameInfo.fileEpisodeInfo);
            isXls = true;
        }

        // The popup is raised only when a CMainSceneManager instance exists, so this check is
        // skipped silently when no scene manager is present.
        if (mcd_episodeInfo.DeviceKey != null && !mcd_episodeInfo.DeviceKey.Equals(SystemInfo.deviceUniqueIdentifier))
            if (SingletonNotCreate<CMainSceneManager>.Instance != null)
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);

        return isXls;
    }

    #endregion

    #region EventRewardItem
    /// <summary>
    /// The reward list is never created in this file. While it is null, add and clear do nothing
    /// and the getter returns null.
    /// </summary>
    public void AddEvnetRewardList(mcd_EventRewardItem data)
    {
        if (_listEventRewardItem == null) return;
        _listEventRewardItem.Add(data);
    }
    
    public List<mcd_EventRewardItem> GetEvnetRewardList()
    {
        if (_listEventRewardItem == null) return null;
        return _listEventRewardItem;
    }

    public void ClearEvnetRewardList()
    {
        if (_listEventRewardItem == null) return;
        _listEventRewardItem.Clear();
    }

    #endregion


    #region GetClearReward

    /// <summary>
    /// Maps a zero-based choice to a one-based box number: 0 → 1, 1 → 2, 2 → 3. Any other value
    /// leaves the previous _nSelectBox unchanged.
    /// </summary>
    public void SetSelectBoxNum(int index)
    {
        switch (index)
        { 
            case 0:
                _nSelectBox = 1;
                break;

            case 1:
                _nSelectBox = 2;
                break;

            case 2:
                _nSelectBox = 3;
                break;
        }
    }

    public int GetSelectBoxNum()
    {
        return _nSelectBox;
    }

    #endregion

    #region ListRewardItem

    private void Init_ListRewardItem()
    {
        m_ListRewardItem = new List<mcd_RewardItem>();
        m_ListRewardItem.Clear();
    }

    #endregion

    #region LocalPush

    void Init_LocalPush()
    {
        mcd_localPush = new mcd_LocalPush();
        FIOM_LocalPush = new CFileIOManager<mcd_LocalPush>();
        listLocalPush = new List<mcd_LocalPush>();
    }

    public void SaveLocalPushFile()
    {
        FIOM_LocalPush.SaveFileList(listLocalPush, mcd_fileNameInfo.fileLocalPush);
    }

    /// <summary>
    /// The list is cleared and dropped before loading, so it is never partly reused. The file is
    /// read without an MD5 check, and a missing file gives an empty list.
    /// </summary>
    public void LoadLocalPushFile()
    {
        listLocalPush.Clear();
        listLocalPush = null;
        
        if (FIOM_LocalPush.isExistFile(mcd_fileNameInfo.fileLocalPush))
        {
            listLocalPush = FIOM_LocalPush.LoadFileListNoMD5(mcd_fileNameInfo.fileLocalPush);
        }
        else
        {
            listLocalPush = new List<mcd_LocalPush>();
        }
    }

    #endregion LocalPush

    #region MailInfo


    private void Init_MailInfo()
    {
        listRequestMail = new List<mcd_Mail>();
        listGiftMail = new List<mcd_Mail>();
    }

    public void SaveMailInfoFile()
    {
    }

    public void LoadMailInfoFile()
    {
    }

    #endregion MailInfo

    #region OpenGraphInfo
    /// <summary>
    /// Resets every open-graph and image container to a fresh, empty instance; any earlier contents
    /// are discarded.
    /// </summary>
    void Init_OpenGraphInfo()
    {
        mcd_facebookPage = new mcd_FacebookImage();
        mcd_facebookImage = new mcd_FacebookImage();
        mcd_facebookLevelBoast = new mcd_FacebookImage();
        listfacebookScoreBoast = new List<mcd_FacebookImage>();
        listfacebookEpisodeOpen = new List<mcd_FacebookImage>();
        mcd_openGraphLink = new mcd_OpenGraphLink();
        mcd_openGraphLevelClear = new mcd_OpenGraphLevelClear();
        mcd_openGraphLevelCleared = new mcd_OpenGraphLevelCleared();
        mcd_openGraphMaxScore = new mcd_OpenGraphMaxScore();
        listOpenGraphEpisodeOpen = new List<mcd_OpenGraphEpisodeOpen>();
        listOpenGraphEpisodeClear = new List<mcd_OpenGraphEpisodeClear>();
        listOpenGraphFriendFeed = new List<mcd_OpenGraphFriendFeed>();
    }
    #endregion OpenGraphInfo

    #region PurchaseItem

    void Init_PurchaseItem()
    {
        mcd_purchaseItem = new mcd_PurchaseItem();
        FIOM_PurchaseItem = new CFileIOManager<mcd_PurchaseItem>();
    }



    #endregion PurchaseItem

    #region SNS

    /// <summary>
    /// Each call creates a new entry object, so entries already in listSNS are not overwritten
    /// through mcd_SNSTemp. The feed type is stored as the enum's integer text and the time as
    /// local "yyyy-MM-dd HH:mm:ss". The whole list is saved after every append.
    /// </summary>
    public void AddListSNS(emSNSLogType emlogType)
    {
       mcd_SNSTemp = null;
       mcd_SNSTemp = new mcd_SNS();
       mcd_SNSTemp.strFeedType = ((int)emlogType).ToString();
       mcd_SNSTemp.strData_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
       listSNS.Add(mcd_SNSTemp);
       SaveSNSFile();
    }

    void Init_SNS()
    {
        mcd_SNSTemp = new mcd_SNS();
        listSNS = new List<mcd_SNS>();
        FIOM_SNS = new CFileIOManager<mcd_SNS>();
    }

    public void SaveSNSFile()
    {
        FIOM_SNS.SaveFileList(listSNS, mcd_fileNameInfo.fileSNS);
    }

    /// <summary>
    /// Returns true only when the file exists. A null load result becomes an empty list. With no
    /// file, the current in-memory list is kept, and a new one is created only if it is null.
    /// </summary>
    public bool LoadSNSFile()
    {
        bool isResult = false;
        if (FIOM_SNS.isExistFile(mcd_fileNameInfo.fileSNS))
        {
            listSNS.Clear();
            listSNS = null;
            listSNS = FIOM_SNS.LoadFileListNoMD5(mcd_fileNameInfo.fileSNS);
            if (listSNS == null)
            {
                listSNS = new List<mcd_SNS>();
            }
            isResult = true;
        }
        else
        {
            if (listSNS == null)
            {
                listSNS = new List<mcd_SNS>();
            }
            isResult = false;
        }
        return isResult;
    }

    /// <summary>
    /// Reads the SNS file into a temporary list without touching listSNS. Returns true when
    /// LoadFileListNoMD5 gives a non-null result.
    /// </summary>
    public bool CheckLoadGameResultFileIn()
    {
        List<mcd_SNS> tempdata = new List<mcd_SNS>();
        tempdata = FIOM_SNS.LoadFileListNoMD5(mcd_fileNameInfo.fileSNS);
        if (tempdata == null)
        {
            return false;
        }
        return true;
    }

    #endregion

    #region SendBuyItem

    /// <summary>
    /// Appends to the pending list and then calls SaveSendBuyItemFile; AddSendBuyItem instead
    /// replaces the single current item.
    /// </summary>
    public void AddListSendBuyItem(mcd_SendBuyItem data)
    {
        listSendBuyItem.Add(data);
        SaveSendBuyItemFile();
    }

    public void AddSendBuyItem(mcd_SendBuyItem data)
    {
        mcd_sendBuyItem = data;
        SaveSendBuyItemFile();
    }

    void Init_SendBuyItem()
    {
        mcd_sendBuyItem = new mcd_SendBuyItem();
        listSendBuyItem = new List<mcd_SendBuyItem>();
        FIOM_SendBuyItem = new CFileIOManager<mcd_SendBuyItem>();
    }

    public void SaveSendBuyItemFile()
    {
    }

    public void LoadSendBuyItemFile()
    {
    }
    
    #endregion

    #region StageBundle
    private void Init_StageBundle()
    {
        stageBundle = new mcd_StageBundle();
    }

    /// <summary>
    /// For stages 1 to 165, copies each stage's info and play TextAssets from MyInfo into base-path
    /// files and records each file's MD5 under the asset name. The stage bundle is unloaded only
    /// after the loop, because Unload(true) also destroys assets loaded from it, including these
    /// TextAssets.
    /// </summary>
    public void GetStageInfoPlayAndSave()
    {
        for (int i = 0; i < 165; i++)
        {
            int stage = i + 1;
            textAsset_StageInfo = Singleton<MyInfo>.Instance.GetStageInfoBundle(stage);

            SaveStageInfoPlayFile(textAsset_StageInfo, textAsset_StageInfo.name);
            SaveStageInfoPlayMD5(textAsset_StageInfo.name, CPathManger.getBasePath() + "/" + textAsset_StageInfo.name + ex);

            textAsset_StagePlay = Singleton<MyInfo>.Instance.GetStagePlayBundle(stage);

            SaveStageInfoPlayFile(textAsset_StagePlay, textAsset_StagePlay.name);
            SaveStageInfoPlayMD5(textAsset_StagePlay.name, CPathManger.getBasePath() + "/" + textAsset_StagePlay.name + ex);
        }

        // Unloading with true frees the loaded objects too, and DelAssetBundle then drops
        // BundleData's reference so the unloaded bundle is not handed out again.
        AssetBundle bundle = SingletonNotCreate<BundleData>.Instance.GetAssetBundle(BundleDefine.GetStageBundleName());
        bundle.Unload(true);
        SingletonNotCreate<BundleData>.Instance.DelAssetBundle(BundleDefine.GetStageBundleName());
    }

    public mcd_StageBundle FindAssetBundle()
    {
        if(stageBundle == null)
        {
            return null;
        }

        return stageBundle;
    }

    /// <summary>
    /// File.Create overwrites any existing file of that name. If writing fails, the error is logged
    /// and the partial file is deleted so no truncated stage data stays on disk.
    /// </summary>
    public void SaveStageInfoPlayFile(TextAsset saveAsset, string strFileName)
    {
        string fullFileName = null;

        fullFileName = CPathManger.getBasePath()  + "/" +  strFileName + ex;
        
        try
        {
            using (FileStream fs = File.Create(fullFileName))
            {
                byte[] data = saveAsset.bytes;
                fs.Write(data, 0, data.Length);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("devlog CFileIOManager SaveFile error : " + e.Message.ToString());
            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }
        }
    }

    /// <summary>
    /// Stores the hash in CEncPlayerPreData keyed by the bare asset name, and only when
    /// GetMD5OfFile returns a non-null value; otherwise nothing is stored or overwritten.
    /// </summary>
    public void SaveStageInfoPlayMD5(string strFileName, string path)
    {
        string strMD5 = CEnc.GetMD5OfFile(path);
        if (strMD5 != null)
        {
            CEncPlayerPreData.SetEncString(strFileName, strMD5);
        }
    }   
    #endregion
}
