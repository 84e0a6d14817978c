/*
 * Keeps records of game events in memory, one nested record type per kind of event (login,
 * purchases, play start and end, gifts, tutorial steps and so on), each held in a public list or,
 * for Join and FirstOpen, a single instance. Every record keeps its values only as private strings
 * produced by CEnc.Encrypt. Paired string and int properties read them back through CEnc.Decrypt,
 * returning "0" or 0, or -1 for a few index fields, when nothing was stored. Start must run before
 * anything touches the records, because it creates every list, every CFileIOManager and the
 * mcd_LogFileNameInfo that supplies file names. The ItemLottery and HeartRequest save and load
 * methods pass their lists to CFileIOManager; loading replaces the list object and falls back to a
 * new empty list when nothing comes back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The public lists and single records are null until Start runs, so code that records an event
/// must reach this instance after Start, or its first Add throws NullReferenceException. Callers
/// add records straight to the public lists; this class has no add or clear method of its own.
/// </summary>
public class CLogFileManager : SingletonNotCreate<CLogFileManager>
{
	/// <summary>
	/// Created in Start and read only by the ItemLottery and HeartRequest save and load methods.
	/// The field name differs from its type name, mcd_LogFileNameInfo, only in the case of one
	/// letter, so check which one is meant when searching.
	/// </summary>
	public mcd_LogFileNameInfo mcd_LogfileNameInfo;

	// 스냅샷 공유 종류 (CLoginManager의 m_nOpenGraphType 번호와 같다); the order is a guess
	public enum emSnapshotOpengraphSendType
	{
		/// <summary>
		/// Members run from 0 to 5 with no gaps, so any int in that range casts to a named member.
		/// Any other int casts to an unnamed value that Enum.IsDefined rejects.
		/// </summary>
		FirstCrownScore = 0,
		FriendFeed = 1,
		StageClear = 2,
		NewEpisode = 3,
		EpisodeClear = 4,
		AllResultSnapshot = 5,
	}

	// 자랑하기 공유 종류 (emBoastType 번호와 같다); the numbers are a guess
	public enum emOpengraphSendType
	{
		/// <summary>
		/// No member has the value 0, so default(emOpengraphSendType), or a cast from an int that
		/// reads 0, gives an unnamed value. Check with Enum.IsDefined before switching on a stored
		/// number.
		/// </summary>
		UpdateScoreOpengraph = 1,
		UpdateLevelOpengraph = 2,
		UpdateNewEpisodeOpengraph = 3,
	}

	// 뽑기 종류 (피드 보상은 서버의 feedType을 쓴다); the number is a guess
	public enum emLotteryType
	{
		/// <summary>
		/// This is the only member, so any other number cast to this enum has no name, and a switch
		/// over the enum needs a default branch.
		/// </summary>
		LotteryGirl = 0,
	}

	// 0. Join
	[System.Serializable]
	public class mcd_JoinInfo
	{
		/// <summary>
		/// Join data is kept as one instance, mcd_joinInfo, rather than a list, and no
		/// CFileIOManager is declared for it. Each public property works over the private field
		/// below it: the setter stores CEnc.Encrypt(name, value, false), and the getter returns "0"
		/// for a null or empty field or otherwise CEnc.Decrypt with the same name literal. The
		/// literal is a plain string, so renaming the field does not change it; keep getter and
		/// setter literals identical when editing.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time = "-1";
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		/// <summary>
		/// Shares the Login_OS field with strLogin_OS, so whichever setter ran last decides what
		/// both getters read. The int setter calls the CEnc.Encrypt overload that takes an int. The
		/// getter runs int.Parse on the decrypted text, which throws FormatException if strLogin_OS
		/// was last set to text such as "ios", and OverflowException for digits beyond the int
		/// range.
		/// </summary>
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		/// <summary>
		/// There is only a string view, with no int twin, so an id of any format can be stored
		/// without parsing. An unset id reads as "0", which callers cannot tell apart from an id
		/// that really is "0".
		/// </summary>
		public string strUserId {get{if(string.IsNullOrEmpty(_UserId)) return "0"; return CEnc.Decrypt("_UserId", _UserId, false);}set{_UserId = CEnc.Encrypt("_UserId", value, false);}}
		private string _UserId;
	}
	/// <summary>
	/// Null before Start; Init_JoinInfo assigns a new empty instance, replacing any object assigned
	/// earlier, so every property then reads "0" or 0 until set.
	/// </summary>
	public mcd_JoinInfo mcd_joinInfo;

	// 1. Login
	[System.Serializable]
	public class mcd_LoginInfo
	{
		/// <summary>
		/// Login records hold balances and progress alongside the device fields: Heart, Gold, Ruby,
		/// episode, current and maximum stage, user type, three crown counts and the character
		/// index. They are kept in listLoginInfo, and no CFileIOManager field is declared for this
		/// type.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strLogin_Type {get{if(string.IsNullOrEmpty(Login_Type)) return "0"; return CEnc.Decrypt("Login_Type", Login_Type, false);}set{Login_Type = CEnc.Encrypt("Login_Type", value, false);}}
		public int iLogin_Type {get{if(string.IsNullOrEmpty(Login_Type)) return 0; return int.Parse(CEnc.Decrypt("Login_Type", Login_Type, false));}set{Login_Type = CEnc.Encrypt("Login_Type", value, false);}}
		private string Login_Type;
		public string strHeart {get{if(string.IsNullOrEmpty(_Heart)) return "0"; return CEnc.Decrypt("_Heart", _Heart, false);}set{_Heart = CEnc.Encrypt("_Heart", value, false);}}
		/// <summary>
		/// Heart, Gold and Ruby here share their names with the LogoutInfo fields, but they are
		/// separate fields of separate records. Setting iHeart on a login record does not touch any
		/// logout record, and the reverse holds too.
		/// </summary>
		public int iHeart {get{if(string.IsNullOrEmpty(_Heart)) return 0; return int.Parse(CEnc.Decrypt("_Heart", _Heart, false));}set{_Heart = CEnc.Encrypt("_Heart", value, false);}}
		private string _Heart;
		public string strGold {get{if(string.IsNullOrEmpty(_Gold)) return "0"; return CEnc.Decrypt("_Gold", _Gold, false);}set{_Gold = CEnc.Encrypt("_Gold", value, false);}}
		public int iGold {get{if(string.IsNullOrEmpty(_Gold)) return 0; return int.Parse(CEnc.Decrypt("_Gold", _Gold, false));}set{_Gold = CEnc.Encrypt("_Gold", value, false);}}
		private string _Gold;
		public string strRuby {get{if(string.IsNullOrEmpty(_Ruby)) return "0"; return CEnc.Decrypt("_Ruby", _Ruby, false);}set{_Ruby = CEnc.Encrypt("_Ruby", value, false);}}
		public int iRuby {get{if(string.IsNullOrEmpty(_Ruby)) return 0; return int.Parse(CEnc.Decrypt("_Ruby", _Ruby, false));}set{_Ruby = CEnc.Encrypt("_Ruby", value, false);}}
		private string _Ruby;
		public string strEpisodeNum {get{if(string.IsNullOrEmpty(_EpisodeNum)) return "0"; return CEnc.Decrypt("_EpisodeNum", _EpisodeNum, false);}set{_EpisodeNum = CEnc.Encrypt("_EpisodeNum", value, false);}}
		public int iEpisodeNum {get{if(string.IsNullOrEmpty(_EpisodeNum)) return 0; return int.Parse(CEnc.Decrypt("_EpisodeNum", _EpisodeNum, false));}set{_EpisodeNum = CEnc.Encrypt("_EpisodeNum", value, false);}}
		private string _EpisodeNum;
		/// <summary>
		/// Current and maximum stage are stored separately, and nothing here checks that
		/// iCurrentStage is at most iMaxStage. Each getter simply parses whatever was last written
		/// to its own field, so 12 and 9 would both be returned as stored.
		/// </summary>
		public string strCurrentStage {get{if(string.IsNullOrEmpty(_CurrentStage)) return "0"; return CEnc.Decrypt("_CurrentStage", _CurrentStage, false);}set{_CurrentStage = CEnc.Encrypt("_CurrentStage", value, false);}}
		public int iCurrentStage {get{if(string.IsNullOrEmpty(_CurrentStage)) return 0; return int.Parse(CEnc.Decrypt("_CurrentStage", _CurrentStage, false));}set{_CurrentStage = CEnc.Encrypt("_CurrentStage", value, false);}}
		private string _CurrentStage;
		public string strMaxStage {get{if(string.IsNullOrEmpty(_MaxStage)) return "0"; return CEnc.Decrypt("_MaxStage", _MaxStage, false);}set{_MaxStage = CEnc.Encrypt("_MaxStage", value, false);}}
		public int iMaxStage {get{if(string.IsNullOrEmpty(_MaxStage)) return 0; return int.Parse(CEnc.Decrypt("_MaxStage", _MaxStage, false));}set{_MaxStage = CEnc.Encrypt("_MaxStage", value, false);}}
		private string _MaxStage;
		/// <summary>
		/// Only a string view exists, so the user type is never parsed; any text can be stored
		/// without a FormatException risk from int.Parse.
		/// </summary>
		public string strUserType {get{if(string.IsNullOrEmpty(_UserType)) return "0"; return CEnc.Decrypt("_UserType", _UserType, false);}set{_UserType = CEnc.Encrypt("_UserType", value, false);}}
		private string _UserType;
		public string strCrownGold {get{if(string.IsNullOrEmpty(_CrownGold)) return "0"; return CEnc.Decrypt("_CrownGold", _CrownGold, false);}set{_CrownGold = CEnc.Encrypt("_CrownGold", value, false);}}
		/// <summary>
		/// The three crown counts are independent fields with no stored total, so a caller who
		/// needs one must add iCrownGold, iCrownSilver and iCrownBronze itself; for example 3, 2
		/// and 1 give 6. Any of them left unset adds 0.
		/// </summary>
		public int iCrownGold {get{if(string.IsNullOrEmpty(_CrownGold)) return 0; return int.Parse(CEnc.Decrypt("_CrownGold", _CrownGold, false));}set{_CrownGold = CEnc.Encrypt("_CrownGold", value, false);}}
		private string _CrownGold;
		public string strCrownSilver {get{if(string.IsNullOrEmpty(_CrownSilver)) return "0"; return CEnc.Decrypt("_CrownSilver", _CrownSilver, false);}set{_CrownSilver = CEnc.Encrypt("_CrownSilver", value, false);}}
		public int iCrownSilver {get{if(string.IsNullOrEmpty(_CrownSilver)) return 0; return int.Parse(CEnc.Decrypt("_CrownSilver", _CrownSilver, false));}set{_CrownSilver = CEnc.Encrypt("_CrownSilver", value, false);}}
		private string _CrownSilver;
		public string strCrownBronze {get{if(string.IsNullOrEmpty(_CrownBronze)) return "0"; return CEnc.Decrypt("_CrownBronze", _CrownBronze, false);}set{_CrownBronze = CEnc.Encrypt("_CrownBronze", value, false);}}
		public int iCrownBronze {get{if(string.IsNullOrEmpty(_CrownBronze)) return 0; return int.Parse(CEnc.Decrypt("_CrownBronze", _CrownBronze, false));}set{_CrownBronze = CEnc.Encrypt("_CrownBronze", value, false);}}
		private string _CrownBronze;
		/// <summary>
		/// Unlike every other getter in this record, this one tests only for null. An empty stored
		/// string is not treated as unset: it is passed to CEnc.Decrypt, and iCharacterIdx then
		/// parses whatever comes back. A field that was never assigned is null and reads "0" or 0.
		/// </summary>
		public string strCharacterIdx {get{if(_CharacterIdx == null) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(_CharacterIdx == null) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	/// <summary>
	/// Init_LoginInfo creates this list empty. It is the only list in this class without a matching
	/// FIOM_ field.
	/// </summary>
	public List<mcd_LoginInfo> listLoginInfo;

	// 2. Logout
	[System.Serializable]
	public class mcd_LogoutInfo
	{
		/// <summary>
		/// Logout records repeat the device fields and add Heart, Gold and Ruby, each with a string
		/// and an int view over one encrypted field. For example, a new record with nothing set
		/// reads strGold as "0" and iGold as 0 without calling CEnc at all, because the empty check
		/// runs first.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strHeart {get{if(string.IsNullOrEmpty(_Heart)) return "0"; return CEnc.Decrypt("_Heart", _Heart, false);}set{_Heart = CEnc.Encrypt("_Heart", value, false);}}
		public int iHeart {get{if(string.IsNullOrEmpty(_Heart)) return 0; return int.Parse(CEnc.Decrypt("_Heart", _Heart, false));}set{_Heart = CEnc.Encrypt("_Heart", value, false);}}
		private string _Heart;
		public string strGold {get{if(string.IsNullOrEmpty(_Gold)) return "0"; return CEnc.Decrypt("_Gold", _Gold, false);}set{_Gold = CEnc.Encrypt("_Gold", value, false);}}
		public int iGold {get{if(string.IsNullOrEmpty(_Gold)) return 0; return int.Parse(CEnc.Decrypt("_Gold", _Gold, false));}set{_Gold = CEnc.Encrypt("_Gold", value, false);}}
		private string _Gold;
		public string strRuby {get{if(string.IsNullOrEmpty(_Ruby)) return "0"; return CEnc.Decrypt("_Ruby", _Ruby, false);}set{_Ruby = CEnc.Encrypt("_Ruby", value, false);}}
		public int iRuby {get{if(string.IsNullOrEmpty(_Ruby)) return 0; return int.Parse(CEnc.Decrypt("_Ruby", _Ruby, false));}set{_Ruby = CEnc.Encrypt("_Ruby", value, false);}}
		private string _Ruby;
	}
	public List<mcd_LogoutInfo> listLogoutInfo;
	/// <summary>
	/// Typed to mcd_LogoutInfo, so it handles only that record type. Every section below declares
	/// its own manager the same way rather than sharing one generic instance.
	/// </summary>
	private CFileIOManager<mcd_LogoutInfo> FIOM_LogoutInfo;

	// 3. Withdrawal
	[System.Serializable]
	public class mcd_WithdrawalInfo
	{
		public string strNow_Time {get{return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
	}
	/// <summary>
	/// Withdrawal and withdrawal-cancel records each carry only a time, in separate lists with
	/// separate managers. The list that holds a record is the only thing that tells the two events
	/// apart.
	/// </summary>
	public List<mcd_WithdrawalInfo> listWithdrawalInfo;
	private CFileIOManager<mcd_WithdrawalInfo> FIOM_WithdrawalInfo;

	// 4. WithdrawalCancel
	[System.Serializable]
	public class mcd_WithdrawalCancelInfo
	{
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
	}
	public List<mcd_WithdrawalCancelInfo> listWithdrawalCancelInfo;
	private CFileIOManager<mcd_WithdrawalCancelInfo> FIOM_WithdrawalCancelInfo;

	// 5. PatchStart
	[System.Serializable]
	public class mcd_PatchStartInfo
	{
		/// <summary>
		/// Patch start records hold the time plus Patch_OS and Patch_Count, each with string and
		/// int views. Patch_OS is its own field with its own CEnc name literal, separate from the
		/// Login_OS used by other records.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strPatch_OS {get{if(string.IsNullOrEmpty(Patch_OS)) return "0"; return CEnc.Decrypt("Patch_OS", Patch_OS, false);}set{Patch_OS = CEnc.Encrypt("Patch_OS", value, false);}}
		public int iPatch_OS {get{if(string.IsNullOrEmpty(Patch_OS)) return 0; return int.Parse(CEnc.Decrypt("Patch_OS", Patch_OS, false));}set{Patch_OS = CEnc.Encrypt("Patch_OS", value, false);}}
		private string Patch_OS;
		public string strPatch_Count {get{if(string.IsNullOrEmpty(Patch_Count)) return "0"; return CEnc.Decrypt("Patch_Count", Patch_Count, false);}set{Patch_Count = CEnc.Encrypt("Patch_Count", value, false);}}
		public int iPatch_Count {get{if(string.IsNullOrEmpty(Patch_Count)) return 0; return int.Parse(CEnc.Decrypt("Patch_Count", Patch_Count, false));}set{Patch_Count = CEnc.Encrypt("Patch_Count", value, false);}}
		private string Patch_Count;
	}
	public List<mcd_PatchStartInfo> listPatchStartInfo;
	private CFileIOManager<mcd_PatchStartInfo> FIOM_PatchStartInfo;

	// 6. PatchEnd
	[System.Serializable]
	public class mcd_PatchEndInfo
	{
		/// <summary>
		/// Same fields as PatchStartInfo plus Patch_Time, but a distinct type, so a start record
		/// cannot be added to listPatchEndInfo, nor the reverse. iPatch_Time parses the decrypted
		/// text as an int, so a time written through strPatch_Time with a decimal point, such as
		/// "1.5", throws FormatException on read.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strPatch_OS {get{if(string.IsNullOrEmpty(Patch_OS)) return "0"; return CEnc.Decrypt("Patch_OS", Patch_OS, false);}set{Patch_OS = CEnc.Encrypt("Patch_OS", value, false);}}
		public int iPatch_OS {get{if(string.IsNullOrEmpty(Patch_OS)) return 0; return int.Parse(CEnc.Decrypt("Patch_OS", Patch_OS, false));}set{Patch_OS = CEnc.Encrypt("Patch_OS", value, false);}}
		private string Patch_OS;
		public string strPatch_Time {get{if(string.IsNullOrEmpty(Patch_Time)) return "0"; return CEnc.Decrypt("Patch_Time", Patch_Time, false);}set{Patch_Time = CEnc.Encrypt("Patch_Time", value, false);}}
		public int iPatch_Time {get{if(string.IsNullOrEmpty(Patch_Time)) return 0; return int.Parse(CEnc.Decrypt("Patch_Time", Patch_Time, false));}set{Patch_Time = CEnc.Encrypt("Patch_Time", value, false);}}
		private string Patch_Time;
		public string strPatch_Count {get{if(string.IsNullOrEmpty(Patch_Count)) return "0"; return CEnc.Decrypt("Patch_Count", Patch_Count, false);}set{Patch_Count = CEnc.Encrypt("Patch_Count", value, false);}}
		public int iPatch_Count {get{if(string.IsNullOrEmpty(Patch_Count)) return 0; return int.Parse(CEnc.Decrypt("Patch_Count", Patch_Count, false));}set{Patch_Count = CEnc.Encrypt("Patch_Count", value, false);}}
		private string Patch_Count;
	}
	public List<mcd_PatchEndInfo> listPatchEndInfo;
	private CFileIOManager<mcd_PatchEndInfo> FIOM_PatchEndInfo;

	// 7. AppStart
	[System.Serializable]
	public class mcd_AppStartInfo
	{
		/// <summary>
		/// Time-only record. strNow_Time returns "0" until set, so a zero time in a stored record
		/// means its setter was never called.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
	}
	public List<mcd_AppStartInfo> listAppStartInfo;
	private CFileIOManager<mcd_AppStartInfo> FIOM_AppStartInfo;

	// 8. LoadingEnd
	[System.Serializable]
	public class mcd_LoadingEndInfo
	{
		/// <summary>
		/// Adds Channel_Type to the time. iChannel_Type and strChannel_Type share one encrypted
		/// field, so after iChannel_Type = 3 the string getter returns whatever text CEnc.Decrypt
		/// yields for that stored value.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strChannel_Type {get{if(string.IsNullOrEmpty(Channel_Type)) return "0"; return CEnc.Decrypt("Channel_Type", Channel_Type, false);}set{Channel_Type = CEnc.Encrypt("Channel_Type", value, false);}}
		public int iChannel_Type {get{if(string.IsNullOrEmpty(Channel_Type)) return 0; return int.Parse(CEnc.Decrypt("Channel_Type", Channel_Type, false));}set{Channel_Type = CEnc.Encrypt("Channel_Type", value, false);}}
		private string Channel_Type;
	}
	public List<mcd_LoadingEndInfo> listLoadingEndInfo;
	private CFileIOManager<mcd_LoadingEndInfo> FIOM_LoadingEndInfo;

	// 9. UnityStart
	[System.Serializable]
	public class mcd_UnityStartInfo
	{
		/// <summary>
		/// UnityStartInfo and UnityLoadInfo below have identical members, Now_Time and
		/// Browser_Type, but they are separate types with separate lists and managers. A field
		/// added to one is not picked up by the other.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strBrowser_Type {get{if(string.IsNullOrEmpty(Browser_Type)) return "0"; return CEnc.Decrypt("Browser_Type", Browser_Type, false);}set{Browser_Type = CEnc.Encrypt("Browser_Type", value, false);}}
		public int iBrowser_Type {get{if(string.IsNullOrEmpty(Browser_Type)) return 0; return int.Parse(CEnc.Decrypt("Browser_Type", Browser_Type, false));}set{Browser_Type = CEnc.Encrypt("Browser_Type", value, false);}}
		private string Browser_Type;
	}
	public List<mcd_UnityStartInfo> listUnityStartInfo;
	private CFileIOManager<mcd_UnityStartInfo> FIOM_UnityStartInfo;

	// 10. UnityLoad
	[System.Serializable]
	public class mcd_UnityLoadInfo
	{
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strBrowser_Type {get{if(string.IsNullOrEmpty(Browser_Type)) return "0"; return CEnc.Decrypt("Browser_Type", Browser_Type, false);}set{Browser_Type = CEnc.Encrypt("Browser_Type", value, false);}}
		public int iBrowser_Type {get{if(string.IsNullOrEmpty(Browser_Type)) return 0; return int.Parse(CEnc.Decrypt("Browser_Type", Browser_Type, false));}set{Browser_Type = CEnc.Encrypt("Browser_Type", value, false);}}
		private string Browser_Type;
	}
	public List<mcd_UnityLoadInfo> listUnityLoadInfo;
	private CFileIOManager<mcd_UnityLoadInfo> FIOM_UnityLoadInfo;

	// 11. CharacterBuy
	[System.Serializable]
	public class mcd_CharacterBuyInfo
	{
		/// <summary>
		/// Most fields in this record call the two-argument CEnc.Encrypt and CEnc.Decrypt overloads
		/// with no name literal, while _CharacterIdx uses the three-argument form with its name.
		/// Each field's getter and setter use the same form. Keep them matched when editing, and do
		/// not copy a getter from a named record into this one without also copying its setter.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt(Now_Time, false);}set{Now_Time = CEnc.Encrypt(value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt(Language_Code, false);}set{Language_Code = CEnc.Encrypt(value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt(Login_OS, false);}set{Login_OS = CEnc.Encrypt(value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt(Login_OS, false));}set{Login_OS = CEnc.Encrypt(value, false);}}
		private string Login_OS;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		/// <summary>
		/// UseRuby, UseGold, MyRuby and MyGold each have a string and an int view over one field.
		/// The int getters parse the decrypted text, so "-50" reads as -50, while "50g" throws
		/// FormatException.
		/// </summary>
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt(_UseRuby, false);}set{_UseRuby = CEnc.Encrypt(value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt(_UseRuby, false));}set{_UseRuby = CEnc.Encrypt(value, false);}}
		private string _UseRuby;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt(_UseGold, false);}set{_UseGold = CEnc.Encrypt(value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt(_UseGold, false));}set{_UseGold = CEnc.Encrypt(value, false);}}
		private string _UseGold;
		public string strMyRuby {get{if(string.IsNullOrEmpty(_MyRuby)) return "0"; return CEnc.Decrypt(_MyRuby, false);}set{_MyRuby = CEnc.Encrypt(value, false);}}
		public int iMyRuby {get{if(string.IsNullOrEmpty(_MyRuby)) return 0; return int.Parse(CEnc.Decrypt(_MyRuby, false));}set{_MyRuby = CEnc.Encrypt(value, false);}}
		private string _MyRuby;
		public string strMyGold {get{if(string.IsNullOrEmpty(_MyGold)) return "0"; return CEnc.Decrypt(_MyGold, false);}set{_MyGold = CEnc.Encrypt(value, false);}}
		public int iMyGold {get{if(string.IsNullOrEmpty(_MyGold)) return 0; return int.Parse(CEnc.Decrypt(_MyGold, false));}set{_MyGold = CEnc.Encrypt(value, false);}}
		private string _MyGold;
	}
	public List<mcd_CharacterBuyInfo> listCharacterBuyInfo;
	private CFileIOManager<mcd_CharacterBuyInfo> FIOM_CharacterBuyInfo;

	// 12. CharacterSell
	[System.Serializable]
	public class mcd_CharacterSellInfo
	{
		/// <summary>
		/// Follows the CharacterBuyInfo layout, with GetGold in place of the spend and balance
		/// fields. GetGold here uses the unnamed CEnc overloads, unlike GetGold in AttendInfo and
		/// most later records, which pass "_GetGold".
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt(Now_Time, false);}set{Now_Time = CEnc.Encrypt(value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt(Language_Code, false);}set{Language_Code = CEnc.Encrypt(value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt(Login_OS, false);}set{Login_OS = CEnc.Encrypt(value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt(Login_OS, false));}set{Login_OS = CEnc.Encrypt(value, false);}}
		private string Login_OS;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt(_GetGold, false);}set{_GetGold = CEnc.Encrypt(value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt(_GetGold, false));}set{_GetGold = CEnc.Encrypt(value, false);}}
		private string _GetGold;
	}
	public List<mcd_CharacterSellInfo> listCharacterSellInfo;
	private CFileIOManager<mcd_CharacterSellInfo> FIOM_CharacterSellInfo;

	// 13. CharacterChange
	[System.Serializable]
	public class mcd_CharacterChangeInfo
	{
		/// <summary>
		/// Holds only the device fields and the character index. The first three use unnamed CEnc
		/// calls, and _CharacterIdx uses the named form.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt(Now_Time, false);}set{Now_Time = CEnc.Encrypt(value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt(Language_Code, false);}set{Language_Code = CEnc.Encrypt(value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt(Login_OS, false);}set{Login_OS = CEnc.Encrypt(value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt(Login_OS, false));}set{Login_OS = CEnc.Encrypt(value, false);}}
		private string Login_OS;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_CharacterChangeInfo> listCharacterChangeInfo;
	private CFileIOManager<mcd_CharacterChangeInfo> FIOM_CharacterChangeInfo;

	// 15. Attend
	[System.Serializable]
	public class mcd_AttendInfo
	{
		/// <summary>
		/// Attend records hold a count and the amounts received: gold, ruby, heart, canvas heart,
		/// an item index and count, and the character index. Every field here goes through named
		/// CEnc calls.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strCount {get{if(string.IsNullOrEmpty(_Count)) return "0"; return CEnc.Decrypt("_Count", _Count, false);}set{_Count = CEnc.Encrypt("_Count", value, false);}}
		public int iCount {get{if(string.IsNullOrEmpty(_Count)) return 0; return int.Parse(CEnc.Decrypt("_Count", _Count, false));}set{_Count = CEnc.Encrypt("_Count", value, false);}}
		private string _Count;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
		/// <summary>
		/// An unset value reads as "-1" here, and iGetItemIdx as -1, not 0, so an unset value
		/// differs from a stored 0. PresentInfo and RankingInfo give the same-named field a default
		/// of 0 instead.
		/// </summary>
		public string strGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return "-1"; return CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false);}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		public int iGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return -1; return int.Parse(CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false));}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		private string _GetItemIdx;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return "0"; return CEnc.Decrypt("_GetItemCount", _GetItemCount, false);}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		public int iGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return 0; return int.Parse(CEnc.Decrypt("_GetItemCount", _GetItemCount, false));}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		private string _GetItemCount;
	}
	public List<mcd_AttendInfo> listAttendInfo;
	private CFileIOManager<mcd_AttendInfo> FIOM_AttendInfo;

	// 16. GameStart
	[System.Serializable]
	public class mcd_GameStartInfo
	{
		/// <summary>
		/// Game start records carry play mode, stage, item type and boss item type, item index,
		/// ruby, gold, heart and canvas heart spent, a play key, character index, badge status and
		/// magic card, plus the device fields. PlayMode and PlayKey have only string views, so any
		/// text can be stored there.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strPlayMode {get{if(string.IsNullOrEmpty(_PlayMode)) return "0"; return CEnc.Decrypt("_PlayMode", _PlayMode, false);}set{_PlayMode = CEnc.Encrypt("_PlayMode", value, false);}}
		private string _PlayMode;
		public string strStage {get{if(string.IsNullOrEmpty(_Stage)) return "0"; return CEnc.Decrypt("_Stage", _Stage, false);}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		public int iStage {get{if(string.IsNullOrEmpty(_Stage)) return 0; return int.Parse(CEnc.Decrypt("_Stage", _Stage, false));}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		private string _Stage;
		/// <summary>
		/// Item type and boss item type are separate fields with separate name literals. Setting
		/// one leaves the other reading "0".
		/// </summary>
		public string strItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return "0"; return CEnc.Decrypt("_ItmeType", _ItmeType, false);}set{_ItmeType = CEnc.Encrypt("_ItmeType", value, false);}}
		public int iItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return 0; return int.Parse(CEnc.Decrypt("_ItmeType", _ItmeType, false));}set{_ItmeType = CEnc.Encrypt("_ItmeType", value, false);}}
		private string _ItmeType;
		public string strBossItmeType {get{if(string.IsNullOrEmpty(_BossItmeType)) return "0"; return CEnc.Decrypt("_BossItmeType", _BossItmeType, false);}set{_BossItmeType = CEnc.Encrypt("_BossItmeType", value, false);}}
		public int iBossItmeType {get{if(string.IsNullOrEmpty(_BossItmeType)) return 0; return int.Parse(CEnc.Decrypt("_BossItmeType", _BossItmeType, false));}set{_BossItmeType = CEnc.Encrypt("_BossItmeType", value, false);}}
		private string _BossItmeType;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt("_ItemIdx", _ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_ItemIdx", _ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		private string _ItemIdx;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt("_UseRuby", _UseRuby, false);}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt("_UseRuby", _UseRuby, false));}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		private string _UseRuby;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt("_UseGold", _UseGold, false);}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt("_UseGold", _UseGold, false));}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		private string _UseGold;
		public string strUseHeart {get{if(string.IsNullOrEmpty(_UseHeart)) return "0"; return CEnc.Decrypt("_UseHeart", _UseHeart, false);}set{_UseHeart = CEnc.Encrypt("_UseHeart", value, false);}}
		public int iUseHeart {get{if(string.IsNullOrEmpty(_UseHeart)) return 0; return int.Parse(CEnc.Decrypt("_UseHeart", _UseHeart, false));}set{_UseHeart = CEnc.Encrypt("_UseHeart", value, false);}}
		private string _UseHeart;
		public string strUseCanvasHeart {get{if(string.IsNullOrEmpty(_UseCanvasHeart)) return "0"; return CEnc.Decrypt("_UseCanvasHeart", _UseCanvasHeart, false);}set{_UseCanvasHeart = CEnc.Encrypt("_UseCanvasHeart", value, false);}}
		public int iUseCanvasHeart {get{if(string.IsNullOrEmpty(_UseCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_UseCanvasHeart", _UseCanvasHeart, false));}set{_UseCanvasHeart = CEnc.Encrypt("_UseCanvasHeart", value, false);}}
		private string _UseCanvasHeart;
		/// <summary>
		/// String only. GameEndInfo, DGameStartInfo and DGameEndInfo each have their own
		/// strPlayKey, and nothing in this class copies it between records, so callers must set it
		/// on each one.
		/// </summary>
		public string strPlayKey {get{if(string.IsNullOrEmpty(_PlayKey)) return "0"; return CEnc.Decrypt("_PlayKey", _PlayKey, false);}set{_PlayKey = CEnc.Encrypt("_PlayKey", value, false);}}
		private string _PlayKey;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		/// <summary>
		/// Badge status and magic card are plain int-viewable fields. Each defaults to 0 when unset
		/// and throws FormatException from its int getter if non-numeric text was stored through
		/// the string setter.
		/// </summary>
		public string strbadgeStatus {get{if(string.IsNullOrEmpty(_badgeStatus)) return "0"; return CEnc.Decrypt("_badgeStatus", _badgeStatus, false);}set{_badgeStatus = CEnc.Encrypt("_badgeStatus", value, false);}}
		public int ibadgeStatus {get{if(string.IsNullOrEmpty(_badgeStatus)) return 0; return int.Parse(CEnc.Decrypt("_badgeStatus", _badgeStatus, false));}set{_badgeStatus = CEnc.Encrypt("_badgeStatus", value, false);}}
		private string _badgeStatus;
		public string strmagicCard {get{if(string.IsNullOrEmpty(_magicCard)) return "0"; return CEnc.Decrypt("_magicCard", _magicCard, false);}set{_magicCard = CEnc.Encrypt("_magicCard", value, false);}}
		public int imagicCard {get{if(string.IsNullOrEmpty(_magicCard)) return 0; return int.Parse(CEnc.Decrypt("_magicCard", _magicCard, false));}set{_magicCard = CEnc.Encrypt("_magicCard", value, false);}}
		private string _magicCard;
	}
	public List<mcd_GameStartInfo> listGameStartInfo;
	private CFileIOManager<mcd_GameStartInfo> FIOM_GameStartInfo;

	// 17. GameEnd
	[System.Serializable]
	public class mcd_GameEndInfo
	{
		/// <summary>
		/// Game end records carry stage, item fields, play time, score, turns left and used, stars,
		/// blocks and time left, continue data, amounts received and spent, result text, missions
		/// left, play key, character index, badge status and magic card. Unlike GameStartInfo, it
		/// has no Language_Code or Login_OS fields.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strPlayMode {get{if(string.IsNullOrEmpty(_PlayMode)) return "0"; return CEnc.Decrypt("_PlayMode", _PlayMode, false);}set{_PlayMode = CEnc.Encrypt("_PlayMode", value, false);}}
		private string _PlayMode;
		public string strStage {get{if(string.IsNullOrEmpty(_Stage)) return "0"; return CEnc.Decrypt("_Stage", _Stage, false);}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		public int iStage {get{if(string.IsNullOrEmpty(_Stage)) return 0; return int.Parse(CEnc.Decrypt("_Stage", _Stage, false));}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		private string _Stage;
		public string strItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return "0"; return CEnc.Decrypt("_ItmeType", _ItmeType, false);}set{_ItmeType = CEnc.Encrypt("_ItmeType", value, false);}}
		public int iItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return 0; return int.Parse(CEnc.Decrypt("_ItmeType", _ItmeType, false));}set{_ItmeType = CEnc.Encrypt("_ItmeType", value, false);}}
		private string _ItmeType;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt("_ItemIdx", _ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_ItemIdx", _ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		private string _ItemIdx;
		public string strBossItemIdx {get{if(string.IsNullOrEmpty(_BossItemIdx)) return "0"; return CEnc.Decrypt("_BossItemIdx", _BossItemIdx, false);}set{_BossItemIdx = CEnc.Encrypt("_BossItemIdx", value, false);}}
		public int iBossItemIdx {get{if(string.IsNullOrEmpty(_BossItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_BossItemIdx", _BossItemIdx, false));}set{_BossItemIdx = CEnc.Encrypt("_BossItemIdx", value, false);}}
		private string _BossItemIdx;
		/// <summary>
		/// iarrUseItem parses the whole decrypted text as one int, so any stored text that is not a
		/// single integer makes it throw FormatException. In that case read strarrUseItem instead.
		/// </summary>
		public string strarrUseItem {get{if(string.IsNullOrEmpty(_arrUseItem)) return "0"; return CEnc.Decrypt("_arrUseItem", _arrUseItem, false);}set{_arrUseItem = CEnc.Encrypt("_arrUseItem", value, false);}}
		public int iarrUseItem {get{if(string.IsNullOrEmpty(_arrUseItem)) return 0; return int.Parse(CEnc.Decrypt("_arrUseItem", _arrUseItem, false));}set{_arrUseItem = CEnc.Encrypt("_arrUseItem", value, false);}}
		private string _arrUseItem;
		/// <summary>
		/// The getter parses to int, so a play time such as "12.5" stored through strPlayTime
		/// throws FormatException on read, while "12" parses to 12.
		/// </summary>
		public string strPlayTime {get{if(string.IsNullOrEmpty(_PlayTime)) return "0"; return CEnc.Decrypt("_PlayTime", _PlayTime, false);}set{_PlayTime = CEnc.Encrypt("_PlayTime", value, false);}}
		public int iPlayTime {get{if(string.IsNullOrEmpty(_PlayTime)) return 0; return int.Parse(CEnc.Decrypt("_PlayTime", _PlayTime, false));}set{_PlayTime = CEnc.Encrypt("_PlayTime", value, false);}}
		private string _PlayTime;
		/// <summary>
		/// iScore parses into a 32-bit int, so a score above 2147483647 stored as text through
		/// strScore throws OverflowException when read this way. strScore still returns the text.
		/// </summary>
		public string strScore {get{if(string.IsNullOrEmpty(_Score)) return "0"; return CEnc.Decrypt("_Score", _Score, false);}set{_Score = CEnc.Encrypt("_Score", value, false);}}
		public int iScore {get{if(string.IsNullOrEmpty(_Score)) return 0; return int.Parse(CEnc.Decrypt("_Score", _Score, false));}set{_Score = CEnc.Encrypt("_Score", value, false);}}
		private string _Score;
		/// <summary>
		/// Turns left and turns used are separate fields, and nothing derives one from the other. A
		/// caller that sets only iUseTurn leaves iLeftTurn reading 0.
		/// </summary>
		public string strLeftTurn {get{if(string.IsNullOrEmpty(_LeftTurn)) return "0"; return CEnc.Decrypt("_LeftTurn", _LeftTurn, false);}set{_LeftTurn = CEnc.Encrypt("_LeftTurn", value, false);}}
		public int iLeftTurn {get{if(string.IsNullOrEmpty(_LeftTurn)) return 0; return int.Parse(CEnc.Decrypt("_LeftTurn", _LeftTurn, false));}set{_LeftTurn = CEnc.Encrypt("_LeftTurn", value, false);}}
		private string _LeftTurn;
		public string strUseTurn {get{if(string.IsNullOrEmpty(_UseTurn)) return "0"; return CEnc.Decrypt("_UseTurn", _UseTurn, false);}set{_UseTurn = CEnc.Encrypt("_UseTurn", value, false);}}
		public int iUseTurn {get{if(string.IsNullOrEmpty(_UseTurn)) return 0; return int.Parse(CEnc.Decrypt("_UseTurn", _UseTurn, false));}set{_UseTurn = CEnc.Encrypt("_UseTurn", value, false);}}
		private string _UseTurn;
		public string strStar {get{if(string.IsNullOrEmpty(_Star)) return "0"; return CEnc.Decrypt("_Star", _Star, false);}set{_Star = CEnc.Encrypt("_Star", value, false);}}
		public int iStar {get{if(string.IsNullOrEmpty(_Star)) return 0; return int.Parse(CEnc.Decrypt("_Star", _Star, false));}set{_Star = CEnc.Encrypt("_Star", value, false);}}
		private string _Star;
		public string strLeftBlock {get{if(string.IsNullOrEmpty(_LeftBlock)) return "0"; return CEnc.Decrypt("_LeftBlock", _LeftBlock, false);}set{_LeftBlock = CEnc.Encrypt("_LeftBlock", value, false);}}
		public int iLeftBlock {get{if(string.IsNullOrEmpty(_LeftBlock)) return 0; return int.Parse(CEnc.Decrypt("_LeftBlock", _LeftBlock, false));}set{_LeftBlock = CEnc.Encrypt("_LeftBlock", value, false);}}
		private string _LeftBlock;
		public string strLeftTime {get{if(string.IsNullOrEmpty(_LeftTime)) return "0"; return CEnc.Decrypt("_LeftTime", _LeftTime, false);}set{_LeftTime = CEnc.Encrypt("_LeftTime", value, false);}}
		public int iLeftTime {get{if(string.IsNullOrEmpty(_LeftTime)) return 0; return int.Parse(CEnc.Decrypt("_LeftTime", _LeftTime, false));}set{_LeftTime = CEnc.Encrypt("_LeftTime", value, false);}}
		private string _LeftTime;
		/// <summary>
		/// The continue status, item and time are three independent fields. A record whose continue
		/// values were never set reads all three as 0, the same as one where each was stored as 0.
		/// </summary>
		public string strContinueStatus {get{if(string.IsNullOrEmpty(_ContinueStatus)) return "0"; return CEnc.Decrypt("_ContinueStatus", _ContinueStatus, false);}set{_ContinueStatus = CEnc.Encrypt("_ContinueStatus", value, false);}}
		public int iContinueStatus {get{if(string.IsNullOrEmpty(_ContinueStatus)) return 0; return int.Parse(CEnc.Decrypt("_ContinueStatus", _ContinueStatus, false));}set{_ContinueStatus = CEnc.Encrypt("_ContinueStatus", value, false);}}
		private string _ContinueStatus;
		public string strContinueItem {get{if(string.IsNullOrEmpty(_ContinueItem)) return "0"; return CEnc.Decrypt("_ContinueItem", _ContinueItem, false);}set{_ContinueItem = CEnc.Encrypt("_ContinueItem", value, false);}}
		public int iContinueItem {get{if(string.IsNullOrEmpty(_ContinueItem)) return 0; return int.Parse(CEnc.Decrypt("_ContinueItem", _ContinueItem, false));}set{_ContinueItem = CEnc.Encrypt("_ContinueItem", value, false);}}
		private string _ContinueItem;
		public string strContinueTime {get{if(string.IsNullOrEmpty(_ContinueTime)) return "0"; return CEnc.Decrypt("_ContinueTime", _ContinueTime, false);}set{_ContinueTime = CEnc.Encrypt("_ContinueTime", value, false);}}
		public int iContinueTime {get{if(string.IsNullOrEmpty(_ContinueTime)) return 0; return int.Parse(CEnc.Decrypt("_ContinueTime", _ContinueTime, false));}set{_ContinueTime = CEnc.Encrypt("_ContinueTime", value, false);}}
		private string _ContinueTime;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt("_UseRuby", _UseRuby, false);}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt("_UseRuby", _UseRuby, false));}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		private string _UseRuby;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt("_UseGold", _UseGold, false);}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt("_UseGold", _UseGold, false));}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		private string _UseGold;
		/// <summary>
		/// String only, so a result of any text is accepted; there is no int view to parse it.
		/// </summary>
		public string strResult {get{if(string.IsNullOrEmpty(_Result)) return "0"; return CEnc.Decrypt("_Result", _Result, false);}set{_Result = CEnc.Encrypt("_Result", value, false);}}
		private string _Result;
		public string strLeftMission {get{if(string.IsNullOrEmpty(_LeftMission)) return "0"; return CEnc.Decrypt("_LeftMission", _LeftMission, false);}set{_LeftMission = CEnc.Encrypt("_LeftMission", value, false);}}
		public int iLeftMission {get{if(string.IsNullOrEmpty(_LeftMission)) return 0; return int.Parse(CEnc.Decrypt("_LeftMission", _LeftMission, false));}set{_LeftMission = CEnc.Encrypt("_LeftMission", value, false);}}
		private string _LeftMission;
		public string strPlayKey {get{if(string.IsNullOrEmpty(_PlayKey)) return "0"; return CEnc.Decrypt("_PlayKey", _PlayKey, false);}set{_PlayKey = CEnc.Encrypt("_PlayKey", value, false);}}
		private string _PlayKey;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strbadgeStatus {get{if(string.IsNullOrEmpty(_badgeStatus)) return "0"; return CEnc.Decrypt("_badgeStatus", _badgeStatus, false);}set{_badgeStatus = CEnc.Encrypt("_badgeStatus", value, false);}}
		public int ibadgeStatus {get{if(string.IsNullOrEmpty(_badgeStatus)) return 0; return int.Parse(CEnc.Decrypt("_badgeStatus", _badgeStatus, false));}set{_badgeStatus = CEnc.Encrypt("_badgeStatus", value, false);}}
		private string _badgeStatus;
		public string strmagicCard {get{if(string.IsNullOrEmpty(_magicCard)) return "0"; return CEnc.Decrypt("_magicCard", _magicCard, false);}set{_magicCard = CEnc.Encrypt("_magicCard", value, false);}}
		public int imagicCard {get{if(string.IsNullOrEmpty(_magicCard)) return 0; return int.Parse(CEnc.Decrypt("_magicCard", _magicCard, false));}set{_magicCard = CEnc.Encrypt("_magicCard", value, false);}}
		private string _magicCard;
	}
	public List<mcd_GameEndInfo> listGameEndInfo;
	private CFileIOManager<mcd_GameEndInfo> FIOM_GameEndInfo;

	// 18. InviteFriend
	[System.Serializable]
	public class mcd_InviteFriendInfo
	{
		/// <summary>
		/// Invite records hold the device fields, character index, a count and a user id. _UserID
		/// is string only, and its getter returns "0" when unset, the same as strUserId in
		/// JoinInfo.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strCount {get{if(string.IsNullOrEmpty(_Count)) return "0"; return CEnc.Decrypt("_Count", _Count, false);}set{_Count = CEnc.Encrypt("_Count", value, false);}}
		public int iCount {get{if(string.IsNullOrEmpty(_Count)) return 0; return int.Parse(CEnc.Decrypt("_Count", _Count, false));}set{_Count = CEnc.Encrypt("_Count", value, false);}}
		private string _Count;
		public string strUserID {get{if(string.IsNullOrEmpty(_UserID)) return "0"; return CEnc.Decrypt("_UserID", _UserID, false);}set{_UserID = CEnc.Encrypt("_UserID", value, false);}}
		private string _UserID;
	}
	public List<mcd_InviteFriendInfo> listInviteFriendInfo;
	private CFileIOManager<mcd_InviteFriendInfo> FIOM_InviteFriendInfo;

	// 19. ItemBuy
	[System.Serializable]
	public class mcd_ItemBuyInfo
	{
		/// <summary>
		/// Except for _CharacterIdx, every field here uses the unnamed CEnc overloads, including
		/// GetGold and GetHeart, whose counterparts in AttendInfo and later records pass a name.
		/// Copying a property between those records changes which overload is used.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt(Now_Time, false);}set{Now_Time = CEnc.Encrypt(value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt(Language_Code, false);}set{Language_Code = CEnc.Encrypt(value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt(Login_OS, false);}set{Login_OS = CEnc.Encrypt(value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt(Login_OS, false));}set{Login_OS = CEnc.Encrypt(value, false);}}
		private string Login_OS;
		public string strItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return "0"; return CEnc.Decrypt(_ItmeType, false);}set{_ItmeType = CEnc.Encrypt(value, false);}}
		public int iItmeType {get{if(string.IsNullOrEmpty(_ItmeType)) return 0; return int.Parse(CEnc.Decrypt(_ItmeType, false));}set{_ItmeType = CEnc.Encrypt(value, false);}}
		private string _ItmeType;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt(_ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt(value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt(_ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt(value, false);}}
		private string _ItemIdx;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt(_GetGold, false);}set{_GetGold = CEnc.Encrypt(value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt(_GetGold, false));}set{_GetGold = CEnc.Encrypt(value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt(_GetHeart, false);}set{_GetHeart = CEnc.Encrypt(value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt(_GetHeart, false));}set{_GetHeart = CEnc.Encrypt(value, false);}}
		private string _GetHeart;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt(_UseRuby, false);}set{_UseRuby = CEnc.Encrypt(value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt(_UseRuby, false));}set{_UseRuby = CEnc.Encrypt(value, false);}}
		private string _UseRuby;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt(_UseGold, false);}set{_UseGold = CEnc.Encrypt(value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt(_UseGold, false));}set{_UseGold = CEnc.Encrypt(value, false);}}
		private string _UseGold;
		public string strMyRuby {get{if(string.IsNullOrEmpty(_MyRuby)) return "0"; return CEnc.Decrypt(_MyRuby, false);}set{_MyRuby = CEnc.Encrypt(value, false);}}
		public int iMyRuby {get{if(string.IsNullOrEmpty(_MyRuby)) return 0; return int.Parse(CEnc.Decrypt(_MyRuby, false));}set{_MyRuby = CEnc.Encrypt(value, false);}}
		private string _MyRuby;
		public string strMyGold {get{if(string.IsNullOrEmpty(_MyGold)) return "0"; return CEnc.Decrypt(_MyGold, false);}set{_MyGold = CEnc.Encrypt(value, false);}}
		public int iMyGold {get{if(string.IsNullOrEmpty(_MyGold)) return 0; return int.Parse(CEnc.Decrypt(_MyGold, false));}set{_MyGold = CEnc.Encrypt(value, false);}}
		private string _MyGold;
		public string strMyHeart {get{if(string.IsNullOrEmpty(_MyHeart)) return "0"; return CEnc.Decrypt(_MyHeart, false);}set{_MyHeart = CEnc.Encrypt(value, false);}}
		public int iMyHeart {get{if(string.IsNullOrEmpty(_MyHeart)) return 0; return int.Parse(CEnc.Decrypt(_MyHeart, false));}set{_MyHeart = CEnc.Encrypt(value, false);}}
		private string _MyHeart;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_ItemBuyInfo> listItemBuyInfo;
	private CFileIOManager<mcd_ItemBuyInfo> FIOM_ItemBuyInfo;

	// 20. ItemLottery
	[System.Serializable]
	public class mcd_ItemLotteryInfo
	{
		/// <summary>
		/// The CEnc form alternates within this record. Now_Time, Language_Code, Login_OS, ItemIdx,
		/// ItemCount and UseGold call the unnamed overloads, while LotteryType, the four Get fields
		/// and CharacterIdx pass their names. This is the record type that SaveItemLotteryInfoFile
		/// and LoadItemLotteryInfoFile hand to CFileIOManager.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt(Now_Time, false);}set{Now_Time = CEnc.Encrypt(value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt(Language_Code, false);}set{Language_Code = CEnc.Encrypt(value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt(Login_OS, false);}set{Login_OS = CEnc.Encrypt(value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt(Login_OS, false));}set{Login_OS = CEnc.Encrypt(value, false);}}
		private string Login_OS;
		/// <summary>
		/// iLotteryType returns 0 when unset, which is the value of emLotteryType.LotteryGirl, so
		/// an unset lottery type cast to that enum reads the same as that member.
		/// </summary>
		public string strLotteryType {get{if(string.IsNullOrEmpty(_LotteryType)) return "0"; return CEnc.Decrypt("_LotteryType", _LotteryType, false);}set{_LotteryType = CEnc.Encrypt("_LotteryType", value, false);}}
		public int iLotteryType {get{if(string.IsNullOrEmpty(_LotteryType)) return 0; return int.Parse(CEnc.Decrypt("_LotteryType", _LotteryType, false));}set{_LotteryType = CEnc.Encrypt("_LotteryType", value, false);}}
		private string _LotteryType;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt(_ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt(value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt(_ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt(value, false);}}
		private string _ItemIdx;
		/// <summary>
		/// ItemIdx and ItemCount both default to 0, so a record with neither set reads item 0 with
		/// count 0. Count 0 does not by itself show that nothing was set.
		/// </summary>
		public string strItemCount {get{if(string.IsNullOrEmpty(_ItemCount)) return "0"; return CEnc.Decrypt(_ItemCount, false);}set{_ItemCount = CEnc.Encrypt(value, false);}}
		public int iItemCount {get{if(string.IsNullOrEmpty(_ItemCount)) return 0; return int.Parse(CEnc.Decrypt(_ItemCount, false));}set{_ItemCount = CEnc.Encrypt(value, false);}}
		private string _ItemCount;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt(_UseGold, false);}set{_UseGold = CEnc.Encrypt(value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt(_UseGold, false));}set{_UseGold = CEnc.Encrypt(value, false);}}
		private string _UseGold;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_ItemLotteryInfo> listItemLotteryInfo;
	private CFileIOManager<mcd_ItemLotteryInfo> FIOM_ItemLotteryInfo;

	// 21. Present
	[System.Serializable]
	public class mcd_PresentInfo
	{
		/// <summary>
		/// Gift records hold the sender id and a mail type, the ruby, gold, heart, canvas heart and
		/// tickets received, an item index and count, and the character index. Every field here
		/// uses named CEnc calls.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strSendUserID {get{if(string.IsNullOrEmpty(_SendUserID)) return "0"; return CEnc.Decrypt("_SendUserID", _SendUserID, false);}set{_SendUserID = CEnc.Encrypt("_SendUserID", value, false);}}
		private string _SendUserID;
		/// <summary>
		/// iMailType parses the decrypted text as an int and reads 0 when unset. A mail type stored
		/// as text through strMailType must be all digits, with an optional sign, or this getter
		/// throws.
		/// </summary>
		public string strMailType {get{if(string.IsNullOrEmpty(_MailType)) return "0"; return CEnc.Decrypt("_MailType", _MailType, false);}set{_MailType = CEnc.Encrypt("_MailType", value, false);}}
		public int iMailType {get{if(string.IsNullOrEmpty(_MailType)) return 0; return int.Parse(CEnc.Decrypt("_MailType", _MailType, false));}set{_MailType = CEnc.Encrypt("_MailType", value, false);}}
		private string _MailType;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
		public string strGetTicket {get{if(string.IsNullOrEmpty(_GetTicket)) return "0"; return CEnc.Decrypt("_GetTicket", _GetTicket, false);}set{_GetTicket = CEnc.Encrypt("_GetTicket", value, false);}}
		public int iGetTicket {get{if(string.IsNullOrEmpty(_GetTicket)) return 0; return int.Parse(CEnc.Decrypt("_GetTicket", _GetTicket, false));}set{_GetTicket = CEnc.Encrypt("_GetTicket", value, false);}}
		private string _GetTicket;
		/// <summary>
		/// An unset item index reads 0 here, not -1 as in AttendInfo, so code shared between the
		/// two records cannot rely on a single default.
		/// </summary>
		public string strGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return "0"; return CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false);}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		public int iGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false));}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		private string _GetItemIdx;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return "0"; return CEnc.Decrypt("_GetItemCount", _GetItemCount, false);}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		public int iGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return 0; return int.Parse(CEnc.Decrypt("_GetItemCount", _GetItemCount, false));}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		private string _GetItemCount;
	}
	public List<mcd_PresentInfo> listPresentInfo;
	private CFileIOManager<mcd_PresentInfo> FIOM_PresentInfo;

	// 22. Rainking
	[System.Serializable]
	public class mcd_RankingInfo
	{
		/// <summary>
		/// Ranking records have no device fields. They hold the time, a received item index and
		/// count, and a grade index and rank, each with string and int views that default to 0.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return "0"; return CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false);}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		public int iGetItemIdx {get{if(string.IsNullOrEmpty(_GetItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_GetItemIdx", _GetItemIdx, false));}set{_GetItemIdx = CEnc.Encrypt("_GetItemIdx", value, false);}}
		private string _GetItemIdx;
		public string strGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return "0"; return CEnc.Decrypt("_GetItemCount", _GetItemCount, false);}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		public int iGetItemCount {get{if(string.IsNullOrEmpty(_GetItemCount)) return 0; return int.Parse(CEnc.Decrypt("_GetItemCount", _GetItemCount, false));}set{_GetItemCount = CEnc.Encrypt("_GetItemCount", value, false);}}
		private string _GetItemCount;
		public string strGradeIdx {get{if(string.IsNullOrEmpty(_GradeIdx)) return "0"; return CEnc.Decrypt("_GradeIdx", _GradeIdx, false);}set{_GradeIdx = CEnc.Encrypt("_GradeIdx", value, false);}}
		public int iGradeIdx {get{if(string.IsNullOrEmpty(_GradeIdx)) return 0; return int.Parse(CEnc.Decrypt("_GradeIdx", _GradeIdx, false));}set{_GradeIdx = CEnc.Encrypt("_GradeIdx", value, false);}}
		private string _GradeIdx;
		public string strGradeRank {get{if(string.IsNullOrEmpty(_GradeRank)) return "0"; return CEnc.Decrypt("_GradeRank", _GradeRank, false);}set{_GradeRank = CEnc.Encrypt("_GradeRank", value, false);}}
		public int iGradeRank {get{if(string.IsNullOrEmpty(_GradeRank)) return 0; return int.Parse(CEnc.Decrypt("_GradeRank", _GradeRank, false));}set{_GradeRank = CEnc.Encrypt("_GradeRank", value, false);}}
		private string _GradeRank;
	}
	public List<mcd_RankingInfo> listRankingInfo;
	private CFileIOManager<mcd_RankingInfo> FIOM_RankingInfo;

	// 23. CashCharge
	[System.Serializable]
	public class mcd_CashChargeInfo
	{
		/// <summary>
		/// Charge records hold the device fields, character index, market, pay amount, item index,
		/// ruby received, a receiving user id and two transaction ids. Market, ReceiveUserID, TID
		/// and MarketTID are string only, so identifiers of any format are stored without parsing.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		public string strMarket {get{if(string.IsNullOrEmpty(_Market)) return "0"; return CEnc.Decrypt("_Market", _Market, false);}set{_Market = CEnc.Encrypt("_Market", value, false);}}
		private string _Market;
		/// <summary>
		/// iPayAmount parses the decrypted text as an int, so an amount such as "4.99" stored
		/// through strPayAmount throws FormatException there, while "1200" parses to 1200.
		/// </summary>
		public string strPayAmount {get{if(string.IsNullOrEmpty(_PayAmount)) return "0"; return CEnc.Decrypt("_PayAmount", _PayAmount, false);}set{_PayAmount = CEnc.Encrypt("_PayAmount", value, false);}}
		public int iPayAmount {get{if(string.IsNullOrEmpty(_PayAmount)) return 0; return int.Parse(CEnc.Decrypt("_PayAmount", _PayAmount, false));}set{_PayAmount = CEnc.Encrypt("_PayAmount", value, false);}}
		public float fPayAmount {get{if(string.IsNullOrEmpty(_PayAmount)) return 0f; return int.Parse(CEnc.Decrypt("_PayAmount", _PayAmount, false));}set{_PayAmount = CEnc.Encrypt("_PayAmount", (double)value, false);}}
		private string _PayAmount;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt("_ItemIdx", _ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_ItemIdx", _ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		private string _ItemIdx;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strReceiveUserID {get{if(string.IsNullOrEmpty(_ReceiveUserID)) return "0"; return CEnc.Decrypt("_ReceiveUserID", _ReceiveUserID, false);}set{_ReceiveUserID = CEnc.Encrypt("_ReceiveUserID", value, false);}}
		private string _ReceiveUserID;
		/// <summary>
		/// TID and MarketTID are separate string-only fields; each reads "0" when unset and is
		/// never parsed.
		/// </summary>
		public string strTID {get{if(string.IsNullOrEmpty(_TID)) return "0"; return CEnc.Decrypt("_TID", _TID, false);}set{_TID = CEnc.Encrypt("_TID", value, false);}}
		private string _TID;
		public string strMarketTID {get{if(string.IsNullOrEmpty(_MarketTID)) return "0"; return CEnc.Decrypt("_MarketTID", _MarketTID, false);}set{_MarketTID = CEnc.Encrypt("_MarketTID", value, false);}}
		private string _MarketTID;
	}
	public List<mcd_CashChargeInfo> listCashChargeInfo;
	private CFileIOManager<mcd_CashChargeInfo> FIOM_CashChargeInfo;

	// 24. CashExchange
	[System.Serializable]
	public class mcd_CashExchangeInfo
	{
		/// <summary>
		/// Exchange records hold the device fields, item index, ruby spent, the ruby, gold, heart
		/// and item received, character index and stage. GetItem here is named differently from the
		/// GetItemIdx used in AttendInfo and PresentInfo, so shared code must use the right
		/// property name.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return "0"; return CEnc.Decrypt("_ItemIdx", _ItemIdx, false);}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		public int iItemIdx {get{if(string.IsNullOrEmpty(_ItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_ItemIdx", _ItemIdx, false));}set{_ItemIdx = CEnc.Encrypt("_ItemIdx", value, false);}}
		private string _ItemIdx;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt("_UseRuby", _UseRuby, false);}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt("_UseRuby", _UseRuby, false));}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		private string _UseRuby;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetItem {get{if(string.IsNullOrEmpty(_GetItem)) return "0"; return CEnc.Decrypt("_GetItem", _GetItem, false);}set{_GetItem = CEnc.Encrypt("_GetItem", value, false);}}
		public int iGetItem {get{if(string.IsNullOrEmpty(_GetItem)) return 0; return int.Parse(CEnc.Decrypt("_GetItem", _GetItem, false));}set{_GetItem = CEnc.Encrypt("_GetItem", value, false);}}
		private string _GetItem;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
		/// <summary>
		/// Stage here has an int view, while the Stage in TutorialInfo is string only. The two
		/// records cannot be read through one common int accessor.
		/// </summary>
		public string strStage {get{if(string.IsNullOrEmpty(_Stage)) return "0"; return CEnc.Decrypt("_Stage", _Stage, false);}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		public int iStage {get{if(string.IsNullOrEmpty(_Stage)) return 0; return int.Parse(CEnc.Decrypt("_Stage", _Stage, false));}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		private string _Stage;
	}
	public List<mcd_CashExchangeInfo> listCashExchangeInfo;
	private CFileIOManager<mcd_CashExchangeInfo> FIOM_CashExchangeInfo;

	// 25. FirstOpen
	[System.Serializable]
	public class mcd_FirstOpenInfo
	{
		/// <summary>
		/// Only the device fields. Like JoinInfo, it is held as one instance, mcd_firstOpenInfo,
		/// but unlike JoinInfo it has its own CFileIOManager field.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
	}
	/// <summary>
	/// Null before Start. Init_FirstOpenInfo assigns a new empty instance, so every property then
	/// reads "0" or 0 until set.
	/// </summary>
	public mcd_FirstOpenInfo mcd_firstOpenInfo;
	private CFileIOManager<mcd_FirstOpenInfo> FIOM_FirstOpenInfo;

	// 26. Reward
	[System.Serializable]
	public class mcd_RewardInfo
	{
		/// <summary>
		/// Reward records hold a reward type, item and count, plus the ruby, gold, heart and canvas
		/// heart received. Every int getter defaults to 0, so a record with only iRewardType set
		/// still reads all amounts as 0.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strRewardType {get{if(string.IsNullOrEmpty(_RewardType)) return "0"; return CEnc.Decrypt("_RewardType", _RewardType, false);}set{_RewardType = CEnc.Encrypt("_RewardType", value, false);}}
		public int iRewardType {get{if(string.IsNullOrEmpty(_RewardType)) return 0; return int.Parse(CEnc.Decrypt("_RewardType", _RewardType, false));}set{_RewardType = CEnc.Encrypt("_RewardType", value, false);}}
		private string _RewardType;
		public string strRewardItem {get{if(string.IsNullOrEmpty(_RewardItem)) return "0"; return CEnc.Decrypt("_RewardItem", _RewardItem, false);}set{_RewardItem = CEnc.Encrypt("_RewardItem", value, false);}}
		public int iRewardItem {get{if(string.IsNullOrEmpty(_RewardItem)) return 0; return int.Parse(CEnc.Decrypt("_RewardItem", _RewardItem, false));}set{_RewardItem = CEnc.Encrypt("_RewardItem", value, false);}}
		private string _RewardItem;
		public string strRewardCount {get{if(string.IsNullOrEmpty(_RewardCount)) return "0"; return CEnc.Decrypt("_RewardCount", _RewardCount, false);}set{_RewardCount = CEnc.Encrypt("_RewardCount", value, false);}}
		public int iRewardCount {get{if(string.IsNullOrEmpty(_RewardCount)) return 0; return int.Parse(CEnc.Decrypt("_RewardCount", _RewardCount, false));}set{_RewardCount = CEnc.Encrypt("_RewardCount", value, false);}}
		private string _RewardCount;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
	}
	public List<mcd_RewardInfo> listRewardInfo;
	private CFileIOManager<mcd_RewardInfo> FIOM_RewardInfo;

	// 27. HeartSend
	[System.Serializable]
	public class mcd_HeartSendInfo
	{
		/// <summary>
		/// HeartSendInfo and HeartRequestInfo below have the same members: device fields, receiving
		/// user id and character index. Only the HeartRequest list is passed to CFileIOManager by
		/// its save and load methods.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strReceiveUserID {get{if(string.IsNullOrEmpty(_ReceiveUserID)) return "0"; return CEnc.Decrypt("_ReceiveUserID", _ReceiveUserID, false);}set{_ReceiveUserID = CEnc.Encrypt("_ReceiveUserID", value, false);}}
		private string _ReceiveUserID;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_HeartSendInfo> listHeartSendInfo;
	private CFileIOManager<mcd_HeartSendInfo> FIOM_HeartSendInfo;

	// 28. HeartRequest
	[System.Serializable]
	public class mcd_HeartRequestInfo
	{
		/// <summary>
		/// Saved and loaded under mcd_LogfileNameInfo.fileRequest, not fileHeartSend or any name
		/// containing Heart, so look for its data under that name.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strReceiveUserID {get{if(string.IsNullOrEmpty(_ReceiveUserID)) return "0"; return CEnc.Decrypt("_ReceiveUserID", _ReceiveUserID, false);}set{_ReceiveUserID = CEnc.Encrypt("_ReceiveUserID", value, false);}}
		private string _ReceiveUserID;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_HeartRequestInfo> listHeartRequestInfo;
	private CFileIOManager<mcd_HeartRequestInfo> FIOM_HeartRequestInfo;

	// 29. EpisodeRequest
	[System.Serializable]
	public class mcd_EpisodeRequestInfo
	{
		/// <summary>
		/// Adds an episode number and a receiving user id to the device fields. iEpisode parses to
		/// int and reads 0 when unset.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strEpisode {get{if(string.IsNullOrEmpty(_Episode)) return "0"; return CEnc.Decrypt("_Episode", _Episode, false);}set{_Episode = CEnc.Encrypt("_Episode", value, false);}}
		public int iEpisode {get{if(string.IsNullOrEmpty(_Episode)) return 0; return int.Parse(CEnc.Decrypt("_Episode", _Episode, false));}set{_Episode = CEnc.Encrypt("_Episode", value, false);}}
		private string _Episode;
		public string strReceiveUserID {get{if(string.IsNullOrEmpty(_ReceiveUserID)) return "0"; return CEnc.Decrypt("_ReceiveUserID", _ReceiveUserID, false);}set{_ReceiveUserID = CEnc.Encrypt("_ReceiveUserID", value, false);}}
		private string _ReceiveUserID;
	}
	public List<mcd_EpisodeRequestInfo> listEpisodeRequestInfo;
	private CFileIOManager<mcd_EpisodeRequestInfo> FIOM_EpisodeRequestInfo;

	// 30. EpisodeSend
	[System.Serializable]
	public class mcd_EpisodeSendInfo
	{
		/// <summary>
		/// Same as EpisodeRequestInfo without the episode field, so a record holds only the device
		/// fields, time and receiving user id.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strReceiveUserID {get{if(string.IsNullOrEmpty(_ReceiveUserID)) return "0"; return CEnc.Decrypt("_ReceiveUserID", _ReceiveUserID, false);}set{_ReceiveUserID = CEnc.Encrypt("_ReceiveUserID", value, false);}}
		private string _ReceiveUserID;
	}
	public List<mcd_EpisodeSendInfo> listEpisodeSendInfo;
	private CFileIOManager<mcd_EpisodeSendInfo> FIOM_EpisodeSendInfo;

	// 31. OpengraphSend
	[System.Serializable]
	public class mcd_OpengraphSendInfo
	{
		/// <summary>
		/// Share records hold a share type and count, the ruby, gold, heart and canvas heart
		/// received, and the character index. iShareType reads 0 when unset. If it is cast to one
		/// of the enums above, 0 is FirstCrownScore in emSnapshotOpengraphSendType and matches no
		/// member of emOpengraphSendType.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strShareType {get{if(string.IsNullOrEmpty(_ShareType)) return "0"; return CEnc.Decrypt("_ShareType", _ShareType, false);}set{_ShareType = CEnc.Encrypt("_ShareType", value, false);}}
		public int iShareType {get{if(string.IsNullOrEmpty(_ShareType)) return 0; return int.Parse(CEnc.Decrypt("_ShareType", _ShareType, false));}set{_ShareType = CEnc.Encrypt("_ShareType", value, false);}}
		private string _ShareType;
		public string strShareCount {get{if(string.IsNullOrEmpty(_ShareCount)) return "0"; return CEnc.Decrypt("_ShareCount", _ShareCount, false);}set{_ShareCount = CEnc.Encrypt("_ShareCount", value, false);}}
		public int iShareCount {get{if(string.IsNullOrEmpty(_ShareCount)) return 0; return int.Parse(CEnc.Decrypt("_ShareCount", _ShareCount, false));}set{_ShareCount = CEnc.Encrypt("_ShareCount", value, false);}}
		private string _ShareCount;
		public string strGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return "0"; return CEnc.Decrypt("_GetRuby", _GetRuby, false);}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		public int iGetRuby {get{if(string.IsNullOrEmpty(_GetRuby)) return 0; return int.Parse(CEnc.Decrypt("_GetRuby", _GetRuby, false));}set{_GetRuby = CEnc.Encrypt("_GetRuby", value, false);}}
		private string _GetRuby;
		public string strGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return "0"; return CEnc.Decrypt("_GetGold", _GetGold, false);}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		public int iGetGold {get{if(string.IsNullOrEmpty(_GetGold)) return 0; return int.Parse(CEnc.Decrypt("_GetGold", _GetGold, false));}set{_GetGold = CEnc.Encrypt("_GetGold", value, false);}}
		private string _GetGold;
		public string strGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return "0"; return CEnc.Decrypt("_GetHeart", _GetHeart, false);}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		public int iGetHeart {get{if(string.IsNullOrEmpty(_GetHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetHeart", _GetHeart, false));}set{_GetHeart = CEnc.Encrypt("_GetHeart", value, false);}}
		private string _GetHeart;
		public string strGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return "0"; return CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false);}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		public int iGetCanvasHeart {get{if(string.IsNullOrEmpty(_GetCanvasHeart)) return 0; return int.Parse(CEnc.Decrypt("_GetCanvasHeart", _GetCanvasHeart, false));}set{_GetCanvasHeart = CEnc.Encrypt("_GetCanvasHeart", value, false);}}
		private string _GetCanvasHeart;
		public string strCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return "0"; return CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false);}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		public int iCharacterIdx {get{if(string.IsNullOrEmpty(_CharacterIdx)) return 0; return int.Parse(CEnc.Decrypt("_CharacterIdx", _CharacterIdx, false));}set{_CharacterIdx = CEnc.Encrypt("_CharacterIdx", value, false);}}
		private string _CharacterIdx;
	}
	public List<mcd_OpengraphSendInfo> listOpengraphSendInfo;
	private CFileIOManager<mcd_OpengraphSendInfo> FIOM_OpengraphSendInfo;

	// 32. OpenEpisode
	[System.Serializable]
	public class mcd_OpenEpisodeInfo
	{
		/// <summary>
		/// Episode-open records hold an open type, ruby spent, a cool time and three friend ticket
		/// slots. The three TicketFriend fields read -1 when unset, unlike the other fields here,
		/// so a record with only TicketFriend1 set still reads -1 from iTicketFriend2 and
		/// iTicketFriend3.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strOpenType {get{if(string.IsNullOrEmpty(_OpenType)) return "0"; return CEnc.Decrypt("_OpenType", _OpenType, false);}set{_OpenType = CEnc.Encrypt("_OpenType", value, false);}}
		public int iOpenType {get{if(string.IsNullOrEmpty(_OpenType)) return 0; return int.Parse(CEnc.Decrypt("_OpenType", _OpenType, false));}set{_OpenType = CEnc.Encrypt("_OpenType", value, false);}}
		private string _OpenType;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt("_UseRuby", _UseRuby, false);}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt("_UseRuby", _UseRuby, false));}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		private string _UseRuby;
		public string strCoolTime {get{if(string.IsNullOrEmpty(_CoolTime)) return "0"; return CEnc.Decrypt("_CoolTime", _CoolTime, false);}set{_CoolTime = CEnc.Encrypt("_CoolTime", value, false);}}
		public int iCoolTime {get{if(string.IsNullOrEmpty(_CoolTime)) return 0; return int.Parse(CEnc.Decrypt("_CoolTime", _CoolTime, false));}set{_CoolTime = CEnc.Encrypt("_CoolTime", value, false);}}
		private string _CoolTime;
		public string strTicketFriend1 {get{if(string.IsNullOrEmpty(_TicketFriend1)) return "-1"; return CEnc.Decrypt("_TicketFriend1", _TicketFriend1, false);}set{_TicketFriend1 = CEnc.Encrypt("_TicketFriend1", value, false);}}
		public int iTicketFriend1 {get{if(string.IsNullOrEmpty(_TicketFriend1)) return -1; return int.Parse(CEnc.Decrypt("_TicketFriend1", _TicketFriend1, false));}set{_TicketFriend1 = CEnc.Encrypt("_TicketFriend1", value, false);}}
		private string _TicketFriend1;
		public string strTicketFriend2 {get{if(string.IsNullOrEmpty(_TicketFriend2)) return "-1"; return CEnc.Decrypt("_TicketFriend2", _TicketFriend2, false);}set{_TicketFriend2 = CEnc.Encrypt("_TicketFriend2", value, false);}}
		public int iTicketFriend2 {get{if(string.IsNullOrEmpty(_TicketFriend2)) return -1; return int.Parse(CEnc.Decrypt("_TicketFriend2", _TicketFriend2, false));}set{_TicketFriend2 = CEnc.Encrypt("_TicketFriend2", value, false);}}
		private string _TicketFriend2;
		public string strTicketFriend3 {get{if(string.IsNullOrEmpty(_TicketFriend3)) return "-1"; return CEnc.Decrypt("_TicketFriend3", _TicketFriend3, false);}set{_TicketFriend3 = CEnc.Encrypt("_TicketFriend3", value, false);}}
		public int iTicketFriend3 {get{if(string.IsNullOrEmpty(_TicketFriend3)) return -1; return int.Parse(CEnc.Decrypt("_TicketFriend3", _TicketFriend3, false));}set{_TicketFriend3 = CEnc.Encrypt("_TicketFriend3", value, false);}}
		private string _TicketFriend3;
	}
	public List<mcd_OpenEpisodeInfo> listOpenEpisodeInfo;
	private CFileIOManager<mcd_OpenEpisodeInfo> FIOM_OpenEpisodeInfo;

	// 33. Tutorial
	[System.Serializable]
	public class mcd_TutorialInfo
	{
		/// <summary>
		/// Tutorial records carry the device fields and a stage that is a string only, with no int
		/// view. The same type fills both listTutorialInfo and listTutorialEndInfo, so the list
		/// that holds a record is the only thing that separates a tutorial entry from a
		/// tutorial-end entry.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strLanguage_Code {get{if(string.IsNullOrEmpty(Language_Code)) return "0"; return CEnc.Decrypt("Language_Code", Language_Code, false);}set{Language_Code = CEnc.Encrypt("Language_Code", value, false);}}
		private string Language_Code;
		public string strLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return "0"; return CEnc.Decrypt("Login_OS", Login_OS, false);}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		public int iLogin_OS {get{if(string.IsNullOrEmpty(Login_OS)) return 0; return int.Parse(CEnc.Decrypt("Login_OS", Login_OS, false));}set{Login_OS = CEnc.Encrypt("Login_OS", value, false);}}
		private string Login_OS;
		public string strStage {get{if(string.IsNullOrEmpty(_Stage)) return "0"; return CEnc.Decrypt("_Stage", _Stage, false);}set{_Stage = CEnc.Encrypt("_Stage", value, false);}}
		private string _Stage;
	}
	public List<mcd_TutorialInfo> listTutorialInfo;
	/// <summary>
	/// A separate list with its own manager below, even though it uses the same record type as
	/// listTutorialInfo. Init_TutorialInfo creates both lists and both managers.
	/// </summary>
	public List<mcd_TutorialInfo> listTutorialEndInfo;
	private CFileIOManager<mcd_TutorialInfo> FIOM_TutorialInfo;
	private CFileIOManager<mcd_TutorialInfo> FIOM_TutorialEndInfo;

	// 34. DGameStart
	[System.Serializable]
	public class mcd_DGameStartInfo
	{
		/// <summary>
		/// DGameStartInfo and DGameEndInfo form their own start and end pair, separate from
		/// GameStartInfo and GameEndInfo, and have no device fields. iarrItemIdx parses the whole
		/// decrypted text as one int.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strPlayMode {get{if(string.IsNullOrEmpty(_PlayMode)) return "0"; return CEnc.Decrypt("_PlayMode", _PlayMode, false);}set{_PlayMode = CEnc.Encrypt("_PlayMode", value, false);}}
		private string _PlayMode;
		public string strarrItemIdx {get{if(string.IsNullOrEmpty(_arrItemIdx)) return "0"; return CEnc.Decrypt("_arrItemIdx", _arrItemIdx, false);}set{_arrItemIdx = CEnc.Encrypt("_arrItemIdx", value, false);}}
		public int iarrItemIdx {get{if(string.IsNullOrEmpty(_arrItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_arrItemIdx", _arrItemIdx, false));}set{_arrItemIdx = CEnc.Encrypt("_arrItemIdx", value, false);}}
		private string _arrItemIdx;
		public string strPlayKey {get{if(string.IsNullOrEmpty(_PlayKey)) return "0"; return CEnc.Decrypt("_PlayKey", _PlayKey, false);}set{_PlayKey = CEnc.Encrypt("_PlayKey", value, false);}}
		private string _PlayKey;
		public string strUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return "0"; return CEnc.Decrypt("_UseGold", _UseGold, false);}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		public int iUseGold {get{if(string.IsNullOrEmpty(_UseGold)) return 0; return int.Parse(CEnc.Decrypt("_UseGold", _UseGold, false));}set{_UseGold = CEnc.Encrypt("_UseGold", value, false);}}
		private string _UseGold;
	}
	public List<mcd_DGameStartInfo> listDGameStartInfo;
	private CFileIOManager<mcd_DGameStartInfo> FIOM_DGameStartInfo;

	// 35. DGameEnd
	[System.Serializable]
	public class mcd_DGameEndInfo
	{
		/// <summary>
		/// MaxLevel, arrUseItem, Result and PlayKey are string only here. arrItemIdx, play time,
		/// score, matching block, time by level, play combo and ruby spent have int views that
		/// default to 0 and throw on non-numeric text.
		/// </summary>
		public string strNow_Time {get{if(string.IsNullOrEmpty(Now_Time)) return "0"; return CEnc.Decrypt("Now_Time", Now_Time, false);}set{Now_Time = CEnc.Encrypt("Now_Time", value, false);}}
		private string Now_Time;
		public string strPlayMode {get{if(string.IsNullOrEmpty(_PlayMode)) return "0"; return CEnc.Decrypt("_PlayMode", _PlayMode, false);}set{_PlayMode = CEnc.Encrypt("_PlayMode", value, false);}}
		private string _PlayMode;
		public string strMaxLevel {get{if(string.IsNullOrEmpty(_MaxLevel)) return "0"; return CEnc.Decrypt("_MaxLevel", _MaxLevel, false);}set{_MaxLevel = CEnc.Encrypt("_MaxLevel", value, false);}}
		private string _MaxLevel;
		public string strarrItemIdx {get{if(string.IsNullOrEmpty(_arrItemIdx)) return "0"; return CEnc.Decrypt("_arrItemIdx", _arrItemIdx, false);}set{_arrItemIdx = CEnc.Encrypt("_arrItemIdx", value, false);}}
		public int iarrItemIdx {get{if(string.IsNullOrEmpty(_arrItemIdx)) return 0; return int.Parse(CEnc.Decrypt("_arrItemIdx", _arrItemIdx, false));}set{_arrItemIdx = CEnc.Encrypt("_arrItemIdx", value, false);}}
		private string _arrItemIdx;
		public string strarrUseItem {get{if(string.IsNullOrEmpty(_arrUseItem)) return "0"; return CEnc.Decrypt("_arrUseItem", _arrUseItem, false);}set{_arrUseItem = CEnc.Encrypt("_arrUseItem", value, false);}}
		private string _arrUseItem;
		public string strPlayTime {get{if(string.IsNullOrEmpty(_PlayTime)) return "0"; return CEnc.Decrypt("_PlayTime", _PlayTime, false);}set{_PlayTime = CEnc.Encrypt("_PlayTime", value, false);}}
		public int iPlayTime {get{if(string.IsNullOrEmpty(_PlayTime)) return 0; return int.Parse(CEnc.Decrypt("_PlayTime", _PlayTime, false));}set{_PlayTime = CEnc.Encrypt("_PlayTime", value, false);}}
		private string _PlayTime;
		public string strScore {get{if(string.IsNullOrEmpty(_Score)) return "0"; return CEnc.Decrypt("_Score", _Score, false);}set{_Score = CEnc.Encrypt("_Score", value, false);}}
		public int iScore {get{if(string.IsNullOrEmpty(_Score)) return 0; return int.Parse(CEnc.Decrypt("_Score", _Score, false));}set{_Score = CEnc.Encrypt("_Score", value, false);}}
		private string _Score;
		/// <summary>
		/// MatchingBlock, TimeByLevel and PlayCombo are independent counters. Nothing here derives
		/// one from another or from iScore, so each must be set on its own.
		/// </summary>
		public string strMatchingBlock {get{if(string.IsNullOrEmpty(_MatchingBlock)) return "0"; return CEnc.Decrypt("_MatchingBlock", _MatchingBlock, false);}set{_MatchingBlock = CEnc.Encrypt("_MatchingBlock", value, false);}}
		public int iMatchingBlock {get{if(string.IsNullOrEmpty(_MatchingBlock)) return 0; return int.Parse(CEnc.Decrypt("_MatchingBlock", _MatchingBlock, false));}set{_MatchingBlock = CEnc.Encrypt("_MatchingBlock", value, false);}}
		private string _MatchingBlock;
		public string strTimeByLevel {get{if(string.IsNullOrEmpty(_TimeByLevel)) return "0"; return CEnc.Decrypt("_TimeByLevel", _TimeByLevel, false);}set{_TimeByLevel = CEnc.Encrypt("_TimeByLevel", value, false);}}
		public int iTimeByLevel {get{if(string.IsNullOrEmpty(_TimeByLevel)) return 0; return int.Parse(CEnc.Decrypt("_TimeByLevel", _TimeByLevel, false));}set{_TimeByLevel = CEnc.Encrypt("_TimeByLevel", value, false);}}
		private string _TimeByLevel;
		public string strPlayCombo {get{if(string.IsNullOrEmpty(_PlayCombo)) return "0"; return CEnc.Decrypt("_PlayCombo", _PlayCombo, false);}set{_PlayCombo = CEnc.Encrypt("_PlayCombo", value, false);}}
		public int iPlayCombo {get{if(string.IsNullOrEmpty(_PlayCombo)) return 0; return int.Parse(CEnc.Decrypt("_PlayCombo", _PlayCombo, false));}set{_PlayCombo = CEnc.Encrypt("_PlayCombo", value, false);}}
		private string _PlayCombo;
		public string strUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return "0"; return CEnc.Decrypt("_UseRuby", _UseRuby, false);}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		public int iUseRuby {get{if(string.IsNullOrEmpty(_UseRuby)) return 0; return int.Parse(CEnc.Decrypt("_UseRuby", _UseRuby, false));}set{_UseRuby = CEnc.Encrypt("_UseRuby", value, false);}}
		private string _UseRuby;
		public string strResult {get{if(string.IsNullOrEmpty(_Result)) return "0"; return CEnc.Decrypt("_Result", _Result, false);}set{_Result = CEnc.Encrypt("_Result", value, false);}}
		private string _Result;
		public string strPlayKey {get{if(string.IsNullOrEmpty(_PlayKey)) return "0"; return CEnc.Decrypt("_PlayKey", _PlayKey, false);}set{_PlayKey = CEnc.Encrypt("_PlayKey", value, false);}}
		private string _PlayKey;
	}
	public List<mcd_DGameEndInfo> listDGameEndInfo;
	private CFileIOManager<mcd_DGameEndInfo> FIOM_DGameEndInfo;


	private void Init_JoinInfo()
	{
		// Replaces the join record with a fresh one; no manager exists for Join, so nothing else
		// is created here.
		mcd_joinInfo = new mcd_JoinInfo();
	}

	public void SaveJoinInfoFile()
	{
	}

	public bool LoadJoinInfoFile()
	{
		return false;
	}

	private void Init_LoginInfo()
	{
		// Creates only the list, because Login has no CFileIOManager, unlike every other list in
		// this class.
		listLoginInfo = new List<mcd_LoginInfo>();
	}

	public void SaveLoginInfoFile()
	{
	}

	public bool LoadLoginInfoFile()
	{
		return false;
	}

	/// <summary>
	/// Each Init_ method assigns fresh objects. Calling one again after Start drops the records
	/// already in that list and replaces its manager, and any code still holding the old list keeps
	/// adding to an object this class no longer references.
	/// </summary>
	private void Init_LogoutInfo()
	{
		listLogoutInfo = new List<mcd_LogoutInfo>();
		FIOM_LogoutInfo = new CFileIOManager<mcd_LogoutInfo>();
	}

	public void SaveLogoutInfoFile()
	{
	}

	public bool LoadLogoutInfoFile()
	{
		return false;
	}

	private void Init_WithdrawalInfo()
	{
		listWithdrawalInfo = new List<mcd_WithdrawalInfo>();
		FIOM_WithdrawalInfo = new CFileIOManager<mcd_WithdrawalInfo>();
	}

	public void SaveWithdrawalInfoFile()
	{
	}

	public bool LoadWithdrawalInfoFile()
	{
		return false;
	}

	private void Init_WithdrawalCancelInfo()
	{
		listWithdrawalCancelInfo = new List<mcd_WithdrawalCancelInfo>();
		FIOM_WithdrawalCancelInfo = new CFileIOManager<mcd_WithdrawalCancelInfo>();
	}

	public void SaveWithdrawalCancelInfoFile()
	{
	}

	public bool LoadWithdrawalCancelInfoFile()
	{
		return false;
	}

	private void Init_PatchStartInfo()
	{
		listPatchStartInfo = new List<mcd_PatchStartInfo>();
		FIOM_PatchStartInfo = new CFileIOManager<mcd_PatchStartInfo>();
	}

	public void SavePatchStartInfoFile()
	{
	}

	public bool LoadPatchStartInfoFile()
	{
		return false;
	}

	private void Init_PatchEndInfo()
	{
		listPatchEndInfo = new List<mcd_PatchEndInfo>();
		FIOM_PatchEndInfo = new CFileIOManager<mcd_PatchEndInfo>();
	}

	public void SavePatchEndInfoFile()
	{
	}

	public bool LoadPatchEndInfoFile()
	{
		return false;
	}

	private void Init_AppStartInfo()
	{
		listAppStartInfo = new List<mcd_AppStartInfo>();
		FIOM_AppStartInfo = new CFileIOManager<mcd_AppStartInfo>();
	}

	public void SaveAppStartInfoFile()
	{
	}

	public bool LoadAppStartInfoFile()
	{
		return false;
	}

	private void Init_LoadingEndInfo()
	{
		listLoadingEndInfo = new List<mcd_LoadingEndInfo>();
		FIOM_LoadingEndInfo = new CFileIOManager<mcd_LoadingEndInfo>();
	}

	public void SaveLoadingEndInfoFile()
	{
	}

	public bool LoadLoadingEndInfoFile()
	{
		return false;
	}

	private void Init_UnityStartInfo()
	{
		listUnityStartInfo = new List<mcd_UnityStartInfo>();
		FIOM_UnityStartInfo = new CFileIOManager<mcd_UnityStartInfo>();
	}

	public void SaveUnityStartInfoFile()
	{
	}

	public bool LoadUnityStartInfoFile()
	{
		return false;
	}

	private void Init_UnityLoadInfo()
	{
		listUnityLoadInfo = new List<mcd_UnityLoadInfo>();
		FIOM_UnityLoadInfo = new CFileIOManager<mcd_UnityLoadInfo>();
	}

	public void SaveUnityLoadInfoFile()
	{
	}

	public bool LoadUnityLoadInfoFile()
	{
		return false;
	}

	/// <summary>
	/// All setup happens here; nothing in Start loads saved files, so every list begins empty on
	/// each launch until some caller invokes a Load method. The Init_ calls run in an order
	/// unrelated to the section numbers. None reads state set by another, so that order can change,
	/// but mcd_LogfileNameInfo must still exist before any Save or Load call.
	/// </summary>
	void Start ()
	{
		// Keeps the object alive when another scene loads, so the lists and their records carry
		// across scenes. Unity honours this only for objects at the root of the hierarchy.
		DontDestroyOnLoad(this);
		
		// Created before the Init_ calls. The ItemLottery and HeartRequest save and load methods
		// read it and throw NullReferenceException if called before this line has run.
		mcd_LogfileNameInfo = new mcd_LogFileNameInfo();
		Init_JoinInfo();
		Init_LoginInfo();
		Init_LogoutInfo();
		Init_PatchStartInfo();
		Init_PatchEndInfo();
		Init_AppStartInfo();
		Init_LoadingEndInfo();
		Init_UnityStartInfo();
		Init_UnityLoadInfo();
		Init_WithdrawalInfo();
		Init_WithdrawalCancelInfo();
		Init_DGameStartInfo();
		Init_DGameEndInfo();
		Init_CashChargeInfo();
		Init_CashExchangeInfo();
		Init_FirstOpenInfo();
		Init_GameStartInfo();
		Init_GameEndInfo();
		Init_ItemBuyInfo();
		Init_ItemLotteryInfo();
		Init_InviteFriendInfo();
		Init_AttendInfo();
		Init_PresentInfo();
		Init_RankingInfo();
		Init_HeartSendInfo();
		Init_HeartRequestInfo();
		Init_EpisodeRequestInfo();
		Init_EpisodeSendInfo();
		Init_OpengraphSendInfo();
		Init_TutorialInfo();
		Init_OpenEpisodeInfo();
		Init_RewardInfo();
		Init_CharacterBuyInfo();
		Init_CharacterSellInfo();
		Init_CharacterChangeInfo();
	}

	/// <summary>
	/// Like the other Init_ methods, it replaces both the list and its manager. CharacterBuy, Sell
	/// and Change are set up last in Start, but nothing depends on that position.
	/// </summary>
	private void Init_CharacterBuyInfo()
	{
		listCharacterBuyInfo = new List<mcd_CharacterBuyInfo>();
		FIOM_CharacterBuyInfo = new CFileIOManager<mcd_CharacterBuyInfo>();
	}

	public void SaveCharacterBuyInfoFile()
	{
	}

	public bool LoadCharacterBuyInfoFile()
	{
		return false;
	}

	private void Init_CharacterSellInfo()
	{
		listCharacterSellInfo = new List<mcd_CharacterSellInfo>();
		FIOM_CharacterSellInfo = new CFileIOManager<mcd_CharacterSellInfo>();
	}

	public void SaveCharacterSellInfoFile()
	{
	}

	public bool LoadCharacterSellInfoFile()
	{
		return false;
	}

	private void Init_CharacterChangeInfo()
	{
		listCharacterChangeInfo = new List<mcd_CharacterChangeInfo>();
		FIOM_CharacterChangeInfo = new CFileIOManager<mcd_CharacterChangeInfo>();
	}

	public void SaveCharacterChangeInfoFile()
	{
	}

	public bool LoadCharacterChangeInfoFile()
	{
		return false;
	}

	private void Init_AttendInfo()
	{
		listAttendInfo = new List<mcd_AttendInfo>();
		FIOM_AttendInfo = new CFileIOManager<mcd_AttendInfo>();
	}

	public void SaveAttendInfoFile()
	{
	}

	public bool LoadAttendInfoFile()
	{
		return false;
	}

	private void Init_GameStartInfo()
	{
		listGameStartInfo = new List<mcd_GameStartInfo>();
		FIOM_GameStartInfo = new CFileIOManager<mcd_GameStartInfo>();
	}

	public void SaveGameStartInfoFile()
	{
	}

	public bool LoadGameStartInfoFile()
	{
		return false;
	}

	private void Init_GameEndInfo()
	{
		listGameEndInfo = new List<mcd_GameEndInfo>();
		FIOM_GameEndInfo = new CFileIOManager<mcd_GameEndInfo>();
	}

	public void SaveGameEndInfoFile()
	{
	}

	public bool LoadGameEndInfoFile()
	{
		return false;
	}

	private void Init_InviteFriendInfo()
	{
		listInviteFriendInfo = new List<mcd_InviteFriendInfo>();
		FIOM_InviteFriendInfo = new CFileIOManager<mcd_InviteFriendInfo>();
	}

	public void SaveInviteFriendInfoFile()
	{
	}

	public bool LoadInviteFriendInfoFile()
	{
		return false;
	}

	private void Init_ItemBuyInfo()
	{
		listItemBuyInfo = new List<mcd_ItemBuyInfo>();
		FIOM_ItemBuyInfo = new CFileIOManager<mcd_ItemBuyInfo>();
	}

	public void SaveItemBuyInfoFile()
	{
	}

	public bool LoadItemBuyInfoFile()
	{
		return false;
	}

	private void Init_ItemLotteryInfo()
	{
		listItemLotteryInfo = new List<mcd_ItemLotteryInfo>();
		FIOM_ItemLotteryInfo = new CFileIOManager<mcd_ItemLotteryInfo>();
	}

	/// <summary>
	/// Passes the whole current list and the fileItemLottery name to SaveFileList. The list stays
	/// in memory and is not cleared, so later Adds keep growing it, and the next save passes
	/// earlier entries again along with the new ones.
	/// </summary>
	public void SaveItemLotteryInfoFile()
	{
		FIOM_ItemLotteryInfo.SaveFileList(listItemLotteryInfo, mcd_LogfileNameInfo.fileItemLottery);
	}

	/// <summary>
	/// Replaces listItemLotteryInfo with whatever LoadFileListNoMD5 returns for fileItemLottery.
	/// Records added since Start and not yet saved are dropped by this assignment, so save first if
	/// they matter. Any other code holding the previous list keeps that old object.
	/// </summary>
	public bool LoadItemLotteryInfoFile()
	{
		listItemLotteryInfo = FIOM_ItemLotteryInfo.LoadFileListNoMD5(mcd_LogfileNameInfo.fileItemLottery);
		// Only null counts as a failure. A non-null list with no entries still returns true.
		if (listItemLotteryInfo != null)
			return true;
		// Ensures the field is never left null after a load. For example, when the manager returns
		// null, the list becomes empty with Count 0, the method returns false, and later Adds work
		// normally.
		listItemLotteryInfo = new List<mcd_ItemLotteryInfo>();
		return false;
	}

	private void Init_PresentInfo()
	{
		listPresentInfo = new List<mcd_PresentInfo>();
		FIOM_PresentInfo = new CFileIOManager<mcd_PresentInfo>();
	}

	public void SavePresentInfoFile()
	{
	}

	public bool LoadPresentInfoFile()
	{
		return false;
	}

	private void Init_RankingInfo()
	{
		listRankingInfo = new List<mcd_RankingInfo>();
		FIOM_RankingInfo = new CFileIOManager<mcd_RankingInfo>();
	}

	public void SaveRankingInfoFile()
	{
	}

	public bool LoadRankingInfoFile()
	{
		return false;
	}

	private void Init_CashChargeInfo()
	{
		listCashChargeInfo = new List<mcd_CashChargeInfo>();
		FIOM_CashChargeInfo = new CFileIOManager<mcd_CashChargeInfo>();
	}

	public void SaveCashChargeInfoFile()
	{
	}

	public bool LoadCashChargeInfoFile()
	{
		return false;
	}

	private void Init_CashExchangeInfo()
	{
		listCashExchangeInfo = new List<mcd_CashExchangeInfo>();
		FIOM_CashExchangeInfo = new CFileIOManager<mcd_CashExchangeInfo>();
	}

	public void SaveCashExchangeInfoFile()
	{
	}

	public bool LoadCashExchangeInfoFile()
	{
		return false;
	}

	private void Init_FirstOpenInfo()
	{
		mcd_firstOpenInfo = new mcd_FirstOpenInfo();
		FIOM_FirstOpenInfo = new CFileIOManager<mcd_FirstOpenInfo>();
	}

	public void SaveFirstOpenInfoFile()
	{
	}

	public bool LoadFirstOpenInfoFile()
	{
		return false;
	}

	private void Init_RewardInfo()
	{
		listRewardInfo = new List<mcd_RewardInfo>();
		FIOM_RewardInfo = new CFileIOManager<mcd_RewardInfo>();
	}

	public void SaveRewardInfoFile()
	{
	}

	public bool LoadRewardInfoFile()
	{
		return false;
	}

	private void Init_HeartSendInfo()
	{
		listHeartSendInfo = new List<mcd_HeartSendInfo>();
		FIOM_HeartSendInfo = new CFileIOManager<mcd_HeartSendInfo>();
	}

	public void SaveHeartSendInfoFile()
	{
	}

	public bool LoadHeartSendInfoFile()
	{
		return false;
	}

	private void Init_HeartRequestInfo()
	{
		listHeartRequestInfo = new List<mcd_HeartRequestInfo>();
		FIOM_HeartRequestInfo = new CFileIOManager<mcd_HeartRequestInfo>();
	}

	/// <summary>
	/// Passes the whole listHeartRequestInfo under fileRequest. As with the lottery list, nothing
	/// is cleared afterwards, so each save includes all records since the list was last replaced.
	/// </summary>
	public void SaveHeartRequestInfoFile()
	{
		FIOM_HeartRequestInfo.SaveFileList(listHeartRequestInfo, mcd_LogfileNameInfo.fileRequest);
	}

	/// <summary>
	/// Follows the same pattern as LoadItemLotteryInfoFile, but with fileRequest. The loaded list
	/// replaces the one in memory, and on a null result an empty list is installed and false is
	/// returned.
	/// </summary>
	public bool LoadHeartRequestInfoFile()
	{
		listHeartRequestInfo = FIOM_HeartRequestInfo.LoadFileListNoMD5(mcd_LogfileNameInfo.fileRequest);
		if (listHeartRequestInfo != null)
			return true;
		listHeartRequestInfo = new List<mcd_HeartRequestInfo>();
		return false;
	}

	private void Init_EpisodeRequestInfo()
	{
		listEpisodeRequestInfo = new List<mcd_EpisodeRequestInfo>();
		FIOM_EpisodeRequestInfo = new CFileIOManager<mcd_EpisodeRequestInfo>();
	}

	public void SaveEpisodeRequestInfoFile()
	{
	}

	public bool LoadEpisodeRequestInfoFile()
	{
		return false;
	}

	private void Init_EpisodeSendInfo()
	{
		listEpisodeSendInfo = new List<mcd_EpisodeSendInfo>();
		FIOM_EpisodeSendInfo = new CFileIOManager<mcd_EpisodeSendInfo>();
	}

	public void SaveEpisodeSendInfoFile()
	{
	}

	public bool LoadEpisodeSendInfoFile()
	{
		return false;
	}

	private void Init_OpengraphSendInfo()
	{
		listOpengraphSendInfo = new List<mcd_OpengraphSendInfo>();
		FIOM_OpengraphSendInfo = new CFileIOManager<mcd_OpengraphSendInfo>();
	}

	public void SaveOpengraphSendInfoFile()
	{
	}

	public bool LoadOpengraphSendInfoFile()
	{
		return false;
	}

	private void Init_OpenEpisodeInfo()
	{
		listOpenEpisodeInfo = new List<mcd_OpenEpisodeInfo>();
		FIOM_OpenEpisodeInfo = new CFileIOManager<mcd_OpenEpisodeInfo>();
	}

	public void SaveOpenEpisodeInfoFile()
	{
	}

	public bool LoadOpenEpisodeInfoFile()
	{
		return false;
	}

	/// <summary>
	/// Both tutorial lists and their two managers are set up here; the end list has no separate
	/// Init_ method, so calling this again resets both.
	/// </summary>
	private void Init_TutorialInfo()
	{
		listTutorialInfo = new List<mcd_TutorialInfo>();
		FIOM_TutorialInfo = new CFileIOManager<mcd_TutorialInfo>();
	
		listTutorialEndInfo = new List<mcd_TutorialInfo>();
		FIOM_TutorialEndInfo = new CFileIOManager<mcd_TutorialInfo>();
	}

	public void SaveTutorialInfoFile()
	{
	}

	public bool LoadTutorialInfoFile()
	{
		return false;
	}

	public void SaveTutorialEndInfoFile()
	{
	}

	public bool LoadTutorialEndInfoFile()
	{
		return false;
	}

	private void Init_DGameStartInfo()
	{
		listDGameStartInfo = new List<mcd_DGameStartInfo>();
		FIOM_DGameStartInfo = new CFileIOManager<mcd_DGameStartInfo>();
	}

	public void SaveDGameStartInfoFile()
	{
	}

	public bool LoadDGameStartInfoFile()
	{
		return false;
	}

	private void Init_DGameEndInfo()
	{
		listDGameEndInfo = new List<mcd_DGameEndInfo>();
		FIOM_DGameEndInfo = new CFileIOManager<mcd_DGameEndInfo>();
	}

	public void SaveDGameEndInfoFile()
	{
	}

	public bool LoadDGameEndInfoFile()
	{
		return false;
	}

	/// <summary>
	/// A plain holder of base names that the save and load methods pass to CFileIOManager. The
	/// fields are public and not readonly, so any caller can change a name at runtime; after that,
	/// Load looks under the new name, and earlier saves under the old name are not found.
	/// </summary>
	public class mcd_LogFileNameInfo
	{
		public string fileJoin = "fLogJoin";
		public string fileLogin = "fLogLogin";
		public string fileLogout = "fLogLogout";
		public string fileCashCharge = "fLogCashCharge";
		public string fileCashExchange = "fLogCashExchange";
		public string fileFirstOpen = "fLogFirstOpen";
		public string fileGameStart = "fLogGameStart";
		public string fileGameEnd = "fLogGameEnd";
		public string fileItemBuy = "fLogItemBuy";
		/// <summary>
		/// Read on each call by both SaveItemLotteryInfoFile and LoadItemLotteryInfoFile, so the
		/// pair stays in step as long as this value does not change between a save and the matching
		/// load.
		/// </summary>
		public string fileItemLottery = "fLogItemLottery";
		public string fileInviteFriend = "fLogInviteFriend";
		public string filePresent = "fLogPresent";
		public string fileRanking = "fLogRainking";
		public string fileAttend = "fLogAttend";
		public string fileCharacterBuy = "fLogCharacterBuy";
		public string fileCharacterSell = "fLogCharacterSell";
		public string fileCharacterChange = "fLogCharacterChange";
		public string fileTicketSend = "fLogTicketSend";
		public string fileTutorial = "fLogTutorial";
		public string fileTutorialEnd = "fLogTutorialEnd";
		/// <summary>
		/// HeartRequest saving and loading use this name, even though another field here,
		/// fileHeartSend, has a Heart-based name.
		/// </summary>
		public string fileRequest = "fLogRequest";
		public string fileRequestEpisode = "fLogRequestEpisode";
		public string fileEpisodeSend = "fLogEpisodeSend";
		public string fileOpengraphSend = "fLogOpengraphSend";
		public string fileOpenEpisode = "fLogOpenEpisode";
		public string fileHeartSend = "fLogHeartSend";
		public string fileReward = "fLogReward";
		public string fileAppStart = "fLogAppStart";
		public string fileLoadingEnd = "fLogLoadingEnd";
		public string fileUnityStart = "fLogUnityStart";
		public string fileUnityLoad = "fLogUnityLoad";
		public string filePatchStart = "fLogPatchStart";
		public string filePatchEnd = "fLogPatchEnd";
		/// <summary>
		/// The Withdrawal and DGame names use an "f" prefix without the "Log" the others share.
		/// Each name should stay distinct from the rest so that two lists never write under the
		/// same file name.
		/// </summary>
		public string fileWithdrawal = "fWithdrawal";
		public string fileWithdrawalCancel = "fWithdrawalCancel";
		public string fileDGameStart = "fDGameStart";
		public string fileDGameEnd = "fDGameEnd";
	}
}
