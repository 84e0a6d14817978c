/*
 * Saves and loads stage, stage map, stage play, store, episode, fail reward and asset bundle
 * records through one CFileIOManager per record type, and keeps the loaded data in fields of the
 * CFileManger singleton for the rest of the game. The Init_ methods create the empty containers
 * and IO managers; most Load methods call Clear on their list first, so the matching Init_ must
 * have run before them. The list saves stamp this device's identifier into the first entry, and
 * the list loads compare it and open a security error popup on a mismatch. The stage play getters
 * parse JSON strings from the current mcd_stagePlay and reload it from the current stage's file
 * when it is missing or parsing fails. The bundle loaders build and save default records when no
 * file exists yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{
	#region StageInfo
	// StageInfo
	private void Init_StageInfo()
	{
		mcd_stageInfo = new mcd_StageInfo ();
		listStageInfoFriend = new List<mcd_StageInfoFriend> ();
		listStageInfoFriendGlobal = new List<mcd_StageInfoFriend> ();
		// The save and load methods below use this IO manager without a null check, so
		// Init_StageInfo has to run before any of them.
		FIOM_StageInfo = new CFileIOManager<mcd_StageInfo> ();
	}

	/// <summary>
	/// When CRule.OutOfRange rejects the index, null is returned instead of reading the list, so
	/// callers must handle a null entry.
	/// </summary>
	public mcd_StageInfoFriend FindStageInfoFriend(int index)
	{
		if (CRule.OutOfRange (index, listStageInfoFriend))
			return null;

		return listStageInfoFriend [index];
	}

	/// <summary>
	/// Same guard as FindStageInfoFriend, applied to the separate global friend list.
	/// </summary>
	public mcd_StageInfoFriend FindStageInfoFriendGlobal(int index)
	{
		if (CRule.OutOfRange (index, listStageInfoFriendGlobal))
			return null;

		return listStageInfoFriendGlobal [index];
	}

	/// <summary>
	/// Makes data the current stage info before writing it, so GetJsonArrayStageInfoNowData reads
	/// what was just saved. The file name is fileStageInfo with the index appended, so index 7
	/// writes fileStageInfo followed by 7.
	/// </summary>
	public void SaveStageInfoFile(int index, mcd_StageInfo data)
	{
		mcd_stageInfo = data;
		FIOM_StageInfo.SaveFile (data, fileStageInfo + index);
	}
	/// <summary>
	/// This coroutine writes through CorSaveFile but, unlike SaveStageInfoFile, leaves
	/// mcd_stageInfo unchanged. The extra yield return 0 waits one more frame after the write
	/// finishes.
	/// </summary>
	public IEnumerator CorSaveStageInfoFile(int index, mcd_StageInfo data)
	{
		yield return StartCoroutine(FIOM_StageInfo.CorSaveFile (data, fileStageInfo + index));
		yield return 0;
	}

	/// <summary>
	/// Both branches run the same load, so the existence check does not change the outcome.
	/// mcd_stageInfo is replaced by whatever LoadFile returns for this index, and the result is
	/// true only when that value is non-null.
	/// </summary>
	public bool LoadStageInfoFile(int index)
	{
		bool ibResult = false;
		if(FIOM_StageInfo.isExistFile(fileStageInfo + index))
		{
			mcd_stageInfo = null;
			mcd_stageInfo = FIOM_StageInfo.LoadFile(fileStageInfo+index);

			if(mcd_stageInfo != null)
				ibResult = true;
			else
				ibResult = false;
		}
		else
		{
			mcd_stageInfo = null;
			mcd_stageInfo = FIOM_StageInfo.LoadFile(fileStageInfo+index);

			if(mcd_stageInfo != null)
				ibResult = true;
			else
				ibResult = false;
		}

		return ibResult;
	}

	/// <summary>
	/// 현재 스테이지의 친구 랭킹 Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStageInfoNowData()
	{
		// Reads mcd_stageInfo directly, so LoadStageInfoFile or SaveStageInfoFile must have set it
		// first. A null rank string returns null rather than an empty array.
		if (mcd_stageInfo.strFriendRankinfo != null)
			return JSONNode.Parse (mcd_stageInfo.strFriendRankinfo).AsArray;
		
		return null;
	}
	#endregion 
	#region StageMapInfo
	// StageMapInfo
	/// <summary>
	/// 현재 사용자의 스테이지 정보를 출력합니다.
	/// </summary>
	/// <returns>The stage map info.</returns>
	public mcd_StageMapInfoNew CurrentStageMapInfo()
	{
		// Clamps the current stage to the last index, so a save past the last stage gets the last
		// entry. Example: Count 10 and stage 12 gives index 9.
		int ibIndex = mcd_userInfo.iStage_current >= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count ?
					SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count - 1 : mcd_userInfo.iStage_current;

		// This check covers what the clamp cannot. An empty list gives ibIndex -1 (Count 0 minus
		// 1), and a negative iStage_current passes through the clamp unchanged.
		if (CRule.OutOfRange (ibIndex, listStageMapInfo))
			return null;

		return listStageMapInfo[ibIndex];
	}

	private void Init_StageMapInfo()
	{
		listStageMapInfo = new List<mcd_StageMapInfoNew> ();
		FIOM_StageMapInfo = new CFileIOManager<mcd_StageMapInfoNew> ();
	}
	public void SaveStageMapInfoFile()
	{
		// The identifier is stamped into the first entry only when none is stored and offline data
		// generation is off. The key written on that first save is the one LoadStageMapInfoFile
		// later compares against.
		if (listStageMapInfo != null && listStageMapInfo.Count > 0 && listStageMapInfo [0].DeviceKey == null && CDataManager.makeOfflineData == false)
			listStageMapInfo [0].DeviceKey = SystemInfo.deviceUniqueIdentifier;

		FIOM_StageMapInfo.SaveFileList (listStageMapInfo, mcd_fileNameInfo.fileStageMap);
	}
	public bool LoadStageMapInfoFile()
	{
		// Returns true in both branches, so the result does not report whether any entries were
		// read. Clear runs before the reload, so Init_StageMapInfo must have created the list.
		bool ibResult = false;
		if(FIOM_StageMapInfo.isExistFile(mcd_fileNameInfo.fileStageMap))
		{
			listStageMapInfo.Clear ();
			listStageMapInfo = null;
			listStageMapInfo = FIOM_StageMapInfo.LoadFileList (mcd_fileNameInfo.fileStageMap);
			ibResult = true;
		}
		else
		{
			listStageMapInfo.Clear ();
			listStageMapInfo = null;
			listStageMapInfo = FIOM_StageMapInfo.LoadFileList (mcd_fileNameInfo.fileStageMap);
			ibResult = true;
		}

		// A stored key that differs from this device's identifier opens the security error popup.
		// A missing key or an empty list skips the check, and the loaded list is kept in either
		// case.
		if(listStageMapInfo != null && listStageMapInfo.Count > 0 && listStageMapInfo[0].DeviceKey != null && listStageMapInfo[0].DeviceKey.Equals(SystemInfo.deviceUniqueIdentifier) == false)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
		}

		return ibResult;
	}
	public List<mcd_StageMapInfoNew> LoadStageMapInfoFileGetData()
	{
		// Rereads the file through LoadFileListNoMD5 and returns the result without replacing
		// listStageMapInfo or running the device key check.
		return FIOM_StageMapInfo.LoadFileListNoMD5(mcd_fileNameInfo.fileStageMap);
	}

	/// <summary>
	/// 현재 사용자의 스테이지 정보를 출력합니다.
	/// </summary>
	/// <returns>The stage map info.</returns>
	public mcd_StageMapInfo CurrentStageMapInfoBefore()
	{
		// Same clamp as CurrentStageMapInfo: a stage at or past Count gives the last index, so the
		// last entry is returned.
		int ibIndex = mcd_userInfo.iStage_current >= SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore.Count ?
			SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore.Count - 1 : mcd_userInfo.iStage_current;

		// Unlike CurrentStageMapInfo, this logs the rejected index before returning null. For
		// example, an empty list with iStage_current 0 logs Index : -1.
		if (CRule.OutOfRange (ibIndex, listStageMapInfoBefore))
		{
			Debug.LogError ("listStageMapInfoBefore is OutOfRange // Index : " + ibIndex);
			return null;
		}

		return listStageMapInfoBefore[ibIndex];
	}
		
	private void Init_StageMapInfoBefore()
	{
		listStageMapInfoBefore = new List<mcd_StageMapInfo> ();
		FIOM_StageMapInfoBefore = new CFileIOManager<mcd_StageMapInfo> ();
	}
	public void SaveStageMapInfoFileBefore()
	{
		// Same first-save device stamp as SaveStageMapInfoFile, applied to the older stage map
		// list and its own file.
		if (listStageMapInfoBefore != null && listStageMapInfoBefore.Count > 0 && listStageMapInfoBefore [0].DeviceKey == null && CDataManager.makeOfflineData == false)
			listStageMapInfoBefore [0].DeviceKey = SystemInfo.deviceUniqueIdentifier;
		
		FIOM_StageMapInfoBefore.SaveFileList (listStageMapInfoBefore, mcd_fileNameInfo.fileStageMapBefore);
	}
	public bool LoadStageMapInfoFileBefore()
	{
		bool ibResult = false;
		if(FIOM_StageMapInfoBefore.isExistFile(mcd_fileNameInfo.fileStageMapBefore))
		{
			listStageMapInfoBefore.Clear ();
			listStageMapInfoBefore = null;
			listStageMapInfoBefore = FIOM_StageMapInfoBefore.LoadFileList (mcd_fileNameInfo.fileStageMapBefore);
			ibResult = true;
		}
		else
		{
			listStageMapInfoBefore.Clear ();
			listStageMapInfoBefore = null;
			listStageMapInfoBefore = FIOM_StageMapInfoBefore.LoadFileList (mcd_fileNameInfo.fileStageMapBefore);
			ibResult = true;
		}

		// Same device key comparison as LoadStageMapInfoFile, but both keys are logged before the
		// popup opens.
		if (listStageMapInfoBefore != null && listStageMapInfoBefore.Count > 0 && listStageMapInfoBefore [0].DeviceKey != null && listStageMapInfoBefore [0].DeviceKey.Equals (SystemInfo.deviceUniqueIdentifier) == false) {
			Debug.LogErrorShow ("syrino mcd_userInfo.DeViceKey : " + listStageMapInfoBefore [0].DeviceKey + " m_strUniqueDeviceInfo : " +  SystemInfo.deviceUniqueIdentifier);
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
		}

		return ibResult;
	}
	public List<mcd_StageMapInfo> LoadStageMapInfoFileGetDataBefore()
	{
		// Returns a fresh NoMD5 read of the older stage map file and leaves listStageMapInfoBefore
		// unchanged.
		return FIOM_StageMapInfoBefore.LoadFileListNoMD5(mcd_fileNameInfo.fileStageMapBefore);
	}
	#endregion
	#region StagePlay
	// StagePlay
	private void Init_StagePlay()
	{
		mcd_stagePlay = new mcd_StagePlay ();
		FIOM_StagePlay = new CFileIOManager<mcd_StagePlay> ();
	}

	public void SaveStagePlayFile(int index, mcd_StagePlay data)
	{
		// Sets the current play data before writing, so the JSON getters below read this record
		// without reloading it.
		mcd_stagePlay = data;
		FIOM_StagePlay.SaveFile (data, fileStagePlay + index);
	}
	public IEnumerator CorSaveStagePlayFile(int index, mcd_StagePlay data)
	{
		// Writes without updating mcd_stagePlay, and without the extra frame wait that
		// CorSaveStageInfoFile adds.
		yield return StartCoroutine(FIOM_StagePlay.CorSaveFile (data, fileStagePlay + index));
	}

	public bool LoadStagePlayFile(int index)
	{
		// Same structure as LoadStageInfoFile: both branches load, and the result is true only for
		// non-null play data.
		bool ibResult = false;
		if(FIOM_StagePlay.isExistFile(fileStagePlay + index))
		{
			mcd_stagePlay = null;
			mcd_stagePlay = FIOM_StagePlay.LoadFile(fileStagePlay+index);

			if(mcd_stagePlay != null)
				ibResult = true;
			else
				ibResult = false;
		}
		else
		{
			mcd_stagePlay = null;
			mcd_stagePlay = FIOM_StagePlay.LoadFile(fileStagePlay+index);

			if(mcd_stagePlay != null)
				ibResult = true;
			else
				ibResult = false;
		}

		return ibResult;
	}

	/// <summary>
	/// 현재 스테이지의 Block Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStagePlayNowData()
	{
		JSONArray jsonArray = null;

		try
		{
			// The play data is reloaded when no play data or no stage info string is held. The
			// file index is the iStage_Number of the listStageMapInfo entry at iStage_current - 1,
			// so iStage_current 3 reads entry 2 and loads fileStagePlay plus that entry's number.
			if (mcd_stagePlay == null || mcd_stagePlay.strSyncstageinfo == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageinfo).AsArray;
		}
		catch (System.Exception e)
		{
			// Any exception in the try block is logged, the same file is reloaded once and the
			// string is parsed again. An exception thrown by this retry is not caught and reaches
			// the caller.
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageinfo).AsArray;
		}

		return  jsonArray;
	}


	public JSONArray GetJsonArrayNewStagePlayNowData()
	{
		JSONArray jsonArray = null;

		try
		{
			// Unlike GetJsonArrayStagePlayNowData, only a null mcd_stagePlay triggers the reload.
			// A null strSyncstageblock is passed to Parse as is.
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblock).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblock).AsArray;
		}

		return  jsonArray;
	}

	/// <summary>
	/// Same reload-and-retry pattern as GetJsonArrayNewStagePlayNowData, reading
	/// strSyncstageblockSlide.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayBlockSlideNowData()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblockSlide).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblockSlide).AsArray;
		}

		return  jsonArray;
	}

	/// <summary>
	/// Same reload-and-retry pattern, reading the background slide string strSyncstageblockBgSlide.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayBlockBgSlideNowData()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblockBgSlide).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageblockBgSlide).AsArray;
		}

		return  jsonArray;
	}
	/// <summary>
	/// The three background layer getters differ only in the string they parse, here
	/// strSyncstageBgLayer1.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayBgLayer1NowData()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer1).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer1).AsArray;
		}

		return  jsonArray;
	}
	/// <summary>
	/// Same as the layer 1 getter, reading strSyncstageBgLayer2.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayBgLayer2NowData()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer2).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer2).AsArray;
		}

		return  jsonArray;
	}
	/// <summary>
	/// Same as the layer 1 getter, reading strSyncstageBgLayer3.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayBgLayer3NowData()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer3).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strSyncstageBgLayer3).AsArray;
		}

		return  jsonArray;
	}

	/// <summary>
	/// Same reload-and-retry pattern, reading strline3Block from the current play data.
	/// </summary>
	public JSONArray GetJsonArrayStagePlayLine3Block()
	{
		JSONArray jsonArray = null;

		try
		{
			if (mcd_stagePlay == null)
				SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);

			jsonArray = JSONNode.Parse (mcd_stagePlay.strline3Block).AsArray;
		}
		catch (System.Exception e)
		{
			Debug.LogError ("syrino offline data load! e : " + e.StackTrace);
			SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [mcd_userInfo.iStage_current - 1].iStage_Number);
			jsonArray = JSONNode.Parse (mcd_stagePlay.strline3Block).AsArray;
		}

		return  jsonArray;
	}
	/// <summary>
	/// 현재 스테이지의 Mission Data을을 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStageMissionInfoNowData()
	{
		// Nothing is reloaded here, so mcd_stagePlay must already be loaded. A null mission string
		// returns null.
		if (mcd_stagePlay.m_strMissionJsonArray != null)
			return JSONNode.Parse (mcd_stagePlay.m_strMissionJsonArray).AsArray;

		return null;
	}

	/// <summary>
	/// Parses the play data passed in rather than mcd_stagePlay, so a record that is not current
	/// can be read without changing state.
	/// </summary>
	public JSONArray GetJsonArrayStageLine3Setting(mcd_StagePlay data)
	{
		if (data.strline3Setting != null)
			return JSONNode.Parse (data.strline3Setting).AsArray;

		return null;
	}


	public JSONArray GetJsonArrayStageLine3Setting()
	{
		// Same parse as the overload above, taken from the current mcd_stagePlay without any
		// reload.
		if (mcd_stagePlay.strline3Setting != null)
			return JSONNode.Parse (mcd_stagePlay.strline3Setting).AsArray;

		return null;
	}
	/// <summary>
	/// 현재 스테이지의 Block Slide Type Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStageBlockSlideTypeInfoNowData()
	{
		if (mcd_stagePlay.strSyncstageblockSlideType != null)
			return JSONNode.Parse (mcd_stagePlay.strSyncstageblockSlideType).AsArray;

		return null;
	}

	public JSONArray GetJsonArrayStageBlockSlideTypeInfoNowData(mcd_StagePlay data)
	{
		// Overload that reads the slide type string from the given record instead of the current
		// one.
		if (data.strSyncstageblockSlideType != null)
			return JSONNode.Parse (data.strSyncstageblockSlideType).AsArray;

		return null;
	}
	/// <summary>
	/// 현재 스테이지의 Drop Block Type Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStageDropBlockType()
	{
		// Reads the current play data without reloading it and returns null when the drop type
		// string is absent.
		if (mcd_stagePlay.strDropBlockType != null)
			return JSONNode.Parse (mcd_stagePlay.strDropBlockType).AsArray;

		return null;
	}

	/// <summary>
	/// 현재 스테이지의 Drop Block Color Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStageDropBlockColor()
	{
		// Same pattern for the drop color string.
		if (mcd_stagePlay.strDropBlockColor != null)
			return JSONNode.Parse (mcd_stagePlay.strDropBlockColor).AsArray;

		return null;
	}
	/// <summary>
	/// 현재 스테이지의 Multi Mode Setting Data를 JSonArray로 변환 해서 제공
	/// </summary>
	/// <returns>The json array stage info now data.</returns>
	public JSONArray GetJsonArrayStagemultiModeSetting()
	{
		// Same pattern for the multi mode setting string.
		if (mcd_stagePlay.strmultiModeSetting != null)
			return JSONNode.Parse (mcd_stagePlay.strmultiModeSetting).AsArray;

		return null;
	}

	#endregion 
	#region StoreData
	public void AddListStoreData(mcd_StoreData data)
	{
		// Appends the record and rewrites the whole store file at once, so every add costs a full
		// list save.
		listStoreData.Add (data);
		SaveStoreDataFile ();
	}

	private void Init_StoreData()
	{
		mcd_storeData = new mcd_StoreData ();
		listStoreData = new List<mcd_StoreData> ();
		FIOM_StorData = new CFileIOManager<mcd_StoreData> ();
	}

	public void SaveStoreDataFile()
	{
		// Same first-save device stamp as the stage map lists, applied to the first store record.
		if (listStoreData != null && listStoreData.Count > 0 && listStoreData [0].DeviceKey == null && CDataManager.makeOfflineData == false)
			listStoreData [0].DeviceKey = SystemInfo.deviceUniqueIdentifier;
		
		// The save is skipped when the list is null. The stamp above also requires a non-null
		// list.
		if(listStoreData != null)
			FIOM_StorData.SaveFileList (listStoreData, mcd_fileNameInfo.fileStoreData);	
	}
	public bool LoadStoreDataFile()
	{
		bool ibResult = false;
		if(FIOM_StorData.isExistFile(mcd_fileNameInfo.fileStoreData))
		{

			listStoreData.Clear();
			listStoreData = null;
			// This repeats the outer existence check. A null result from LoadFileList is replaced
			// by an empty list, so AddListStoreData can always append afterwards.
			if(FIOM_StorData.isExistFile(mcd_fileNameInfo.fileStoreData))
			{
				listStoreData = FIOM_StorData.LoadFileList (mcd_fileNameInfo.fileStoreData);				
			}

			if (listStoreData == null)
				listStoreData = new List<mcd_StoreData> ();


			ibResult = true;

			if (listStoreData != null && listStoreData.Count > 0 && listStoreData [0].DeviceKey != null && listStoreData [0].DeviceKey.Equals (SystemInfo.deviceUniqueIdentifier) == false) 
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
			}	
		}
		else
		{
			// With no file, any list already in memory is kept and an empty one is created only if
			// it is missing. The method returns false so callers know nothing was read.
			if (listStoreData == null)
				listStoreData = new List<mcd_StoreData> ();
			
			ibResult = false;

		}
		return ibResult;

	}

	#endregion

	#region Episode Data
	public void AddListEpData(mcd_EpData data)
	{
		// Appends the record and saves the whole episode list at once.
		listEpData.Add (data);
		SaveEpDataFile ();
	}
	void Init_EpData()
	{
		mcd_epData = new mcd_EpData ();
		listEpData = new List<mcd_EpData> ();
		FIOM_EpData = new CFileIOManager<mcd_EpData> ();
	}

	public void SaveEpDataFile()
	{
		if (listEpData != null && listEpData.Count > 0 && listEpData [0].DeviceKey == null && CDataManager.makeOfflineData == false)
			listEpData [0].DeviceKey = SystemInfo.deviceUniqueIdentifier;

		FIOM_EpData.SaveFileList (listEpData, mcd_fileNameInfo.fileEpisodeData);
	}
	public bool LoadEpDataFile()
	{
		bool ibResult = false;
		if(FIOM_EpData.isExistFile(mcd_fileNameInfo.fileEpisodeData))
		{
			// Same load pattern as LoadStoreDataFile without the inner recheck. Clear assumes
			// Init_EpData created the list.
			listEpData.Clear ();
			listEpData = null;

			listEpData = FIOM_EpData.LoadFileList (mcd_fileNameInfo.fileEpisodeData);

			if (listEpData == null)
				listEpData = new List<mcd_EpData> ();

			ibResult = true;

			if (listEpData != null && listEpData.Count > 0 && listEpData [0].DeviceKey != null && listEpData [0].DeviceKey.Equals (SystemInfo.deviceUniqueIdentifier) == false) 
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
			}	
		}
		else
		{
			if (listEpData == null)
				listEpData = new List<mcd_EpData> ();
			
			ibResult = false;

		}
		return ibResult;

	}

	private void Init_FailRewardInfo ()
	{
		mcd_failRewardInfo = new mcd_FailRewardInfo ();

		listFailRewardInfo = new List<mcd_FailRewardInfo> ();
		FIOM_FailRewardInfo = new CFileIOManager<mcd_FailRewardInfo> ();
	}
	public void SaveFailRewardInfoFile()
	{
		// Same first-save device stamp, applied to the fail reward list.
		if (listFailRewardInfo != null && listFailRewardInfo.Count > 0 && listFailRewardInfo [0].DeviceKey == null && CDataManager.makeOfflineData == false)
			listFailRewardInfo [0].DeviceKey = SystemInfo.deviceUniqueIdentifier;

		FIOM_FailRewardInfo.SaveFileList (listFailRewardInfo, mcd_fileNameInfo.fileFailRewardInfoFile);
	}
	public bool LoadFailRewardInfoFile()
	{
		bool ibResult = false;
		if(FIOM_FailRewardInfo.isExistFile(mcd_fileNameInfo.fileFailRewardInfoFile))
		{
			// Same pattern as LoadEpDataFile: a null load becomes an empty list, the method
			// returns true, and a foreign device key opens the security popup.
			listFailRewardInfo.Clear ();
			listFailRewardInfo = null;

			listFailRewardInfo = FIOM_FailRewardInfo.LoadFileList (mcd_fileNameInfo.fileFailRewardInfoFile);

			if (listFailRewardInfo == null)
				listFailRewardInfo = new List<mcd_FailRewardInfo> ();

			ibResult = true;

			if (listFailRewardInfo != null && listFailRewardInfo.Count > 0 && listFailRewardInfo [0].DeviceKey != null && listFailRewardInfo [0].DeviceKey.Equals (SystemInfo.deviceUniqueIdentifier) == false) 
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
			}	
		}
		else
		{
			if (listFailRewardInfo == null)
				listFailRewardInfo = new List<mcd_FailRewardInfo> ();
			
			ibResult = false;

		}
		return ibResult;
	}
	#endregion

	#region StoryBundle
	private void Init_ListStoryBundle ()
	{
		listStoryBundle = new List<mcd_StoryBundle> ();
		FIOM_StoryBundle = new CFileIOManager<mcd_StoryBundle> ();
	}

	public void SaveStoryBundleFile()
	{
		FIOM_StoryBundle.SaveFileList (listStoryBundle, mcd_fileNameInfo.fileStoryBundle);
	}
	public void LoadStoryBundleFile()
	{
		// The list and IO manager are recreated if missing, so this load works even if
		// Init_ListStoryBundle has not run.
		if (listStoryBundle == null)
			listStoryBundle = new List<mcd_StoryBundle> ();
		
		if (FIOM_StoryBundle == null)
			FIOM_StoryBundle = new CFileIOManager<mcd_StoryBundle> ();

		listStoryBundle.Clear ();
		if (FIOM_StoryBundle.isExistFile (mcd_fileNameInfo.fileStoryBundle))
		{
			listStoryBundle = FIOM_StoryBundle.LoadFileList (mcd_fileNameInfo.fileStoryBundle);
		}
		else
		{
			// With no file, five records are seeded with iIndex 1 to 5, iDownLoad 0 and iVer 1,
			// then saved so the next load reads the file instead.
			for(int i = 0; i < 5; i++)
			{
				mcd_StoryBundle storyBundleData = new mcd_StoryBundle ();
				storyBundleData.iIndex = i+1;
				storyBundleData.iDownLoad = 0;
				storyBundleData.iVer = 1;
				listStoryBundle.Add (storyBundleData);
			}

			SaveStoryBundleFile ();
		}


	}

	/// <summary>
	/// Looks records up by iIndex, not by list position. Find returns null when nothing matches, so
	/// FindStory(0) against the seeded records 1 to 5 returns null.
	/// </summary>
	public mcd_StoryBundle FindStory(int index)
	{
		if (listStoryBundle == null)
			return null;

		return listStoryBundle.Find (data => data.iIndex == index);
	}
	#endregion

	#region BossFaceBundle
	void Init_ListBossFaceBundle()
	{
		listBossFaceBundle = new List<mcd_BossFaceBundle> ();
		FIOM_BossFaceBundle = new CFileIOManager<mcd_BossFaceBundle> ();
	}

	#endregion
	#region ThemeBundle
	private void Init_ListThemeBundle ()
	{
		listThemeBundle = new List<mcd_ThemeBundle> ();
		FIOM_ThemeBundle = new CFileIOManager<mcd_ThemeBundle> ();
	}

	public void SaveThemeBundleFile()
	{
		FIOM_ThemeBundle.SaveFileList (listThemeBundle, mcd_fileNameInfo.fileThemeBundle);
	}
	public void LoadThemeBundleFile()
	{
		if (listThemeBundle == null)
			listThemeBundle = new List<mcd_ThemeBundle> ();

		if (FIOM_ThemeBundle == null)
			FIOM_ThemeBundle = new CFileIOManager<mcd_ThemeBundle> ();

		listThemeBundle.Clear ();
		if (FIOM_ThemeBundle.isExistFile (mcd_fileNameInfo.fileThemeBundle))
		{		
			listThemeBundle = FIOM_ThemeBundle.LoadFileList (mcd_fileNameInfo.fileThemeBundle);
		}
		else
		{
			// Themes are seeded like stories, but with six records numbered 1 to 6.
			for(int i = 0; i < 6; i++)
			{
				mcd_ThemeBundle themeBundleData = new mcd_ThemeBundle ();
				themeBundleData.iIndex = i+1;
				themeBundleData.iDownLoad = 0;
				themeBundleData.iVer = 1;
				listThemeBundle.Add (themeBundleData);
			}

			SaveThemeBundleFile ();
		}
	}

	/// <summary>
	/// Lookup by iIndex, and null when no theme record has that index.
	/// </summary>
	public mcd_ThemeBundle FindTheme(int index)
	{
		if (listThemeBundle == null)
			return null;

		return listThemeBundle.Find (data => data.iIndex == index);
	}
	#endregion

	/// <summary>
	/// 보스 페이스 번들 파일 저장
	/// </summary>
	public void SaveBossFaceBundleFile()
	{
		// Used by LoadBossFaceBundleFile to write the seeded defaults when no file exists yet.
		FIOM_BossFaceBundle.SaveFileList (listBossFaceBundle, mcd_fileNameInfo.fileBossFaceBundle);
	}
	/// <summary>
	/// 보스 페이스 번들 파일 로드
	/// </summary>
	public void LoadBossFaceBundleFile()
	{
		// Same self-initialising load as LoadStoryBundleFile, with six boss face records seeded
		// when the file is missing.
		if (listBossFaceBundle == null)
			listBossFaceBundle = new List<mcd_BossFaceBundle> ();

		if (FIOM_BossFaceBundle == null)
			FIOM_BossFaceBundle = new CFileIOManager<mcd_BossFaceBundle> ();

		listBossFaceBundle.Clear ();
		if (FIOM_BossFaceBundle.isExistFile (mcd_fileNameInfo.fileBossFaceBundle))
		{
			listBossFaceBundle = FIOM_BossFaceBundle.LoadFileList (mcd_fileNameInfo.fileBossFaceBundle);
		}
		else
		{
			for(int i = 0; i < 6; i++)
			{
				mcd_BossFaceBundle bossFaceBundleData = new mcd_BossFaceBundle ();
				bossFaceBundleData.iIndex = i+1;
				bossFaceBundleData.iDownLoad = 0;
				bossFaceBundleData.iVer = 1;
				listBossFaceBundle.Add (bossFaceBundleData);
			}

			SaveBossFaceBundleFile ();
		}
	}	

	/// <summary>
	/// Lookup by iIndex, and null when no boss face record matches.
	/// </summary>
	public mcd_BossFaceBundle FindBossFace(int index)
	{
		if (listBossFaceBundle == null)
			return null;

		return listBossFaceBundle.Find (data => data.iIndex == index);
	}

	#region TitleBundle
	public void SaveTitleBundleFile()
	{
		// Writes the single mcd_titleBundle record with SaveFile, unlike the list-based bundle
		// saves.
		FIOM_TitleBundle.SaveFile (mcd_titleBundle, mcd_fileNameInfo.fileTitleBundle);
	}
	public void LoadTitleBundleFile()
	{
		// listAssetBundle is emptied first. The title record is then read through LoadFileNoMD5,
		// or, with no file, iVer and iDownLoad are reset to 0 on the record already held, which
		// must therefore exist.
		listAssetBundle.Clear ();
		if (FIOM_TitleBundle.isExistFile (mcd_fileNameInfo.fileTitleBundle))
		{
			mcd_titleBundle = FIOM_TitleBundle.LoadFileNoMD5 (mcd_fileNameInfo.fileTitleBundle);
		}
		else
		{
			mcd_titleBundle.iVer = 0;
			mcd_titleBundle.iDownLoad = 0;
		}
	}

	#endregion

	/// <summary>
	/// 캐쉬 데이터 4에서 5 버전으로 파일 구조 변경후 로드 유저 정보정 정보가 key가 소멸되어서
	/// Episode List 관련 정보가 사라지는 문제 해결하기 위한 처리.
	/// </summary>
	void InitCFileManager_Update()
	{
		// Runs only when the encrypted int under the current version key is 1. The PlayerPrefs key
		// one version lower is then deleted (if _nKeyVER were 5, the key ending in 4 would go) and
		// 1 is written back.
		if (CEncPlayerPreData.GetEncInt (_strBaseKey + _nKeyVER, 0) == 1) 
		{
			PlayerPrefs.DeleteKey (_strBaseKey + (_nKeyVER - 1));
			CEncPlayerPreData.SetEncInt (_strBaseKey + _nKeyVER, 1);
		}
	}

	public JSONArray GetUserInfoEpisodeList()
	{
		// Parses the episode list string of the loaded user info, and returns null only when there
		// is no user info.
		if (mcd_userInfo != null)
			return JSONNode.Parse (mcd_userInfo.strEpisodeList).AsArray;

		return null;
	}
}
