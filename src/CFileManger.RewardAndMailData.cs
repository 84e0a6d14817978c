/*
 * Defines data holders nested in CFileManger for episode state, reward items, local pushes, mail,
 * share links, purchases, SNS feed state, stage bundles and stage info, and keeps their values as
 * encrypted strings. Each property reads and writes one string field. The setter passes the value
 * to CEnc.Encrypt with a key text and a flag, and the getter passes the stored text back to
 * CEnc.Decrypt. Most fields have both a string view and an int or long view over the same field,
 * so writing either one replaces what the other reads. The numeric views parse the decrypted text,
 * and some getters return a fixed default instead when the field is null or empty.
 */
using UnityEngine;

using System;


public partial class CFileManger : SingletonNotCreate<CFileManger> {

	public partial class mcd_EpisodeInfo
	{
		/// <summary>
		/// strEpisodeNew and iEpisodeNew share the field _EpisodeNew and the key "_EpisodeNew". A
		/// write through either view replaces the value the other one reads.
		/// </summary>
		public string strEpisodeNew {
			get {
				// This getter and both setters pass the same key text "_EpisodeNew" and the flag
				// true. If the key is renamed, all three calls should be changed together. There
				// is no empty guard, so an unset field goes straight to Decrypt.
				return CEnc.Decrypt ("_EpisodeNew", _EpisodeNew, true);
				
			}
			set {
				_EpisodeNew = CEnc.Encrypt ("_EpisodeNew", value,true);
			}
		}			
		public int iEpisodeNew {
			get {
				// int.Parse throws a FormatException when the decrypted text is not a whole
				// number. For example, a value such as "abc" written through strEpisodeNew fails
				// here, although strEpisodeNew still returns it.
				return int.Parse( CEnc.Decrypt ("_EpisodeNew", _EpisodeNew, true));
				
			}
			set {
				// The int goes to CEnc.Encrypt directly, without a ToString call here. Both
				// setters end in _EpisodeNew, so whichever view was written last decides what both
				// getters see.
				_EpisodeNew = CEnc.Encrypt ("_EpisodeNew", value, true);
				
			}
		}
		/// <summary>
		/// An unset or empty _TicketFriend1 reads as "-1" and Decrypt is never called.
		/// iTicketFriend1 returns the matching -1, so both views agree on the default.
		/// </summary>
		public string strTicketFriend1 {
			get {
				if (string.IsNullOrEmpty(_TicketFriend1))
				{
					return "-1";
				}
				
				return CEnc.Decrypt ("_TicketFriend1", _TicketFriend1, true);
				
			}
			set {
				_TicketFriend1 = CEnc.Encrypt ("_TicketFriend1", value,true);
			}
		}			
		public int iTicketFriend1 {
			get {
				// The guard runs before Decrypt and int.Parse, so a fresh record gives -1 here
				// instead of throwing from int.Parse.
				if (string.IsNullOrEmpty(_TicketFriend1))
				{
					return  -1;
				}
				return int.Parse( CEnc.Decrypt ("_TicketFriend1", _TicketFriend1, true));
				
			}
			set {
				_TicketFriend1 = CEnc.Encrypt ("_TicketFriend1", value, true);				
			}
		}
		/// <summary>
		/// The second and third ticket-friend slots repeat the first slot's pattern with their own
		/// field and key. The "-1"/-1 default appears in six accessors in total, so changing it
		/// means editing each of them.
		/// </summary>
		public string strTicketFriend2 {
			get {
				if (string.IsNullOrEmpty(_TicketFriend2))
				{
					return "-1";
				}
				
				return CEnc.Decrypt ("_TicketFriend2", _TicketFriend2, true);
				
			}
			set {
				_TicketFriend2 = CEnc.Encrypt ("_TicketFriend2", value,true);
			}
		}			
		public int iTicketFriend2 {
			get {
				if (string.IsNullOrEmpty(_TicketFriend2))
				{
					return  -1;
				}
				return int.Parse( CEnc.Decrypt ("_TicketFriend2", _TicketFriend2, true));
				
			}
			set {
				_TicketFriend2 = CEnc.Encrypt ("_TicketFriend2", value, true);				
			}
		}
		public string strTicketFriend3 {
			get {
				if (string.IsNullOrEmpty(_TicketFriend3))
				{
					return "-1";
				}				
				return CEnc.Decrypt ("_TicketFriend3", _TicketFriend3, true);				
			}
			set {
				_TicketFriend3 = CEnc.Encrypt ("_TicketFriend3", value,true);
			}
		}			
		public int iTicketFriend3 {
			get {
				if (string.IsNullOrEmpty(_TicketFriend3))
				{
					return  -1;
				}
				return int.Parse( CEnc.Decrypt ("_TicketFriend3", _TicketFriend3, true));
				
			}
			set {
				_TicketFriend3 = CEnc.Encrypt ("_TicketFriend3", value, true);				
			}
		}
		/// <summary>
		/// The ServerTime pair has no empty guard, unlike the ticket-friend slots. Reading
		/// iServerTime before any write sends the raw field to Decrypt and then to int.Parse.
		/// </summary>
		public string strServerTime {
			get {
				return CEnc.Decrypt ("_ServerTime", _ServerTime, true);
				
			}
			set {
				_ServerTime = CEnc.Encrypt ("_ServerTime", value,true);
			}
		}			
		public int iServerTime {
			get {
				return int.Parse( CEnc.Decrypt ("_ServerTime", _ServerTime, true));
				
			}
			set {
				_ServerTime = CEnc.Encrypt ("_ServerTime", value, true);
				
			}
		}
		
		/// <summary>
		/// The EpisodeOpenTime pair follows the same unguarded pattern, with the key
		/// "_EpisodeOpenTime" on every call.
		/// </summary>
		public string strEpisodeOpenTime {
			get {
				return CEnc.Decrypt ("_EpisodeOpenTime", _EpisodeOpenTime, true);
				
			}
			set {
				_EpisodeOpenTime = CEnc.Encrypt ("_EpisodeOpenTime", value,true);
			}
		}			
		public int iEpisodeOpenTime {
			get {
				return int.Parse( CEnc.Decrypt ("_EpisodeOpenTime", _EpisodeOpenTime, true));
				
			}
			set {
				_EpisodeOpenTime = CEnc.Encrypt ("_EpisodeOpenTime", value,true);
				
			}
		}		
		
		/// <summary>
		/// Ticket_Ruby is the field's own name, with no leading underscore, and the key text uses
		/// that same spelling. When the field is unset or empty, the string view returns "30".
		/// </summary>
		public string strTicket_Ruby
		{
			get {
				if (string.IsNullOrEmpty(Ticket_Ruby))
					return "30";
				return CEnc.Decrypt ("Ticket_Ruby", Ticket_Ruby, true);
			}
			set {
				Ticket_Ruby = CEnc.Encrypt ("Ticket_Ruby", value, true);
			}
		}		
		
		public int iTicket_Ruby
		{
			get {
				// This default matches strTicket_Ruby: an empty field reads as 30 in both views
				// without calling CEnc.
				if (string.IsNullOrEmpty(Ticket_Ruby))
					return  30;
				
				return int.Parse( CEnc.Decrypt("Ticket_Ruby", Ticket_Ruby, true) );
			}
			set {
				Ticket_Ruby = CEnc.Encrypt("Ticket_Ruby", value, true);
			}
		}
		
	}
	
	
	/// <summary>
	/// Reward entry holding an encrypted item number and count. Its getters have no null or empty
	/// checks, so both int views need their field written before they are read.
	/// </summary>
	public class mcd_EventRewardItem
	{
		private string _ItemNum;		
		private string _ItemCount;	
		
		public mcd_EventRewardItem()
		{
			
		}
		
		public int iItemNum {
			get {
				// Decrypt output goes straight into int.Parse. A count stored as text such as ""
				// or "x" through strItemNum makes this getter throw.
				return int.Parse( CEnc.Decrypt ("_ItemNum", _ItemNum, true));
				
			}
			set {
				_ItemNum = CEnc.Encrypt ("_ItemNum", value,true);
			}
		}	
		
		public string strItemNum {
			get {				
				return CEnc.Decrypt ("_ItemNum", _ItemNum, true);				
			}
			set {
				_ItemNum = CEnc.Encrypt ("_ItemNum", value,true);
			}
		}				
		
		public int iItemCount {
			get {
				return int.Parse( CEnc.Decrypt ("_ItemCount", _ItemCount, true));
				
			}
			set {
				_ItemCount = CEnc.Encrypt ("_ItemCount", value,true);
			}
		}	
		
		public string strItemCount {
			get {				
				return CEnc.Decrypt ("_ItemCount", _ItemCount, true);				
			}
			set {
				_ItemCount = CEnc.Encrypt ("_ItemCount", value,true);
			}
		}		
	}
	
	
	/// <summary>
	/// Same shape as mcd_EventRewardItem, but every getter checks for null or empty first. A new
	/// instance reads iItemNum 0, strItemNum "0", iItemCount 0 and strItemCount "0" without
	/// touching CEnc.
	/// </summary>
	public class mcd_RewardItem
	{
		private string _ItemNum;		
		private string _ItemCount;				
		
		public mcd_RewardItem()
		{
			
		}
		
		public int iItemNum {
			get {
				
				// This check comes before Decrypt, so an empty field never reaches int.Parse.
				if (string.IsNullOrEmpty(_ItemNum))
				{
					return 0;
				}
				return int.Parse( CEnc.Decrypt ("_ItemNum", _ItemNum, true));
				
			}
			set {
				_ItemNum = CEnc.Encrypt ("_ItemNum", value,true);
			}
		}	
		
		public string strItemNum {
			get {
				
				if (string.IsNullOrEmpty(_ItemNum))
				{
					return "0";
				}
				return CEnc.Decrypt ("_ItemNum", _ItemNum, true);				
			}
			set {
				_ItemNum = CEnc.Encrypt ("_ItemNum", value,true);
			}
		}				
		
		public int iItemCount {
			get {
				if (string.IsNullOrEmpty(_ItemCount))
				{
					return 0;
				}
				return int.Parse( CEnc.Decrypt ("_ItemCount", _ItemCount, true));
				
			}
			set {
				_ItemCount = CEnc.Encrypt ("_ItemCount", value,true);
			}
		}	
		
		public string strItemCount {
			get {
				if (string.IsNullOrEmpty(_ItemCount))
				{
					return "0";
				}
				
				return CEnc.Decrypt ("_ItemCount", _ItemCount, true);				
			}
			set {
				_ItemCount = CEnc.Encrypt ("_ItemCount", value,true);
			}
		}		
	}
	
	
	/// <summary>
	/// Local push entry with an id, a time and a message. Each of its getters passes false as the
	/// last argument to Decrypt, and strMsg has only a string view.
	/// </summary>
	[System.Serializable]
	public class mcd_LocalPush
	{
		
		public mcd_LocalPush()
		{
			
		}		
		
		private string _Id;		
		/// <summary>
		/// strId and iId share _Id under the key "_Id". Neither getter guards an unset field.
		/// </summary>
		public string strId {
			get {				
				return CEnc.Decrypt ("_Id", _Id, false);				
			}
			set {
				_Id = CEnc.Encrypt ("_Id", value,false);
			}
		}
		
		public int iId {
			get {
				return int.Parse( CEnc.Decrypt ("_Id", _Id, false));				
			}
			set {
				_Id = CEnc.Encrypt ("_Id", value, true);				
			}
		}
		
		
		
		private string _Time;		
		public string strTime {
			get {
				return CEnc.Decrypt ("_Time", _Time, false);				
			}
			set {
				_Time = CEnc.Encrypt ("_Time", value,false);
			}
		}
		
		/// <summary>
		/// The time is parsed with long.Parse, so a value such as 3000000000, which is too large
		/// for int, still reads back. Text that is not numeric throws a FormatException.
		/// </summary>
		public long lTime {
			get {
				return long.Parse( CEnc.Decrypt ("_Time", _Time, false));				
			}
			set {
				_Time = CEnc.Encrypt ("_Time", value, true);				
			}
		}		
		
		
		
		private string _Msg;		
		public string strMsg {
			get {
				return CEnc.Decrypt ("_Msg", _Msg, false);				
			}	
			set {
				_Msg = CEnc.Encrypt ("_Msg", value, false);				
			}
		}
		
	}
	
	/// <summary>
	/// Mail record with a number, item type, item time, sender, message, item count, item kind,
	/// _LeaveUser and a validity time. None of its getters checks for null or empty, so each
	/// numeric getter depends on its field having been written.
	/// </summary>
	[System.Serializable]
	public class mcd_Mail
	{		
		public mcd_Mail()
		{
			
		}
		
		private string _Mail_Num;		
		public string strMail_Num {
			get {
				return CEnc.Decrypt ("_Mail_Num", _Mail_Num, true);
				
			}	
			set {
				_Mail_Num = CEnc.Encrypt ("_Mail_Num", value, true);				
			}
		}
		
		/// <summary>
		/// Returns the parsed mail number from the same field that strMail_Num exposes as text.
		/// </summary>
		public int iMail_Num {
			get {
				return int.Parse( CEnc.Decrypt ("_Mail_Num", _Mail_Num, true));				
				
			}
			set {
				_Mail_Num = CEnc.Encrypt ("_Mail_Num", value, true);				
			}
		}
		
		private string _Item_Type;		
		public string strItem_Type {
			get {
				return CEnc.Decrypt ("_Item_Type", _Item_Type, true);
				
			}
			set {
				_Item_Type = CEnc.Encrypt ("_Item_Type", value, true);				
			}
		}
		
		public int iItem_Type {
			get {
				return int.Parse( CEnc.Decrypt ("_Item_Type", _Item_Type, true));				
				
			}
			set {
				_Item_Type = CEnc.Encrypt ("_Item_Type", value, true);				
			}
		}		
		
		private string _Item_Time;		
		public string strItem_Time {
			get {
				return CEnc.Decrypt ("_Item_Time", _Item_Time, true);
				
			}
			set {
				_Item_Time = CEnc.Encrypt ("_Item_Time", value, true);				
			}
		}
		
		public int iItem_Time {
			get {
				return int.Parse( CEnc.Decrypt ("_Item_Time", _Item_Time, true));				
				
			}
			set {
				_Item_Time = CEnc.Encrypt ("_Item_Time", value, true);				
			}
		}
		
		private string _SendUser_DBNum;		
		/// <summary>
		/// strSendUser_DBNum and iSendUser_DBNum share one field. The sender name and message below
		/// have string views only.
		/// </summary>
		public string strSendUser_DBNum {
			get {
				return CEnc.Decrypt ("_SendUser_DBNum", _SendUser_DBNum, true);
				
			}
			set {
				_SendUser_DBNum = CEnc.Encrypt ("_SendUser_DBNum", value,true);
			}
		}
		
		public int iSendUser_DBNum {
			get {
				return int.Parse( CEnc.Decrypt ("_SendUser_DBNum", _SendUser_DBNum, true));				
			}	
			set {
				_SendUser_DBNum = CEnc.Encrypt ("_SendUser_DBNum", value, true);				
			}
		}
		
		private string _SendUser_Name;		
		public string strSendUser_Name {
			get {
				return CEnc.Decrypt ("_SendUser_Name", _SendUser_Name, true);				
			}
			
			set {
				_SendUser_Name = CEnc.Encrypt ("_SendUser_Name", value, true);				
			}
		}			
		
		private string _Message;		
		public string strMessage {
			get {
				return CEnc.Decrypt ("_Message", _Message, true);
				
			}
			set {
				_Message = CEnc.Encrypt ("_Message", value,true);
			}
		}			
		
		private string _Item_Count;
		
		/// <summary>
		/// Both count accessors use the key "_ItemCount" rather than the field's own name
		/// _Item_Count. That key text must stay the same on the getter and setter sides.
		/// </summary>
		public string strItem_Count {
			get {
				return CEnc.Decrypt ("_ItemCount", _Item_Count, true);				
			}
			set {
				_Item_Count = CEnc.Encrypt ("_ItemCount", value,true);
			}
		}	
		
		public int iItem_Count {
			get {
				return int.Parse( CEnc.Decrypt ("_ItemCount", _Item_Count, true));				
			}
			set {
				_Item_Count = CEnc.Encrypt ("_ItemCount", value, true);				
			}
		}	
		
		private string _Send_FBID;		
		public string strSend_FBID {
			get {
				return CEnc.Decrypt ("_Send_FBID", _Send_FBID, true);				
			}
			set {
				
				_Send_FBID = CEnc.Encrypt ("_Send_FBID", value, true);
			}
		}
		private string _ItemKind;		
		public string strItemKind {
			get {
				return CEnc.Decrypt ("_ItemKind", _ItemKind, true);
			}
			set {
				
				_ItemKind = CEnc.Encrypt ("_ItemKind", value,true);
			}
		}
		
		/// <summary>
		/// Parsed view of _ItemKind. It throws from int.Parse when the field holds text that is not
		/// a number.
		/// </summary>
		public int iItemKind {
			get {
				return int.Parse( CEnc.Decrypt ("_ItemKind", _ItemKind, true));				
			}
			set {		
				_ItemKind = CEnc.Encrypt ("_ItemKind", value, true);
			}
		}		
		
		private string _LeaveUser;		
		/// <summary>
		/// _LeaveUser is reached only through this int view; no string accessor exists for it.
		/// </summary>
		public int iLeaveUser {
			get {
				return int.Parse( CEnc.Decrypt ("_LeaveUser", _LeaveUser, true));				
			}
			set {
				_LeaveUser = CEnc.Encrypt ("_LeaveUser", value, true);				
			}
		}	
		
		private string _Valid_Time;
		
		public string strValid_Time {
			get {
				return CEnc.Decrypt ("_Valid_Time", _Valid_Time, true);				
			}
			set {
				_Valid_Time = CEnc.Encrypt ("_Valid_Time", value, true);				
			}
		}	
		
		
		/// <summary>
		/// Reads the validity time as a long, so values beyond int range parse. strValid_Time
		/// returns the same decrypted text without parsing it.
		/// </summary>
		public long lValid_Time {
			get {
				return long.Parse( CEnc.Decrypt ("_Valid_Time", _Valid_Time, true));				
			}
			set {
				_Valid_Time = CEnc.Encrypt ("_Valid_Time", value, true);				
			}
		}			
	}
	
	/// <summary>
	/// Holds one encrypted URL under the key "mcd_OpenGraphLink _URL", with false as the flag on
	/// both the Decrypt and the Encrypt call.
	/// </summary>
	[System.Serializable]
	public class mcd_OpenGraphLink
	{
		
		public mcd_OpenGraphLink()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphLink _URL", _URL,false);
				
			}
			set {
				_URL = CEnc.Encrypt ("mcd_OpenGraphLink _URL", value,false);
			}
		}							
	}
	
	
	
	/// <summary>
	/// Each of the following link holders keeps a single _URL field behind strURL. Its getter
	/// decrypts with a key text and false, and its setter calls the Encrypt overload that takes
	/// only the value and the flag.
	/// </summary>
	[System.Serializable]
	public class mcd_OpenGraphLevelClear
	{
		
		public mcd_OpenGraphLevelClear()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphLevelClear _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value, false );
			}
		}							
	}
	
	[System.Serializable]
	public class mcd_OpenGraphMaxScore
	{
		
		public mcd_OpenGraphMaxScore()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphMaxScore _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value,false);
			}
		}							
	}
	
	[System.Serializable]
	public class mcd_OpenGraphEpisodeOpen
	{
		
		public mcd_OpenGraphEpisodeOpen()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphEpisodeOpen _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value,false);
			}
		}							
	}
	
	[System.Serializable]
	public class mcd_OpenGraphEpisodeClear
	{
		
		public mcd_OpenGraphEpisodeClear()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphEpisodeOpen _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value,false);
			}
		}							
	}
	
	[System.Serializable]
	public class mcd_OpenGraphLevelCleared
	{
		
		public mcd_OpenGraphLevelCleared()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_OpenGraphLevelCleared _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value,false);
			}
		}							
	}
	
	
	[System.Serializable]
	public class mcd_OpenGraphFriendFeed
	{
		
		public mcd_OpenGraphFriendFeed()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				
				
				return CEnc.Decrypt ("mcd_OpenGraphFriendFeed _URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt (value,false);
			}
		}							
	}
	
	/// <summary>
	/// Uses the key "mcd_FacebookImage_URL", with no space in it, on both the getter and the
	/// setter, and false as the flag.
	/// </summary>
	[System.Serializable]
	public class mcd_FacebookImage
	{
		
		public mcd_FacebookImage()
		{
			
		}		
		private string _URL;		
		public string strURL {
			get {
				return CEnc.Decrypt ("mcd_FacebookImage_URL", _URL, false);
				
			}
			set {
				_URL = CEnc.Encrypt ("mcd_FacebookImage_URL",value,false);
			}
		}							
	}
	
	
	/// <summary>
	/// Purchase record with transaction, product and application ids. Each of them is passed to
	/// CEnc with its own key and the flag true.
	/// </summary>
	[System.Serializable]
	public class mcd_PurchaseItem
	{
		public mcd_PurchaseItem()
		{
			
		}
		
		private string _TransactionId;
		
		public string strTransactionId
		{
			get {
				// String-only accessor; the transaction id has no numeric view.
				return CEnc.Decrypt ("_TransactionId", _TransactionId, true);
				
			}
			set {
				_TransactionId = CEnc.Encrypt ("_TransactionId", value, true);
			}
		}
		private string _ProductId;
		
		public string strProductId
		{
			get {
				return CEnc.Decrypt ("_ProductId", _ProductId, true);
				
			}
			set {
				_ProductId = CEnc.Encrypt ("_ProductId", value, true);
			}
		}
		private string _ApplicationId;
		
		public string strApplicationId
		{
			get {
				return CEnc.Decrypt ("_ApplicationId", _ApplicationId, true);
				
			}
			set {
				_ApplicationId = CEnc.Encrypt ("_ApplicationId", value, true);
			}
		}
		public int iStage_no
		{
			get {
				return int.Parse (CEnc.Decrypt ("_ApplicationId", _ApplicationId, true));
			}
			set {
				_ApplicationId = CEnc.Encrypt ("_ApplicationId", value, true);
			}
		}
	}
	
	/// <summary>
	/// SNS feed state with a feed type and a data time. It uses the Encrypt and Decrypt overloads
	/// without a key text.
	/// </summary>
	[System.Serializable]
	public class mcd_SNS {
		
		public mcd_SNS()
		{
			// Assigning through the setters stores "0" and "-9" in encrypted form from
			// construction on. The getters fall back to the same texts when a field is null, so
			// readers see these values either way.
			strFeedType="0";
			strData_time="-9";
		}		
		
		private string _FeedType;		
		public string strFeedType {
			get {
				// Only null is checked here; an empty string would still be handed to Decrypt.
				if (_FeedType != null)
				{
					return  CEnc.Decrypt (_FeedType, false);
				}
				return "0";
			}
			set {
				_FeedType = CEnc.Encrypt (value, false);
			}
		}				
		
		private string _Data_time;		
		public string strData_time {
			get {
				if (_Data_time != null)
				{			
					return CEnc.Decrypt (_Data_time,false);					
				}
				return "-9";
			}
			set {
				_Data_time = CEnc.Encrypt (value,false);
			}
		}		
	}
	
	/// <summary>
	/// Purchase report with a device key, version code, buy time, country code, item type and
	/// index, gains, spends, result and the My_* values. Most of these are encrypted with the flag
	/// true.
	/// </summary>
	[System.Serializable]
	public class mcd_SendBuyItem 
	{
		public mcd_SendBuyItem()
		{
			
		}
		
		private string deviceKey;
		public string DeviceKey {
			get {
				// Returns null only when DeviceKey has never been set. Otherwise the stored text
				// is decrypted under the key "deviceKey".
				if (deviceKey != null)
				{
					return CEnc.Decrypt ("deviceKey", deviceKey,false);
				}
				else
				{
					return null;
				}
			}
			set {
				// A null value is replaced with "not" before encryption. Once the setter has run,
				// the getter never returns null.
				if (value == null)
				{
					value = "not";
				}
				deviceKey = CEnc.Encrypt ("deviceKey", value,false);
			}
		}
		
		private string _VerCode;
				
		public int iVerCode {
			get {
				// An unset _VerCode reads as CEnc.VERCODE, so a new instance reports that value
				// without any assignment. A stored value is decrypted with the flag false.
				if ( _VerCode != null)		
				{
					return int.Parse( CEnc.Decrypt ("_VerCode", _VerCode, false) );
				} else
				{
					return CEnc.VERCODE;
				}
			}
			
			set {
				_VerCode = CEnc.Encrypt ("_VerCode",value,false);
			}
		}	
		private string _Buy_time;
		
		public string strBuy_time {
			get {
				return CEnc.Decrypt ("_Buy_time", _Buy_time, true);
				
			}
			set {
				_Buy_time = CEnc.Encrypt ("_Buy_time",value,true);
			}
		}	
		private string _Country_code;
		
		public string strCountry_code {
			get {
				return CEnc.Decrypt ("_Country_code", _Country_code, true);
				
			}	
			set {
				_Country_code = CEnc.Encrypt ("_Country_code", value, true);
			}
		}
		
		private string _Item_type;
		
		public string strItem_type {
			get {
				return CEnc.Decrypt ("_Item_type", _Item_type, true);
				
			}
			set {
				_Item_type = CEnc.Encrypt ("_Item_type", value, true);
			}
		}
		
		public int iItem_type {
			get {
				// Parses the decrypted item type. Text written through strItem_type has to be
				// numeric, or this throws.
				return int.Parse( CEnc.Decrypt ("_Item_type", _Item_type, true));
			}	
			set {
				_Item_type = CEnc.Encrypt ("_Item_type",value,true);
			}
		}					
		private string _Item_index;
		
		public string strItem_index {
			get {
				return CEnc.Decrypt ("_Item_index", _Item_index, true);
				
			}
			set {				
				_Item_index = CEnc.Encrypt ("_Item_index", value,true );
			}
		}
		/// <summary>
		/// Parsed view of _Item_index, sharing the field with strItem_index.
		/// </summary>
		public int iItem_index {
			get {
				return int.Parse( CEnc.Decrypt ("_Item_index", _Item_index, true));
				
			}
			set {
				_Item_index = CEnc.Encrypt ("_Item_index", value, true);
			}
		}
		private string _Get_gold;
		
		public string strGet_gold {
			get {				
				return CEnc.Decrypt ("_Get_gold", _Get_gold, true);				
			}
			set {				
				_Get_gold = CEnc.Encrypt ("_Get_gold", value,true);
			}
		}
		/// <summary>
		/// iGet_gold and iGet_heart parse their fields with no guard. Reading them before they are
		/// set sends the raw field to Decrypt.
		/// </summary>
		public int iGet_gold {
			get {
				return int.Parse( CEnc.Decrypt ("_Get_gold", _Get_gold, true));				
			}
			set {
				_Get_gold = CEnc.Encrypt ("_Get_gold", value,true);				
			}
		}
		
		private string _Get_heart;
		
		public string strGet_heart {
			get {
				return CEnc.Decrypt ("_Get_heart", _Get_heart, true);				
			}			
			set {				
				_Get_heart = CEnc.Encrypt ("_Get_heart", value,true);
			}
		}

		public int iGet_heart {
			get {
				return int.Parse( CEnc.Decrypt ("_Get_heart", _Get_heart, true));				
			}			
			set {
				_Get_heart = CEnc.Encrypt ("_Get_heart", value, true);				
			}
		}
		private string _Use_ruby;
		
		public string strUse_ruby {
			get {
				return CEnc.Decrypt ("_Use_ruby", _Use_ruby, true);
				
			}
			set {				
				_Use_ruby = CEnc.Encrypt ("_Use_ruby", value,true);
			}
		}
		public int iUse_ruby {
			get {
				// Among the gain and spend getters, only iUse_ruby guards its field, and only
				// against null. An unset _Use_ruby reads as 0, while an empty string would still
				// go through Decrypt and int.Parse.
				if ( _Use_ruby == null)
				{
					return 0;
				}
				
				return int.Parse( CEnc.Decrypt ("_Use_ruby", _Use_ruby, true));
				
			}
			set {
				_Use_ruby = CEnc.Encrypt ("_Use_ruby", value, true);
				
			}
		}		
		private string _Use_gold;
		
		public string strUse_gold {
			get {
				return CEnc.Decrypt ("_Use_gold", _Use_gold, true);				
			}
			set {
				_Use_gold = CEnc.Encrypt ("_Use_gold", value,true);
			}
		}
		public int iUse_gold {
			get {
				return int.Parse( CEnc.Decrypt ("_Use_gold", _Use_gold, true));				
			}
			set {
				_Use_gold = CEnc.Encrypt ("_Use_gold", value ,true);
			}
		}
		
		/// <summary>
		/// iresult is declared above its field _result. Member order does not matter in C#, so it
		/// pairs with _result like any other accessor.
		/// </summary>
		public int iresult {
			get {
				return int.Parse( CEnc.Decrypt ("_result", _result, true));				
			}
			set {
				_result = CEnc.Encrypt ("_result", value,true);				
			}
		}
		
		private string _result;		
		private string _My_ruby;
		
		/// <summary>
		/// The My_* pairs from here on share one pattern: a string view and an int view over one
		/// field, a key equal to the field name, the flag true, and no empty guard.
		/// </summary>
		public string strMy_ruby {
			get {
				return CEnc.Decrypt ("_My_ruby", _My_ruby,true );
				
			}
			set {
				_My_ruby = CEnc.Encrypt ("_My_ruby",value,true);
			}
		}	
		public int iMy_ruby {
			get {
				return int.Parse( CEnc.Decrypt( "_My_ruby", _My_ruby, true ) );				
			}
			
			set {
				_My_ruby = CEnc.Encrypt ("_My_ruby",value,true);
			}
		}		
		private string _My_gold;
		
		public string strMy_gold {
			get {
				return CEnc.Decrypt ("_My_gold", _My_gold, true);				
			}
			set {
				_My_gold = CEnc.Encrypt ("_My_gold",value,true);
			}
		}	
		public int iMy_gold {
			get {
				return int.Parse( CEnc.Decrypt ("_My_gold", _My_gold, true));				
			}
			
			set {
				_My_gold = CEnc.Encrypt ("_My_gold",value,true);
			}
		}
		private string _My_heart;
		
		public string strMy_heart {
			get {
				return CEnc.Decrypt ("_My_heart", _My_heart, true);				
			}
			
			set {
				_My_heart = CEnc.Encrypt ("_My_heart",value,true);
			}
		}	
		public int iMy_heart {
			get {
				return int.Parse( CEnc.Decrypt ("_My_heart", _My_heart, true));				
			}
			
			set {
				_My_heart = CEnc.Encrypt ("_My_heart",value,true);
			}
		}	
		private string _My_spray;
		
		public string strMy_spray {
			get {
				return CEnc.Decrypt ("_My_spray", _My_spray, true);				
			}
			
			set {
				_My_spray = CEnc.Encrypt ("_My_spray",value,true);
			}
		}	
		public int iMy_spray {
			get {
				return int.Parse( CEnc.Decrypt ("_My_spray", _My_spray, true));				
			}
			
			set {
				_My_spray = CEnc.Encrypt ("_My_spray",value,true);
			}
		}
		private string _My_undo;		
		
		public string strMy_undo {
			get {
				return CEnc.Decrypt ("_My_undo", _My_undo, true);
				
			}
			
			set {
				_My_undo = CEnc.Encrypt ("_My_undo",value,true);
			}
		}	
		public int iMy_undo {
			get {
				return int.Parse( CEnc.Decrypt ("_My_undo", _My_undo, true));
			}
			
			set {
				_My_undo = CEnc.Encrypt ("_My_undo",value,true);
			}
		}		
		
		private string _My_hold;
		
		public string strMy_hold {
			get {
				return CEnc.Decrypt ("_My_hold", _My_hold, true);				
			}
			
			set {
				_My_hold = CEnc.Encrypt ("_My_hold",value,true);
			}
		}	
		public int iMy_hold {
			get {
				return int.Parse( CEnc.Decrypt ("_My_hold", _My_hold, true));				
			}
			
			set {
				_My_hold = CEnc.Encrypt ("_My_hold",value,true);
			}
		}		
		
		public string _My_block;
		
		/// <summary>
		/// _My_block is declared public, unlike most of the other fields. Code outside the class
		/// can therefore read the encrypted text directly, while these accessors decrypt it.
		/// </summary>
		public string strMy_block {
			get {
				return CEnc.Decrypt ("_My_block", _My_block, true);
				
			}
			
			set {
				_My_block = CEnc.Encrypt ("_My_block",value,true);
			}
		}					
		public int iMy_block {
			get {
				return int.Parse( CEnc.Decrypt ("_My_block", _My_block, true));				
			}
			
			set {
				_My_block = CEnc.Encrypt ("_My_block",value,true);
			}
		}					
		
		public string _My_time;

		/// <summary>
		/// strMy_time and iMy_time share the public _My_time field. The int view throws from
		/// int.Parse if the field holds text that is not numeric.
		/// </summary>
		public string strMy_time {
			get {
				return CEnc.Decrypt ("_My_time", _My_time, true);
				
			}

			set {
				_My_time = CEnc.Encrypt ("_My_time",value,true);
			}
		}					
		public int iMy_time {
			get {
				return int.Parse( CEnc.Decrypt ("_My_time", _My_time, true));
			}

			set {
				_My_time = CEnc.Encrypt ("_My_time",value,true);
			}
		}

		private string _My_disjoint;
		
		public string strMy_disjoint {
			get {
				return CEnc.Decrypt ("_My_disjoint", _My_disjoint, true);				
			}
			
			set {
				_My_disjoint = CEnc.Encrypt ("_My_disjoint",value,true);
			}
		}					
		public int iMy_disjoint {
			get {
				return int.Parse( CEnc.Decrypt ("_My_disjoint", _My_disjoint, true));				
			}
			
			set {
				_My_disjoint = CEnc.Encrypt ("_My_disjoint",value,true);
			}
		}					
		
		private string _My_sunder;
		
		/// <summary>
		/// The last My_* pair, with the same shape as the ones above.
		/// </summary>
		public string strMy_sunder {
			get {
				return CEnc.Decrypt ("_My_sunder", _My_sunder, true);	
			}

			set {
				_My_sunder = CEnc.Encrypt ("_My_sunder",value,true);
			}
		}					
		public int iMy_sunder {
			get {
				return int.Parse( CEnc.Decrypt ("_My_sunder", _My_sunder, true));	
			}

			set {
				_My_sunder = CEnc.Encrypt ("_My_sunder",value,true);
			}
		}					
	}
		
	
	/// <summary>
	/// Stage bundle info with a version, a download value and a change count. Each getter returns
	/// "0" or 0 when its field is null or empty, so a fresh instance reads all zeros without
	/// calling CEnc.
	/// </summary>
	[System.Serializable]
	public class mcd_StageBundle {
		
				
		public mcd_StageBundle()
		{
			
		}		
				
		private string _Ver;		
		public string strVer {
			get {				
				// The guard comes first, so an empty _Ver never reaches Decrypt. For example, a
				// new bundle gives strVer "0" and iVer 0.
				if ( string.IsNullOrEmpty(_Ver) )
				{
					return "0";
				}
				
				return CEnc.Decrypt ("_Ver", _Ver, false);				
			}	
			set {
				_Ver = CEnc.Encrypt ("_Ver", value, false);				
			}
		}
		
		public int iVer {
			get {								
				if ( string.IsNullOrEmpty(_Ver) )
				{
					return 0;
				}
				
				return int.Parse( CEnc.Decrypt ("_Ver", _Ver, false));				
			}
			set {
				_Ver = CEnc.Encrypt ("_Ver", value, false);				
			}
		}		
		
		private string _DownLoad;		
		public string strDownLoad {
			get {				
				if ( string.IsNullOrEmpty(_DownLoad) )
				{
					return "0";
				}
				
				return CEnc.Decrypt ("_DownLoad", _DownLoad, false);				
			}
			set {
				_DownLoad = CEnc.Encrypt ("_DownLoad", value, false);				
			}
		}
		
		public int iDownLoad {
			get {				
				// Like the version pair, an empty _DownLoad short-circuits to 0 before Decrypt or
				// int.Parse are reached.
				if ( string.IsNullOrEmpty(_DownLoad) )
				{
					return 0;
				}
				
				return int.Parse( CEnc.Decrypt ("_DownLoad", _DownLoad, true));				
			}
			set {
				_DownLoad = CEnc.Encrypt ("_DownLoad", value, true);				
			}
		}		
		
		private string _ChangeStageCount;
		public string strChangeStageCount {
			get {					
				if ( string.IsNullOrEmpty(_ChangeStageCount) )
				{
					return "0";
				}
				
				return CEnc.Decrypt ("_ChangeStageCount", _ChangeStageCount, false);				
			}	
			set {
				_ChangeStageCount = CEnc.Encrypt ("_ChangeStageCount", value, false);				
			}
		}
		
		public int iChangeStageCount {
			get {					
				// Returns 0 for an unset count, matching the "0" from strChangeStageCount.
				if ( string.IsNullOrEmpty(_ChangeStageCount) )
				{
					return 0;
				}
				
				return int.Parse(CEnc.Decrypt ("_ChangeStageCount", _ChangeStageCount, true)); 				
			}	
			set {
				_ChangeStageCount = CEnc.Encrypt ("_ChangeStageCount", value, true);				
			}
		}
	}
	[System.Serializable]
	public partial class mcd_StageInfo {		
		
		/// <summary>
		/// The stage record's constructor sets nothing. Until their fields are written, iVerCode
		/// falls back to CEnc.VERCODE and iStage to 0, while the other numeric getters parse
		/// whatever their fields hold.
		/// </summary>
		public mcd_StageInfo()
		{
			
		}
		
		private string _VerCode;
		
		public int iVerCode {
			get {
				if ( _VerCode != null)		
				{
					// A stored version code is decrypted with the flag false and parsed. A null
					// field returns CEnc.VERCODE instead.
					return int.Parse( CEnc.Decrypt ("_VerCode", _VerCode, false) );
				} else
				{
					return CEnc.VERCODE;
				}				
			}
			
			set {
				_VerCode = CEnc.Encrypt ("_VerCode",value,false);
			}
		}		
		
		private string _EpisodeNo;		
		public string strEpisodeNo {
			get {
				return CEnc.Decrypt ("_EpisodeNo", _EpisodeNo, true);
				
			}
			set {
				_EpisodeNo = CEnc.Encrypt ("_EpisodeNo", value, true);
				
			}
		}
		
		/// <summary>
		/// The episode number and episode-open pairs have no guard, so they require their fields to
		/// have been set before reading.
		/// </summary>
		public int iEpisodeNo {
			get {
				return int.Parse( CEnc.Decrypt ("_EpisodeNo", _EpisodeNo, true));
				
			}
			set {
				_EpisodeNo = CEnc.Encrypt ("_EpisodeNo", value, true);
				
			}
		}
		
		private string _EpisodeOpen;		
		public string strEpisodeOpen {
			get {
				return CEnc.Decrypt ("_EpisodeOpen", _EpisodeOpen, true);
				
			}
			set {
				_EpisodeOpen = CEnc.Encrypt ("_EpisodeOpen", value, true);
				
			}
		}
		
		public int iEpisodeOpen {
			get {
				return int.Parse( CEnc.Decrypt ("_EpisodeOpen", _EpisodeOpen, true));
				
			}
			set {
				_EpisodeOpen = CEnc.Encrypt ("_EpisodeOpen", value, true);
				
			}
		}
		
		
		
		private string _Stage;		
		public string strStage {
			get {
				return CEnc.Decrypt ("_Stage", _Stage, true);
				
			}
			set {
				_Stage = CEnc.Encrypt ("_Stage", value, true);
				
			}
		}
		
		public int iStage {
			get {
				
				// Only iStage guards null or empty in this class. strStage passes the raw field
				// straight to Decrypt.
				if (string.IsNullOrEmpty(_Stage))
				{
					return 0;
				}
				
				return int.Parse( CEnc.Decrypt ("_Stage", _Stage, true));
				
			}
			set {
				_Stage = CEnc.Encrypt ("_Stage", value, true);
				
			}
		}		
		
		private string _StartTime;
		
		public string strStartTime {
			get {
				return CEnc.Decrypt ("_StartTime", _StartTime, true);
				
			}
			set {
				_StartTime = CEnc.Encrypt ("_StartTime", value, true);
				
			}
		}
		
		/// <summary>
		/// iStartTime parses as int, so the stored start time must fit in int range. A larger
		/// number makes int.Parse throw an OverflowException.
		/// </summary>
		public int iStartTime {
			get {
				return int.Parse( CEnc.Decrypt ("_StartTime", _StartTime, true));
				
			}
			set {
				_StartTime = CEnc.Encrypt ("_StartTime", value, true);
				
			}
		}
		
		private string _Ticket1;		
		public string strTicket1 {
			get {
				return CEnc.Decrypt ("_Ticket1", _Ticket1, true);
				
			}
			set {
				_Ticket1 = CEnc.Encrypt ("_Ticket1", value, true);
				
			}
		}
		
		/// <summary>
		/// The three ticket pairs repeat one unguarded pattern, each with its own field and key.
		/// </summary>
		public int iTicket1 {
			get {
				return int.Parse( CEnc.Decrypt ("_Ticket1", _Ticket1, true));
				
			}
			set {
				_Ticket1 = CEnc.Encrypt ("_Ticket1", value, true);
				
			}
		}	
		
		private string _Ticket2;		
		public string strTicket2 {
			get {
				return CEnc.Decrypt ("_Ticket2", _Ticket2, true);
				
			}
			set {
				_Ticket2 = CEnc.Encrypt ("_Ticket2", value, true);
				
			}
		}
		
		public int iTicket2 {
			get {
				return int.Parse( CEnc.Decrypt ("_Ticket2", _Ticket2, true));
				
			}
			set {
				_Ticket2 = CEnc.Encrypt ("_Ticket2", value, true);
				
			}
		}	
		
		private string _Ticket3;		
		public string strTicket3 {
			get {
				return CEnc.Decrypt ("_Ticket3", _Ticket3, true);
				
			}
			set {
				_Ticket3 = CEnc.Encrypt ("_Ticket3", value, true);
				
			}
		}
		
		public int iTicket3 {
			get {
				return int.Parse( CEnc.Decrypt ("_Ticket3", _Ticket3, true));
				
			}
			set {
				_Ticket3 = CEnc.Encrypt ("_Ticket3", value, true);
				
			}
		}	
		
		private string _Star;
		private string _Score;
		private string _FriendRankinfo;
		private string _Syncstageinfo;
		private string _BossItem1;
		private string _BossItem2;
		private string _BossDifficult;
		private string _InduceItemRuby;
		
	}
}
