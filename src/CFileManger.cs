/*
 * Part of the CFileManger singleton that holds the game's locally cached data: public records and
 * lists for stages, mail, shop, social features and bundle versions, many of them paired with a
 * private CFileIOManager that reads or writes them. The methods here manage bundle version
 * records. Asset bundle entries, keyed by language number, are loaded from a local file; on first
 * run they are seeded with eight regions at version 0 and written back. Snapshot bundle entries
 * are keyed by snapshot number and reloaded whenever the list is empty, while attendance rewards
 * are read by position. The attendance lists have no initializer, so Init_ListAttendItem must run
 * before the attendance methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using LitJson;

public partial class CFileManger : SingletonNotCreate<CFileManger> {

	const int _nBaseVerCode = -1;

	public mcd_FreeEpisode mcd_freeEpisode;

	/// <summary>
	/// Creates a new free-episode record with iFreeEpisode set to 3, replacing any earlier instance
	/// held in mcd_freeEpisode.
	/// </summary>
	void Init_FreeEpisode() {
		mcd_freeEpisode = new mcd_FreeEpisode ();
		mcd_freeEpisode.iFreeEpisode = 3;
	}

	/// <summary>
	/// Attendance rewards in call order. GetListAttendItem and GetCurrentAttendItem index into this
	/// list, so the order of AddListAttendItem calls decides which reward each position returns.
	/// </summary>
	public List<CFileManger.mcd_AttendItem> listAttendItem;
	public List<CFileManger.mcd_AttendItem> listInviteReward;
	public List<CFileManger.mcd_AttendItem> listAttendItemBox;
	/// <summary>
	/// A single reward record that Init_ListAttendItem does not create, so it stays null until it
	/// is assigned.
	/// </summary>
	public CFileManger.mcd_AttendItem m_cFeedRewardItem;
	public List<CFileManger.mcd_AttendItem> listFriendFeedItem;

	/// <summary>
	/// Read and written through _cFileIOCDataCDNSelect, which only InitCDataCDNSelect creates.
	/// SaveCDataCDNSelect writes nothing while this is null.
	/// </summary>
	public CDataCDNSelect m_cDataCDNSelect;
	private CFileIOManager<CDataCDNSelect> _cFileIOCDataCDNSelect;


	/// <summary>
	/// List.Contains and Remove use the type's default equality, so an equal entry is dropped first
	/// and the argument is appended at the end; re-adding an object already present moves it to the
	/// tail. Two different objects with the same iLanguageNum both remain, and FindAssetBundle then
	/// returns the earlier one.
	/// </summary>
	public void AddAssetBundle(mcd_AssetBundle data) {
		if (listAssetBundle.Contains (data)) {
			listAssetBundle.Remove (data);
		}
		listAssetBundle.Add (data);
	}
	/// <summary>
	/// Returns the live list, not a copy. When a saved file exists, LoadAssetBundleFile clears this
	/// object and then assigns a new list, so a reference taken before the reload points at the
	/// emptied old list.
	/// </summary>
	public List<mcd_AssetBundle> GetAssetBundleList() {
		return listAssetBundle;
	}
	/// <summary>
	/// Picks the entry for the player's current language setting. Returns null when the list is
	/// null or empty, or when the main scene manager singleton is not present yet; otherwise it
	/// passes m_stSetup.nLanguage to FindAssetBundle.
	/// </summary>
	public CFileManger.mcd_AssetBundle GetAssetBungle() {
		if (CRule.IsNullOrEmpty (listAssetBundle)) {
			return null;
		}
		if (SingletonNotCreate<CMainSceneManager>.Instance == null) {
			return null;
		}
		int nLanguageNum = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
		return FindAssetBundle (nLanguageNum);
	}
	/// <summary>
	/// Returns the first entry whose iLanguageNum equals the argument. Returns null when no entry
	/// matches or when the list is null or empty.
	/// </summary>
	public CFileManger.mcd_AssetBundle FindAssetBundle(int LanguageNum) {
		if (CRule.IsNullOrEmpty (listAssetBundle)) {
			return null;
		}
		return listAssetBundle.Find ((mcd_AssetBundle data) => {
			return data.iLanguageNum == LanguageNum;
		});
	}
	/// <summary>
	/// The same lookup keyed by the enum. Because of the cast, emLocationInfo.JAPAN finds the
	/// record that LoadAssetBundleFile seeded with (int)emLocationInfo.JAPAN.
	/// </summary>
	public CFileManger.mcd_AssetBundle FindAssetBundle(emLocationInfo type) {
		if (CRule.IsNullOrEmpty (listAssetBundle)) {
			return null;
		}
		return listAssetBundle.Find ((mcd_AssetBundle data) => {
			return data.iLanguageNum == (int)type;
		});
	}
	/// <summary>
	/// Writes the whole list, in its current order, under the asset bundle file name held in the
	/// static mcd_fileNameInfo.
	/// </summary>
	public void SaveAssetBundleFile() {
		FIOM_AssetBundle.SaveFileList(listAssetBundle, mcd_fileNameInfo.fileAssetBundle);
	}
	/// <summary>
	/// Rebuilds the language version list from storage. The list and its IO manager are recreated
	/// if null, then the list is cleared, so entries added through AddAssetBundle since the last
	/// save are lost. If the file exists, the loaded list replaces the field. Otherwise eight
	/// default records are added and saved at once, so the next call takes the file branch.
	/// </summary>
	public void LoadAssetBundleFile() {
		if (listAssetBundle == null) {
			listAssetBundle = new List<mcd_AssetBundle> ();	
		}
		if (FIOM_AssetBundle == null) {
			FIOM_AssetBundle = new CFileIOManager<mcd_AssetBundle> ();
		}
		listAssetBundle.Clear ();

		if (FIOM_AssetBundle.isExistFile (mcd_fileNameInfo.fileAssetBundle)) {
			listAssetBundle = FIOM_AssetBundle.LoadFileList (mcd_fileNameInfo.fileAssetBundle);
		} else {            
			// 한국
			mcd_AssetBundle data_ko = new mcd_AssetBundle ();
			// Each default record has every version field at 0 and both iDownLoad and iActive at
			// 1. Only iLanguageNum differs among the eight blocks that follow, so adding a region
			// means adding one more such block with its emLocationInfo value.
			data_ko.iLanguageNum = (int)emLocationInfo.KOREA;
			data_ko.iFontVer = 0;
			data_ko.iStringVer = 0;
			data_ko.iImageVer = 0;
			data_ko.iSoundVer = 0;
			data_ko.iMapVer = 0;
			data_ko.iEventAlramVer = 0;
			data_ko.iFailVer = 0;
			data_ko.iFeedVer = 0;
			data_ko.iSnapShotVer = 0;
			data_ko.iTreasureVer = 0;
			data_ko.iTitleVer = 0;
			data_ko.iDownLoad = 1;
			data_ko.iActive = 1;
			listAssetBundle.Add (data_ko);

			// 베트남
			mcd_AssetBundle data_vi = new mcd_AssetBundle ();
			data_vi.iLanguageNum = (int)emLocationInfo.VIETNAMESE;
			data_vi.iFontVer = 0;
			data_vi.iStringVer = 0;
			data_vi.iImageVer = 0;
			data_vi.iSoundVer = 0;
			data_vi.iMapVer = 0;
			data_vi.iEventAlramVer = 0;
			data_vi.iFailVer = 0;
			data_vi.iFeedVer = 0;
			data_vi.iSnapShotVer = 0;
			data_vi.iTreasureVer = 0;
			data_vi.iTitleVer = 0;
			data_vi.iDownLoad = 1;
			data_vi.iActive = 1;
			listAssetBundle.Add (data_vi);

			// 인도
			mcd_AssetBundle data_in = new mcd_AssetBundle ();
			data_in.iLanguageNum = (int)emLocationInfo.INDIA;
			data_in.iFontVer = 0;
			data_in.iStringVer = 0;
			data_in.iImageVer = 0;
			data_in.iSoundVer = 0;
			data_in.iMapVer = 0;
			data_in.iEventAlramVer = 0;
			data_in.iFailVer = 0;
			data_in.iFeedVer = 0;
			data_in.iSnapShotVer = 0;
			data_in.iTreasureVer = 0;
			data_in.iTitleVer = 0;
			data_in.iDownLoad = 1;
			data_in.iActive = 1;
			listAssetBundle.Add (data_in);


			// 적도기니
			mcd_AssetBundle data_gn = new mcd_AssetBundle ();
			data_gn.iLanguageNum = (int)emLocationInfo.GUINEAS;
			data_gn.iFontVer = 0;
			data_gn.iStringVer = 0;
			data_gn.iImageVer = 0;
			data_gn.iSoundVer = 0;
			data_gn.iMapVer = 0;
			data_gn.iEventAlramVer = 0;
			data_gn.iFailVer = 0;
			data_gn.iFeedVer = 0;
			data_gn.iSnapShotVer = 0;
			data_gn.iTreasureVer = 0;
			data_gn.iTitleVer = 0;
			data_gn.iDownLoad = 1;
			data_gn.iActive = 1;
			listAssetBundle.Add (data_gn);

			// 유럽
			mcd_AssetBundle data_en = new mcd_AssetBundle ();
			data_en.iLanguageNum = (int)emLocationInfo.EUROPE;
			data_en.iFontVer = 0;
			data_en.iStringVer = 0;
			data_en.iImageVer = 0;
			data_en.iSoundVer = 0;
			data_en.iMapVer = 0;
			data_en.iEventAlramVer = 0;
			data_en.iFailVer = 0;
			data_en.iFeedVer = 0;
			data_en.iSnapShotVer = 0;
			data_en.iTreasureVer = 0;
			data_en.iTitleVer = 0;
			data_en.iDownLoad = 1;
			data_en.iActive = 1;
			listAssetBundle.Add (data_en);


			// 포르토갈
			mcd_AssetBundle data_pt = new mcd_AssetBundle ();
			data_pt.iLanguageNum = (int)emLocationInfo.PORTUGAL;
			data_pt.iFontVer = 0;
			data_pt.iStringVer = 0;
			data_pt.iImageVer = 0;
			data_pt.iSoundVer = 0;
			data_pt.iMapVer = 0;
			data_pt.iEventAlramVer = 0;
			data_pt.iFailVer = 0;
			data_pt.iFeedVer = 0;
			data_pt.iSnapShotVer = 0;
			data_pt.iTreasureVer = 0;
			data_pt.iTitleVer = 0;
			data_pt.iDownLoad = 1;
			data_pt.iActive = 1;
			listAssetBundle.Add (data_pt);

			// 일본
			mcd_AssetBundle data_ja = new mcd_AssetBundle ();
			data_ja.iLanguageNum = (int)emLocationInfo.JAPAN;
			data_ja.iFontVer = 0;
			data_ja.iStringVer = 0;
			data_ja.iImageVer = 0;
			data_ja.iSoundVer = 0;
			data_ja.iMapVer = 0;
			data_ja.iEventAlramVer = 0;
			data_ja.iFailVer = 0;
			data_ja.iFeedVer = 0;
			data_ja.iSnapShotVer = 0;
			data_ja.iTreasureVer = 0;
			data_ja.iTitleVer = 0;
			data_ja.iDownLoad = 1;
			data_ja.iActive = 1;
			listAssetBundle.Add (data_ja);

			//남미
			mcd_AssetBundle data_es = new mcd_AssetBundle ();
			data_es.iLanguageNum = (int)emLocationInfo.SOUTHAMERICA;
			data_es.iFontVer = 0;
			data_es.iStringVer = 0;
			data_es.iImageVer = 0;
			data_es.iSoundVer = 0;
			data_es.iMapVer = 0;
			data_es.iEventAlramVer = 0;
			data_es.iFailVer = 0;
			data_es.iFeedVer = 0;
			data_es.iSnapShotVer = 0;
			data_es.iTreasureVer = 0;
			data_es.iTitleVer = 0;
			data_es.iDownLoad = 1;
			data_es.iActive = 1;
			listAssetBundle.Add (data_es);

			// Saving the seeded list makes later loads read the file and keep whatever versions
			// were saved after this point, rather than reseeding zeros.
			SaveAssetBundleFile ();
		}
	}
	/// <summary>
	/// Replaces both fields with fresh instances and discards any loaded entries. The field
	/// initializers already do the same at construction.
	/// </summary>
	void Init_ListAssetBundle() {
		listAssetBundle = new List<mcd_AssetBundle> ();
		FIOM_AssetBundle = new CFileIOManager<mcd_AssetBundle>();
	}

	public void SaveXLSBundleFile() {
		FIOM_XLSBundle.SaveFile (xlsBundle, mcd_fileNameInfo.fileXLSBundle);

	}

	/// <summary>
	/// When the file exists, the record is read with LoadFileNoMD5. Otherwise an instance is
	/// ensured, iXLSBundleVer is set to 0 and the record is written, so the file exists on the next
	/// call. In that branch any in-memory version is overwritten with 0 before it is saved.
	/// </summary>
	public void LoadXLSBundleFile() {
		if (FIOM_XLSBundle.isExistFile (mcd_fileNameInfo.fileXLSBundle)) {
			xlsBundle = FIOM_XLSBundle.LoadFileNoMD5 (mcd_fileNameInfo.fileXLSBundle);
		} else {
			if (xlsBundle == null) {
				xlsBundle = new mcd_XLSBundle ();
			}
			xlsBundle.iXLSBundleVer = 0;
			FIOM_XLSBundle.SaveFile (xlsBundle, mcd_fileNameInfo.fileXLSBundle);
		}
	}

	/// <summary>
	/// Every entry with the same iSnapShotNumber is removed before the argument is appended.
	/// Example: with entries 1, 2 and 3, adding a new bundle numbered 2 leaves 1, 3, 2. On an empty
	/// list ExistSnapShotBundle returns false, so no defaults are loaded before the add.
	/// </summary>
	public void AddSnapShotBundle(mcd_SnapshotBundle bundle) {
		if (ExistSnapShotBundle (bundle.iSnapShotNumber)) {
			RemoveSnapShotBundle (bundle.iSnapShotNumber);
		}
		listSnapshotBundle.Add (bundle);
	}
	/// <summary>
	/// A pure check: unlike Remove and Find, it returns false on a null or empty list instead of
	/// loading defaults.
	/// </summary>
	public bool ExistSnapShotBundle(int num) {
		if (CRule.IsNullOrEmpty (listSnapshotBundle)) {
			return false;
		}
		return listSnapshotBundle.Exists ((mcd_SnapshotBundle data) => {
			return data.iSnapShotNumber == num;
		});
	}
	/// <summary>
	/// On a null or empty list it first calls LoadSnapShotBundleData, which reads the file or seeds
	/// numbers 1 to 3. Removing number 2 from an empty list with no file therefore leaves entries 1
	/// and 3.
	/// </summary>
	public void RemoveSnapShotBundle(int num) {
		if(CRule.IsNullOrEmpty(listSnapshotBundle)) {
			LoadSnapShotBundleData();
		}
		listSnapshotBundle.RemoveAll((mcd_SnapshotBundle data)=>{
			return data.iSnapShotNumber == num;
		});
	}
	/// <summary>
	/// Uses the same lazy load as RemoveSnapShotBundle, then returns the first entry with the
	/// number, or null. With an empty list and no file, asking for 2 returns the seeded record with
	/// iBundleVer 0.
	/// </summary>
	public mcd_SnapshotBundle FindSnapShotBundle(int number) {
		if (CRule.IsNullOrEmpty (listSnapshotBundle)) {
			LoadSnapShotBundleData ();
		}
		return listSnapshotBundle.Find ((mcd_SnapshotBundle data)=>{
			return data.iSnapShotNumber == number;
		});
	}
	/// <summary>
	/// Reads the literal file name "SnapShotBundleData" through a new IO manager on each call, and
	/// replaces the list when the file exists. If the result is empty, entries numbered 1, 2 and 3
	/// with iBundleVer 0 are added. These defaults are not saved, unlike the asset bundle defaults.
	/// </summary>
	public void LoadSnapShotBundleData() {
		CFileIOManager<mcd_SnapshotBundle> cFileIO = new CFileIOManager<mcd_SnapshotBundle> ();
		if (cFileIO.isExistFile ("SnapShotBundleData")) {
			listSnapshotBundle = cFileIO.LoadFileList ("SnapShotBundleData");
		}
		if (CRule.IsNullOrEmpty (listSnapshotBundle)) {
			mcd_SnapshotBundle bundle1 = new mcd_SnapshotBundle ();
			bundle1.iSnapShotNumber = 1;
			bundle1.iBundleVer = 0 ;
			listSnapshotBundle.Add (bundle1);
			mcd_SnapshotBundle bundle2 = new mcd_SnapshotBundle ();
			bundle2.iSnapShotNumber = 2;
			bundle2.iBundleVer = 0;
			listSnapshotBundle.Add (bundle2);
			mcd_SnapshotBundle bundle3 = new mcd_SnapshotBundle ();
			bundle3.iSnapShotNumber = 3;
			bundle3.iBundleVer = 0;
			listSnapshotBundle.Add (bundle3);
		}

		// The per-snapshot version array is built only once. It is sized m_nSnapShotTotalCount + 1
		// so emSnapShotNum values can index it directly; a total of 10 gives indexes 0 through 10.
		// Magnet1_1 and Helmet1_1 start at 1, and every other slot stays 0.
		if (Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion == null) {
			Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion = new int[Singleton<MyInfo>.Instance.m_nSnapShotTotalCount+1];
			Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[(int)emSnapShotNum.Potion1_1] = 0;
			Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[(int)emSnapShotNum.Magnet1_1] = 1;
			Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[(int)emSnapShotNum.Helmet1_1] = 1;
		}
	}

	/// <summary>
	/// Appends without a duplicate check, so the same item added twice occupies two positions.
	/// </summary>
	public void AddListAttendItem(CFileManger.mcd_AttendItem data) {
		listAttendItem.Add (data);
	}
	/// <summary>
	/// An index equal to or past Count yields null; for example, index 7 on a seven-item list
	/// returns null.
	/// </summary>
	public CFileManger.mcd_AttendItem GetListAttendItem(int nIndex) {
		if (nIndex < listAttendItem.Count) {
			return listAttendItem [nIndex];
		}
		return null;
	}
	/// <summary>
	/// Maps the 1-based attendance count to a 0-based index: a count of 3 returns
	/// listAttendItem[2]. A count of 0 gives -1, which returns null when CRule.OutOfRange reports
	/// it outside the list.
	/// </summary>
	public CFileManger.mcd_AttendItem GetCurrentAttendItem() {
		int nIndex = SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount - 1;
		if (CRule.OutOfRange (nIndex, listAttendItem)) {
			return null;
		}
		return listAttendItem [nIndex];
	}
	/// <summary>
	/// Creates the four reward lists empty and leaves m_cFeedRewardItem as it is.
	/// </summary>
	void Init_ListAttendItem() {
		listAttendItem = new List<mcd_AttendItem> ();
		listInviteReward = new List<mcd_AttendItem> ();
		listAttendItemBox = new List<mcd_AttendItem> ();
		listFriendFeedItem = new List<mcd_AttendItem> ();

	}

	#region COMMON DATA CDN
	/// <summary>
	/// The IO manager is created before LoadCDataCDNSelect runs, and SaveCDataCDNSelect
	/// dereferences it, so this method has to run before either of them.
	/// </summary>
	void InitCDataCDNSelect(){
		this._cFileIOCDataCDNSelect = new CFileIOManager<CFileManger.CDataCDNSelect> ();
		LoadCDataCDNSelect ();
	}

	/// <summary>
	/// A null record skips the write, so a previously saved file is left as it was.
	/// </summary>
	public void SaveCDataCDNSelect(){
		if (this.m_cDataCDNSelect != null) {
			this._cFileIOCDataCDNSelect.SaveFile (this.m_cDataCDNSelect, CFileManger.mcd_fileNameInfo.fileDataCDNSelect);
		}
	}
	#endregion

	#region COMMON_DEFINESTAGEINFO
	public mcd_DefineStageInfo mcd_defineStageInfo;
	private CFileIOManager<CFileManger.mcd_DefineStageInfo> FIOM_defineStageInfo;
	#endregion

	#region COMMON_STAGEINFO
	public mcd_EpisodeInfo mcd_episodeInfo;
	private CFileIOManager<CFileManger.mcd_EpisodeInfo> FIOM_EpisodeInfo; 
	private int _nSelectBox=0;
	#endregion


	#region COMMON_LOCALPUSH
	public mcd_LocalPush mcd_localPush;
	public List<mcd_LocalPush> listLocalPush;
	private CFileIOManager<CFileManger.mcd_LocalPush> FIOM_LocalPush;
	#endregion

	#region COMMON_MAIL
	public List<mcd_Mail> listRequestMail;
	public List<mcd_Mail> listGiftMail;
	#endregion

	#region COMMON_OPENGRAPH

	public mcd_OpenGraphLink mcd_openGraphLink;
	public mcd_OpenGraphLevelClear mcd_openGraphLevelClear;
	public mcd_OpenGraphMaxScore mcd_openGraphMaxScore;
	public List<mcd_OpenGraphEpisodeOpen> listOpenGraphEpisodeOpen;
	public List<mcd_OpenGraphEpisodeClear> listOpenGraphEpisodeClear;
	public mcd_OpenGraphLevelCleared mcd_openGraphLevelCleared;
	public List<mcd_OpenGraphFriendFeed> listOpenGraphFriendFeed;

	#endregion


	#region COMMON_FACEBOOKIMAGE

	public mcd_FacebookImage mcd_facebookPage;                // 활동창에 올라가는 이미지

	public mcd_FacebookImage mcd_facebookImage;               // 옵션화면에 페이스북에 올라가는 이미지

	public mcd_FacebookImage mcd_facebookLevelBoast;          // 올스테이지 클리어 자랑 이미지

	public mcd_FacebookImage mcd_facebookScoreBoast;          // 스코어 자랑 이미지

	public mcd_FacebookImage mcd_facebookEpisodeBoast;        // 에피소드 자랑 이미지

	public List<mcd_FacebookImage> listfacebookScoreBoast;    // 게임 씬 자랑 이미지

	public List<mcd_FacebookImage> listfacebookEpisodeOpen;   // 에피소드 오픈 자랑 이미지


	#endregion


	#region COMMON_PURCHASEITEM
	public mcd_PurchaseItem mcd_purchaseItem;
	private CFileIOManager<CFileManger.mcd_PurchaseItem> FIOM_PurchaseItem;
	#endregion

	#region COMMON_SNS
	public mcd_SNS mcd_SNSTemp;
	public List<mcd_SNS> listSNS;
	private CFileIOManager<CFileManger.mcd_SNS> FIOM_SNS;
	#endregion

	#region COMMON_SENDBUYITEM
	public List<CFileManger.mcd_SendBuyItem> listSendBuyItem;
	public CFileManger.mcd_SendBuyItem mcd_sendBuyItem;
	private CFileIOManager<CFileManger.mcd_SendBuyItem> FIOM_SendBuyItem;
	#endregion


	#region COMMON_STAGEINFOFRIEND
	public mcd_StageBundle stageBundle;

	public List<mcd_StageInfoFriend> listStageInfoFriend;
	/// <summary>
	/// Static, so one list is shared by every instance and outlives any single singleton object,
	/// unlike listStageInfoFriend above.
	/// </summary>
	public static List<mcd_StageInfoFriend> listStageInfoFriendGlobal;
	#endregion

	#region COMMON_STAGEINFO

	public mcd_StageInfo mcd_stageInfo;
	private CFileIOManager<CFileManger.mcd_StageInfo> FIOM_StageInfo; 

	#endregion


	#region COMMON_STAGEMAPINFO


	public List<mcd_StageMapInfoNew> listStageMapInfo;
	private CFileIOManager<CFileManger.mcd_StageMapInfoNew> FIOM_StageMapInfo; 

	public List<mcd_StageMapInfo> listStageMapInfoBefore;
	private CFileIOManager<CFileManger.mcd_StageMapInfo> FIOM_StageMapInfoBefore; 

	#endregion


	#region COMMON_STAGEPLAY

	public mcd_StagePlay mcd_stagePlay;
	private CFileIOManager<CFileManger.mcd_StagePlay> FIOM_StagePlay;

	#endregion

	#region COMMON_STOREDATE

	public mcd_StoreData mcd_storeData;
	public List<mcd_StoreData> listStoreData;
	private CFileIOManager<CFileManger.mcd_StoreData> FIOM_StorData;

	#endregion

	#region COMMON_EPDATA

	public mcd_EpData mcd_epData;
	public List<mcd_EpData> listEpData;
	private CFileIOManager<CFileManger.mcd_EpData> FIOM_EpData;

	#endregion

	#region COMMON_FAILREWARD

	public mcd_FailRewardInfo mcd_failRewardInfo;
	public List<mcd_FailRewardInfo> listFailRewardInfo;
	private CFileIOManager<CFileManger.mcd_FailRewardInfo> FIOM_FailRewardInfo;

	#endregion

	#region USERINFO
	/// <summary>
	/// Static mcd_UserInfoNew and mcd_UserInfo records are held side by side, each with its own
	/// static IO manager shared by every instance.
	/// </summary>
	public static mcd_UserInfoNew mcd_userInfo;
	static CFileIOManager<mcd_UserInfoNew> FIOM_UserInfo;

	public static mcd_UserInfo mcd_userInfoBefore;
	static CFileIOManager<mcd_UserInfo> FIOM_UserInfoBefore;

	#endregion

	#region TEMPFILEDATA
	public static bool m_bFileSaveLoadLock = false;

	#endregion

	#region Version

	public int _ReceiveVersion = 0;
	public int _TotalStageNum = 0;
	#endregion

	#region FILEPATH
	/// <summary>
	/// A static file-name holder shared across instances. The asset bundle, spreadsheet bundle and
	/// CDN select save and load methods read their file names from it.
	/// </summary>
	public static mcd_FileNameInfo mcd_fileNameInfo;
	#endregion

	#region CDNINFO
	public mcd_CdnInfo mcd_cdnInfo;
	private CFileIOManager<CFileManger.mcd_CdnInfo> FIOM_CdnInfo;

	#endregion

	#region ITEMMOVE
	public mcd_ItemMoveInfo mcd_itemmoveInfo;
	private CFileIOManager<CFileManger.mcd_ItemMoveInfo> FIOM_ItemMoveInfo;


	#endregion

	#region ITEMINFO
	public List<mcd_ItemInfo> listItemInfo;
	private CFileIOManager<CFileManger.mcd_ItemInfo> FIOM_ItemInfo;

	#endregion

	#region ShopInfo
	public List<mcd_ShopInfo> listShopRubyInfo;
	public List<mcd_ShopInfo> listShopGoldInfo;
	public List<mcd_ShopInfo> listShopHeartInfo;	
	private CFileIOManager<CFileManger.mcd_ShopInfo> FIOM_ShopRubyInfo;
	private CFileIOManager<CFileManger.mcd_ShopInfo> FIOM_ShopGoldInfo;
	private CFileIOManager<CFileManger.mcd_ShopInfo> FIOM_ShopHeartInfo;
	#endregion

	#region CDataLobby
	public List<mcd_OpenEventInfo> listOpenEventInfo;
	public List<mcd_ShopEventInfo> listShopEventInfo;
	public List<mcd_BoastRewardInfo> ListBoastRewardInfo;
	#endregion

	#region Facebook
	public mcd_FacebookUserInfo mcd_MyFacebookInfo;
	private CFileIOManager<CFileManger.mcd_FacebookUserInfo> FIOM_MyFacebookInfo;

	public List<mcd_FacebookUserInfo> ListFacebookPlayedFriendInfo;
	private CFileIOManager<CFileManger.mcd_FacebookUserInfo> FIOM_ListFacebookPlayedFriendInfo;
	public List<mcd_FacebookUserInfo> ListFacebookUnPlayedFriendInfo;
	private CFileIOManager<CFileManger.mcd_FacebookUserInfo> FIOM_ListFacebookUnPlayedFriendInfo;
	public List<mcd_FacebookUserInfo> ListFacebookTagFriendInfo;
	private CFileIOManager<CFileManger.mcd_FacebookUserInfo> FIOM_ListFacebookTagFriendInfo;
	public bool m_bFinishStart = false;

	public List<mcd_FacebookUserInfo> ListFacebookFriendRankingInfo;
	public List<mcd_FacebookUserInfo> ListFacebookGameRankingInfo;
	#endregion

	#region AI
	public CDataAI m_cDataAI;
	private CFileIOManager<CDataAI> _cFileIOCDataAI;
	#endregion

	#region CDataGameInfo_StagePerGold
	public CDataGameInfo_StagePerGold m_cDataGameInfo_stagePerGold;
	private CFileIOManager<CDataGameInfo_StagePerGold> _cFileIOCDataGameInfo_stagePerGold;
	#endregion

	#region CDataScore
	/// <summary>
	/// HideInInspector keeps these public fields out of the Unity inspector while leaving them
	/// accessible to other scripts.
	/// </summary>
	[HideInInspector]
	public long m_lDisPlayGold = 0;

	#endregion
	#region CDataScoreNew
	// 로그화 하기 위해 FIFO LIFO를 list로 구현
	public mcd_newGameResult mcd_gameResultnew;
	public List<mcd_newGameResult> listGameResultnew;
	private CFileIOManager<CFileManger.mcd_newGameResult> FIOM_GameResult;
	#endregion CDataScoreNew

	public List<mcd_KakaoAchievement> m_ListKakaoAchievementDaily;	// 일일 미션
	public List<mcd_KakaoAchievement> m_ListKakaoAchievementMain;		// 일반 업적
	public mcd_KakaoBonusAchievement m_KakaoBonusAchievement;		// 자랑하기 업적
	public float m_fAchievementTime; // 업적 완료 시간
		
	public List<mcd_KakaoEventGood> ListKakaoEventGoodInfo;

	public int m_nPackageDay;		// 패키지 남은 기간
	public int m_nItemRewardType;	// 아이템 랜덤으로 보상
	public int m_nItemAllCount;		// 아이템 전체 보상

	public List<mcd_KakaoPackageItem> ListKakaoPackageItemInfo;
	public List<mcd_KakaoPackageItem> ListUpdateRewardItemInfo;	// 신규유저 업데이트 보상

	[HideInInspector]
	public string m_StrResultAchievementDesc = string.Empty;

	public List<mcd_InfinityDownInfo> listInfinityDownInfo;
	public List<mcd_InfinityUpInfo> listInfinityUpInfo;
	public List<mcd_InfinityBossInfo> listInfinityBossInfo;

	[HideInInspector]
	public long m_lIndunScore = 0;
	[HideInInspector]
	public long m_lPrevIndunScore = 0;
	[HideInInspector]
	public long m_lAllScore = 0;
	[HideInInspector]
	public long m_lIndunSecond = 0;
	[HideInInspector]
	public int m_nIndunPlayCount;	
	/// <summary>
	/// Starts at 5, while the neighbouring counters and scores start at 0.
	/// </summary>
	[HideInInspector]
	public int m_nIndunOpenStage = 5;
	[HideInInspector]
	public string m_StrUseItem = string.Empty;
	[HideInInspector]
	public bool m_bAfterClosePopupOpenInfinity = false;
	[HideInInspector]
	public int m_nIndunUnlimited = 0;
	[HideInInspector]
	public float m_fIndunComboTime = 0f;
	[HideInInspector]
	public int m_nItemSlot1 = 0;
	[HideInInspector]
	public int m_nItemSlot2 = 0;
	[HideInInspector]
	public int m_nItemSlot3 = 0;
	[HideInInspector]
	public int m_nItemSlot4 = 0;
	[HideInInspector]
	public int m_nEquipItemCount = 0;
	[HideInInspector]
	public bool m_bIndunBossPopup = false;
	
	#region KakaoInfo
	public mcd_KakaoUserInfo mcd_MyKakaoInfo;
	public List<mcd_KakaoUserInfo> ListKakaoPlayedFriendInfo;
	public List<mcd_KakaoUserInfo> ListKakaoUnPlayedFriendInfo;

	public List<mcd_KakaoUserInfo> ListKakaoFriendRankingInfo;
	public List<mcd_KakaoUserInfo> ListKakaoGameRankingInfo;

	public mcd_KakaoMyRankingInfo mcd_MyKakaoRankingInfo;
	public mcd_KakaoMyRankingInfo mcd_MyFacebookRankingInfo;

	public List<mcd_GradeInfo> ListGradeInfo;

	#endregion

	#region COMMON_EFFECTINFO
		/// <summary>
		/// Created at declaration, so both lists exist before any Init_ method runs.
		/// _listEventRewardItem is private to this class.
		/// </summary>
		private List<CFileManger.mcd_EventRewardItem> _listEventRewardItem = new List<CFileManger.mcd_EventRewardItem>();
		public List<CFileManger.mcd_RewardItem> m_ListRewardItem = new List<CFileManger.mcd_RewardItem>();
	#endregion

	/// <summary>
	/// ResourcePath ends with a slash, so a file name can be appended to it directly.
	/// </summary>
	public string ex =".dat";
	string ResourcePath = "StageDatas/";

	#region StageData_Reources
	/// <summary>
	/// Static and not const, so these names are shared by every instance and can be changed at
	/// runtime.
	/// </summary>
	public static string fileStageInfo = "fStageInfo1K";
	public static string fileStagePlay = "fStagePlay1K";


	private CFileIOManager<TextAsset> FIOM_StageTextAsset = new CFileIOManager<TextAsset>();
	private TextAsset textAsset_StageInfo = new TextAsset ();
	private TextAsset textAsset_StagePlay= new TextAsset ();
	#endregion
	#region STORY
	/// <summary>
	/// From here on, each bundle list is created at declaration together with its IO manager, so
	/// these lists are not null after construction.
	/// </summary>
	public List<CFileManger.mcd_StoryBundle> listStoryBundle = new List<mcd_StoryBundle>();
	private CFileIOManager<CFileManger.mcd_StoryBundle> FIOM_StoryBundle = new CFileIOManager<mcd_StoryBundle>();


	#endregion
	#region THEME
	public List<CFileManger.mcd_ThemeBundle> listThemeBundle = new List<mcd_ThemeBundle>();
	private CFileIOManager<CFileManger.mcd_ThemeBundle> FIOM_ThemeBundle = new CFileIOManager<mcd_ThemeBundle>();
	#endregion
	#region BOSS
	public List<CFileManger.mcd_BossFaceBundle> listBossFaceBundle = new List<mcd_BossFaceBundle>();
	private CFileIOManager<CFileManger.mcd_BossFaceBundle> FIOM_BossFaceBundle = new CFileIOManager<mcd_BossFaceBundle>();
	#endregion
	#region TITLE
	/// <summary>
	/// A single title record rather than a list, created at declaration.
	/// </summary>
	public mcd_TitleBundle mcd_titleBundle = new mcd_TitleBundle ();
	private CFileIOManager<CFileManger.mcd_TitleBundle> FIOM_TitleBundle = new CFileIOManager<mcd_TitleBundle>();
	#endregion

	#region ASSETBUNDLE
	/// <summary>
	/// The list that LoadAssetBundleFile clears and refills. Because it already exists at
	/// construction, the null checks in that method only take effect after the field has been set
	/// to null.
	/// </summary>
	public List<CFileManger.mcd_AssetBundle> listAssetBundle = new List<mcd_AssetBundle>();
	private CFileIOManager<CFileManger.mcd_AssetBundle> FIOM_AssetBundle = new CFileIOManager<mcd_AssetBundle>();
	#endregion
	#region XLSBUNDLE
	public mcd_XLSBundle xlsBundle = new mcd_XLSBundle();
	private CFileIOManager<CFileManger.mcd_XLSBundle> FIOM_XLSBundle = new CFileIOManager<mcd_XLSBundle>();
	#endregion
	#region SNAPSHOTBUNDLE
	/// <summary>
	/// Has no IO manager field of its own; LoadSnapShotBundleData builds a new manager on each
	/// call.
	/// </summary>
	public List<CFileManger.mcd_SnapshotBundle> listSnapshotBundle = new List<mcd_SnapshotBundle>();
	#endregion

	#region CHARACTER
	public List<mcd_CharacterBundle> listCharacterBundle = new List<mcd_CharacterBundle>();
	private CFileIOManager<CFileManger.mcd_CharacterBundle> FIOM_CharacterBundle = new CFileIOManager<mcd_CharacterBundle>();

	public List<mcd_CharacterListSlot> listCharacterListSlot = new List<mcd_CharacterListSlot>();
	private CFileIOManager<CFileManger.mcd_CharacterListSlot> FIOM_CharacterListSlot = new CFileIOManager<mcd_CharacterListSlot>();
	#endregion

	#region COSTUME
	public List<mcd_CostumeSlot> listCostumeSlot = new List<mcd_CostumeSlot>();
	private CFileIOManager<CFileManger.mcd_CostumeSlot> FIOM_CostumeSlot = new CFileIOManager<mcd_CostumeSlot>();

	public List<mcd_CostumeData> listCostumeData = new List<mcd_CostumeData>();
	private CFileIOManager<CFileManger.mcd_CostumeData> FIOM_CostumeData = new CFileIOManager<mcd_CostumeData>();
	#endregion

	#region BACKUP
	string _strBaseKey = "firstDataSet";
	int _nKeyVER = 1;
	#endregion 

	#region INDUN_PUBLIC
	public List<int> _StageIndex = new List<int>();
	#endregion
}
