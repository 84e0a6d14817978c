/*
 * Holds stage progress, friend entries and stage map rows as classes nested in CFileManger. Each
 * stored value lives in a private string that is written through CEnc.Encrypt and read back
 * through CEnc.Decrypt. Most values have two views over one backing field: a string property and
 * an int, float or double property, so a write through either view shows up in the other. Every
 * getter and setter pair passes the same label string to CEnc for its field. Typed getters parse
 * the decoded text and throw when it is not a number, unless the getter returns a fixed default
 * for an unset field.
 */
using UnityEngine;
using UnityEngine.Assertions;
using LitJson;

using System;

using System.Xml.Serialization;


public partial class CFileManger : SingletonNotCreate< CFileManger >
{
    public partial class mcd_StageInfo
    {

        /// <summary>
        /// String view of _Star, which it shares with iStar. Setting strStar to "3" makes iStar
        /// read 3. Setting it to text that is not an integer makes iStar throw the next time it is
        /// read. The getter and setter both pass the label "_Star", and every accessor pair in this
        /// file keeps its two labels equal.
        /// </summary>
        public string strStar
        {
            get { return CEnc.Decrypt("_Star", _Star); }
            set { _Star = CEnc.Encrypt("_Star", value); }
        }
        public int iStar
        {
            // Decodes the same field as strStar and parses it with Int32.Parse. That call throws
            // FormatException for non-integer text and OverflowException for values outside the
            // int range. The setter passes the int directly to the int overload of CEnc.Encrypt,
            // so no string conversion happens here.
            get { return System.Int32.Parse(CEnc.Decrypt("_Star", _Star)); }
            set { _Star = CEnc.Encrypt("_Star", value); }
        }

        public string strScore
        {
            get { return CEnc.Decrypt("_Score", _Score); }
            set { _Score = CEnc.Encrypt("_Score", value); }
        }
        /// <summary>
        /// Same two-view pattern as the star pair. iScore has no default, so _Score must hold
        /// integer text before this getter runs.
        /// </summary>
        public int iScore
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Score", _Score)); }
            set { _Score = CEnc.Encrypt("_Score", value); }
        }

        /// <summary>
        /// Friend rank info and sync info have only string views. Their getters return the decoded
        /// text without parsing it, so any text can be stored without making a read throw.
        /// </summary>
        public string strFriendRankinfo
        {
            get { return CEnc.Decrypt("_FriendRankinfo", _FriendRankinfo); }
            set { _FriendRankinfo = CEnc.Encrypt("_FriendRankinfo", value); }
        }

        public string strSyncstageinfo
        {
            get { return CEnc.Decrypt("_Syncstageinfo", _Syncstageinfo); }
            set { _Syncstageinfo = CEnc.Encrypt("_Syncstageinfo", value); }
        }

        public string strBossItem1
        {
            get { return CEnc.Decrypt("_BossItem1", _BossItem1); }
            set { _BossItem1 = CEnc.Encrypt("_BossItem1", value); }
        }

        /// <summary>
        /// Each boss item slot has a string view and an int view over one field. The int getter has
        /// no fallback for an unset slot, and it throws if the decoded text is not an integer.
        /// </summary>
        public int iBossItem1
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_BossItem1", _BossItem1)); }
            set { _BossItem1 = CEnc.Encrypt("_BossItem1", value); }
        }

        public string strBossItem2
        {
            get { return CEnc.Decrypt("_BossItem2", _BossItem2); }
            set { _BossItem2 = CEnc.Encrypt("_BossItem2", value); }
        }

        public int iBossItem2
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_BossItem2", _BossItem2)); }
            set { _BossItem2 = CEnc.Encrypt("_BossItem2", value); }
        }

        public string strBossDifficult
        {
            get { return CEnc.Decrypt("_BossDifficult", _BossDifficult); }
            set { _BossDifficult = CEnc.Encrypt("_BossDifficult", value); }
        }
        /// <summary>
        /// Unlike the other int views in this class, this one treats a null or empty field as unset
        /// and returns -1 instead of parsing. Callers can therefore test for -1 before any
        /// difficulty has been written. strBossDifficult has no such guard and passes the raw field
        /// to CEnc.Decrypt.
        /// </summary>
        public int iBossDifficult
        {
            get
            {
                if(string.IsNullOrEmpty(_BossDifficult) == false)
                    return System.Int32.Parse(CEnc.Decrypt("_BossDifficult", _BossDifficult));
                else
                    return -1;
            }
            set { _BossDifficult = CEnc.Encrypt("_BossDifficult", value); }
        }

        /// <summary>
        /// Null maps to "0" in both directions. A null field reads as "0", and a null assignment
        /// stores the encoded form of "0". Only null is caught, so an empty field still goes
        /// through CEnc.Decrypt.
        /// </summary>
        public string strInduceItemRuby
        {
            get
            {
                if (_InduceItemRuby != null)
                    return CEnc.Decrypt("_InduceItemRuby", _InduceItemRuby);
                else
                    return "0";
            }
            set
            {
                if (value == null)
                    value = "0";
                _InduceItemRuby = CEnc.Encrypt("_InduceItemRuby", value);
            }
        }
        /// <summary>
        /// Returns 0 for a null field, matching the "0" default of strInduceItemRuby, so both views
        /// agree before anything is written. A non-null field that decodes to non-integer text
        /// still makes Int32.Parse throw.
        /// </summary>
        public int iInduceItemRuby
        {
            get
            {
                if (_InduceItemRuby != null)
                    return System.Int32.Parse(CEnc.Decrypt("_InduceItemRuby", _InduceItemRuby));
                else
                    return 0;
            }
            set { _InduceItemRuby = CEnc.Encrypt("_InduceItemRuby", value); }
        }

    }

    /// <summary>
    /// One friend entry: database id, score, nickname, profile URL, heart flag, all-clear value,
    /// national code, ranking, rank type and channel id. Each value is kept in its own private
    /// string through CEnc. A Texture2D reference is kept alongside without encoding.
    /// </summary>
    public class mcd_StageInfoFriend
    {
        public mcd_StageInfoFriend() { }

        private string _Friend_DB;
        public string strFriend_DB
        {
            get { return CEnc.Decrypt("_Friend_DB", _Friend_DB); }
            set { _Friend_DB = CEnc.Encrypt("_Friend_DB", value); }
        }

        private string _Score;
        public string strScore
        {
            get { return CEnc.Decrypt("_Score", _Score); }
            set { _Score = CEnc.Encrypt("_Score", value); }
        }

        /// <summary>
        /// Reads _Score as a float, so a stored "1250.5" parses here, where an int parse of the
        /// same text would fail. float.Parse with no culture argument uses the current culture's
        /// decimal separator. The setter passes the float to the float overload of CEnc.Encrypt.
        /// </summary>
        public float fScore
        {
            get { return float.Parse(CEnc.Decrypt("_Score", _Score)); }
            set { _Score = CEnc.Encrypt("_Score", value); }
        }

        private string _NickName;
        public string strNick_Name
        {
            get { return CEnc.Decrypt("_NickName", _NickName); }
            set { _NickName = CEnc.Encrypt("_NickName", value); }
        }

        private string _Profile_URL;
        /// <summary>
        /// Null or empty maps to "-1" in both directions. An unset field reads "-1" without calling
        /// CEnc.Decrypt. Setting null or "" stores the encoded "-1", which later reads decode in
        /// the normal way.
        /// </summary>
        public string strProfile_URL
        {
            get
            {
                if( string.IsNullOrEmpty( _Profile_URL) == true)
                    return "-1";

                return CEnc.Decrypt("_Profile_URL", _Profile_URL);
            }
            set 
            {
                if (string.IsNullOrEmpty(value) == true)
                    value = "-1";

                _Profile_URL = CEnc.Encrypt("_Profile_URL", value); 
            }
        }

        private string _Possible_Heart;
        public string strPossible_Heart
        {
            get { return CEnc.Decrypt("_Possible_Heart", _Possible_Heart); }
            set { _Possible_Heart = CEnc.Encrypt("_Possible_Heart", value); }
        }

        public int iPossible_Heart
        {
            // Parses the same field as strPossible_Heart with int.Parse. It has no default, so an
            // unset field or non-integer text does not yield a value.
            get { return int.Parse(CEnc.Decrypt("_Possible_Heart", _Possible_Heart)); }
            set { _Possible_Heart = CEnc.Encrypt("_Possible_Heart", value); }
        }

        private string _Stage_AllClear;
        public string strStage_AllClear
        {
            get { return CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear); }
            set { _Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value); }
        }
        public int iStage_AllClear
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear)); }
            set { _Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value); }
        }

        private string _strNatinalCode;
        public string strNatinalCode
        {
            get { return CEnc.Decrypt("_strNatinalCode", _strNatinalCode); }
            set { _strNatinalCode = CEnc.Encrypt("_strNatinalCode", value); }
        }

        private string _strRanking;
        public string strRanking
        {
            get { return CEnc.Decrypt("_strRanking", _strRanking); }
            set { _strRanking = CEnc.Encrypt("_strRanking", value); }
        }
        public int iRanking
        {
            // Ranking is stored as text and parsed on each read. For example, setting iRanking to
            // 12 stores the encoded "12", which strRanking can also read.
            get { return int.Parse(CEnc.Decrypt("_strRanking", _strRanking)); }
            set { _strRanking = CEnc.Encrypt("_strRanking", value); }
        }

        private string _friendRankType;
        public FriendRankType emFriendRankType
        {
            // Stored as the enum's integer value and cast back on read. C# enum casts do not check
            // membership, so an integer with no matching FriendRankType member comes back as that
            // raw value rather than causing an error.
            get { return (FriendRankType)int.Parse(CEnc.Decrypt("_friendRankType", _friendRankType)); }
            set { _friendRankType = CEnc.Encrypt("_friendRankType", (int)value); }
        }


        /// <summary>
        /// The backing field and its CEnc label are both named "Channel_ID", with no leading
        /// underscore. Keep the getter and setter labels identical if either is renamed.
        /// </summary>
        private string Channel_ID;
        // 채널링 고유 ID 저장
        public string strChannel_ID
        {
            get 
            {
                // Returns "-1" for a null or empty field. The setter has no matching mapping, so
                // assigning null or "" passes that value straight to CEnc.Encrypt.
                if (string.IsNullOrEmpty(Channel_ID) == true)
                    return "-1";

                return CEnc.Decrypt("Channel_ID", Channel_ID);
            }
            set { Channel_ID = CEnc.Encrypt("Channel_ID", value); }
        }

        /// <summary>
        /// Kept outside the CEnc scheme: the Texture2D reference is stored and returned as is, and
        /// it starts as null until something assigns it.
        /// </summary>
        Texture2D _texture = null;
        public Texture2D Texture
        {
            get { return _texture; }
            set { _texture = value; }
        }
    }

    /// <summary>
    /// One stage map row: stage and episode numbers, line data, boss type, button position, clear
    /// state, shortcut data and star score thresholds. All of it sits in CEnc-backed string fields
    /// with string and typed views. Several getters return fixed defaults for unset fields, so
    /// those properties can be read before any value is assigned.
    /// </summary>
    [System.Serializable]
    public class mcd_StageMapInfoNew
    {


        public mcd_StageMapInfoNew()
        {

        }
        private string deviceKey;
        public string DeviceKey
        {
            get
            {
                // A null field reads as null, but a null assignment is stored as the encoded
                // "not". Once the setter has run, the getter therefore decodes a stored value
                // instead of returning null. This pair and iVerCode pass false as a third CEnc
                // argument in both getter and setter.
                if (deviceKey != null)
                    return CEnc.Decrypt("deviceKey", deviceKey, false);
                return null;
            }
            set
            {
                if (value == null)
                    value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }

        private string _VerCode;
        public int iVerCode
        {
            get {
                // An unset field falls back to CEnc.VERCODE instead of parsing. A row whose
                // version was never written therefore reads as that constant.
                if (_VerCode != null)
                    return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
                else
                    return CEnc.VERCODE;
            }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, false); }
        }

        private string _Stage_no;
        public string strStage_no
        {
            get { return CEnc.Decrypt("_Stage_no", _Stage_no); }
            set { _Stage_no = CEnc.Encrypt("_Stage_no", value); }
        }
        public int iStage_no
        {
            // Shares _Stage_no with strStage_no. Int32.Parse throws if the decoded text is not an
            // integer, and there is no unset default.
            get { return System.Int32.Parse( CEnc.Decrypt( "_Stage_no", _Stage_no ) ); }
            set { _Stage_no = CEnc.Encrypt( "_Stage_no", value ); }
        }

        private string _Stage_clean;
        public string strStage_clean
        {
            get { return CEnc.Decrypt("_Stage_clean", _Stage_clean); }
            set { _Stage_clean = CEnc.Encrypt("_Stage_clean", value); }
        }
        public int iStage_clean
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_clean", _Stage_clean)); }
            set { _Stage_clean = CEnc.Encrypt("_Stage_clean", value); }
        }

        private string _Buy_item_move;
        public string strBuy_item_move
        {
            get { return CEnc.Decrypt("_Buy_item_move", _Buy_item_move); }
            set { _Buy_item_move = CEnc.Encrypt("_Buy_item_move", value); }
        }
        /// <summary>
        /// Purchase counts for move and time items each have a string view and an int view. Neither
        /// int getter has a default.
        /// </summary>
        public int iBuy_item_move
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Buy_item_move", _Buy_item_move)); }
            set { _Buy_item_move = CEnc.Encrypt("_Buy_item_move", value); }
        }

        private string _Buy_item_time;
        public string strBuy_item_time
        {
            get { return CEnc.Decrypt("_Buy_item_time", _Buy_item_time); }
            set { _Buy_item_time = CEnc.Encrypt("_Buy_item_time", value); }
        }
        public int iBuy_item_time
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Buy_item_time", _Buy_item_time)); }
            set { _Buy_item_time = CEnc.Encrypt("_Buy_item_time", value); }
        }

        private string _Updated_time;
        public string strUpdated_time
        {
            get { return CEnc.Decrypt("_Updated_time", _Updated_time); }
            set { _Updated_time = CEnc.Encrypt("_Updated_time", value); }
        }
        public double dUpdated_time
        {
            // Double view of the update time. Double.Parse accepts decimal text such as "1500.25",
            // which the int views in this class would reject. The setter uses the double overload
            // of CEnc.Encrypt.
            get { return System.Double.Parse(CEnc.Decrypt("_Updated_time", _Updated_time)); }
            set { _Updated_time = CEnc.Encrypt("_Updated_time", value); }
        }

        private string _Stage_Number;
        public string strStage_Number
        {
            get { return CEnc.Decrypt("_Stage_Number", _Stage_Number); }
            set { _Stage_Number = CEnc.Encrypt("_Stage_Number", value); }
        }
        public int iStage_Number
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_Number", _Stage_Number)); }
            set { _Stage_Number = CEnc.Encrypt("_Stage_Number", value); }
        }

        private string _Line_Number;
        public string strLine_Number
        {
            get { return CEnc.Decrypt("_Line_Number", _Line_Number); }
            set { _Line_Number = CEnc.Encrypt("_Line_Number", value); }
        }
        /// <summary>
        /// The line number, type, turn and end values follow the same pattern: one encoded field, a
        /// string view, and an int view that throws on non-integer text.
        /// </summary>
        public int iLine_Number
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Number", _Line_Number)); }
            set { _Line_Number = CEnc.Encrypt("_Line_Number", value); }
        }

        private string _Line_Type;
        public string strLine_Type
        {
            get { return CEnc.Decrypt("_Line_Type", _Line_Type); }
            set { _Line_Type = CEnc.Encrypt("_Line_Type", value); }
        }
        public int iLine_Type
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Type", _Line_Type)); }
            set { _Line_Type = CEnc.Encrypt("_Line_Type",value); }
        }

        private string _Line_Turn;
        public string strLine_Turn
        {
            get { return CEnc.Decrypt("_Line_Turn", _Line_Turn); }
            set { _Line_Turn = CEnc.Encrypt("_Line_Turn", value); }
        }
        public int iLine_Turn
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Turn", _Line_Turn)); }
            set { _Line_Turn = CEnc.Encrypt("_Line_Turn", value); }
        }

        private string _Line_End;
        public string strLine_End
        {
            get { return CEnc.Decrypt("_Line_End", _Line_End); }
            set { _Line_End = CEnc.Encrypt("_Line_End", value); }
        }
        public int iLine_End
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_End", _Line_End)); }
            set { _Line_End = CEnc.Encrypt("_Line_End", value); }
        }

        private string _Episode_Number;
        public string strEpisode_Number
        {
            get { return CEnc.Decrypt("_Episode_Number", _Episode_Number); }
            set { _Episode_Number = CEnc.Encrypt("_Episode_Number", value); }
        }
        public int iEpisode_Number
        {
            get { return int.Parse(CEnc.Decrypt("_Episode_Number", _Episode_Number)); }
            set { _Episode_Number = CEnc.Encrypt("_Episode_Number", value); }
        }

        private string _Episode_End;
        public string strEpisode_End
        {
            get { return CEnc.Decrypt("_Episode_End", _Episode_End); }
            set { _Episode_End = CEnc.Encrypt("_Episode_End", value); }
        }
        public int iEpisode_End
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Episode_End", _Episode_End)); }
            set { _Episode_End = CEnc.Encrypt("_Episode_End", value); }
        }

        private string _Boss_Type;
        public string strBoss_Type
        {
            get { return CEnc.Decrypt("_Boss_Type", _Boss_Type); }
            set { _Boss_Type = CEnc.Encrypt("_Boss_Type", value); }
        }
        public int iBoss_Type
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Boss_Type", _Boss_Type)); }
            set { _Boss_Type = CEnc.Encrypt("_Boss_Type",value); }
        }
        /// <summary>
        /// True only for odd boss types. For 3, 3 % 2 is 1, so the result is true; for 4 it is
        /// false. For -1, C# gives -1 % 2 == -1, so negative odd values are false. It reads through
        /// iBoss_Type and throws whenever that getter would.
        /// </summary>
        public bool IsMiddleBoss
        {
            get { return iBoss_Type % 2 == 1; }
        }

        private string _Stage_type;
        public string strStage_type
        {
            get { return CEnc.Decrypt("_Stage_type", _Stage_type); }
            set { _Stage_type = CEnc.Encrypt("_Stage_type", value); }
        }
        public int iStage_type
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_type", _Stage_type)); }
            set { _Stage_type = CEnc.Encrypt("_Stage_type", value); }
        }

        private string _Button_PosX;
        public string strButton_PosX
        {
            get { return CEnc.Decrypt("_Button_PosX", _Button_PosX); }
            set { _Button_PosX = CEnc.Encrypt("_Button_PosX", value); }
        }
        public int iButton_PosX
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Button_PosX", _Button_PosX)); }
            set { _Button_PosX = CEnc.Encrypt("_Button_PosX", value); }
        }

        private string _Button_PosY;
        public string strButton_PosY
        {
            get { return CEnc.Decrypt("_Button_PosY", _Button_PosY); }
            set { _Button_PosY = CEnc.Encrypt("_Button_PosY", value); }
        }
        public int iButton_PosY
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Button_PosY", _Button_PosY)); }
            set { _Button_PosY = CEnc.Encrypt("_Button_PosY", value); }
        }

        private string _Stage_ClearCount;
        public string strStage_ClearCount
        {
            get { return CEnc.Decrypt("_Stage_ClearCount", _Stage_ClearCount); }
            set { _Stage_ClearCount = CEnc.Encrypt("_Stage_ClearCount", value); }
        }
        public int iStage_ClearCount
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_ClearCount", _Stage_ClearCount)); }
            set { _Stage_ClearCount = CEnc.Encrypt("_Stage_ClearCount", value); }
        }

        private string _Stage_score;
        public string strStage_score
        {
            get { return CEnc.Decrypt("_Stage_score", _Stage_score); }
            set { _Stage_score = CEnc.Encrypt("_Stage_score", value); }
        }
        public int iStage_score
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_score", _Stage_score)); }
            set { _Stage_score = CEnc.Encrypt("_Stage_score", value); }
        }

        private string _Stage_star;
        public string strStage_star
        {
            get { return CEnc.Decrypt("_Stage_star", _Stage_star); }
            set { _Stage_star = CEnc.Encrypt("_Stage_star", value); }
        }

        public int iStage_star
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_star", _Stage_star)); }
            set { _Stage_star = CEnc.Encrypt("_Stage_star", value); }
        }

        private string _Stage_Rank;
        public string strStage_Rank
        {
            get { return CEnc.Decrypt("_Stage_Rank", _Stage_Rank); }
            set { _Stage_Rank = CEnc.Encrypt("_Stage_Rank", value); }
        }
        public int iStage_Rank
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_Rank", _Stage_Rank)); }
            set { _Stage_Rank = CEnc.Encrypt("_Stage_Rank", value); }
        }

        private string _StageMode;
        /// <summary>
        /// strOpenMode and nOpenMode share _StageMode, but only the int view has a default.
        /// strOpenMode passes a null field straight to CEnc.Decrypt.
        /// </summary>
        public string strOpenMode
        {
            get { return CEnc.Decrypt("_StageMode", _StageMode); }
            set { _StageMode = CEnc.Encrypt("_StageMode", value); }
        }
        public int nOpenMode
        {
            get
            {
                // Returns 0 only when the field is null. An empty string is not caught and still
                // goes through CEnc.Decrypt and int.Parse.
                if (_StageMode != null)
                    return int.Parse(CEnc.Decrypt("_StageMode", _StageMode));
                else
                    return 0;
            }
            set { _StageMode = CEnc.Encrypt("_StageMode", value); }
        }


        private string _Stage_AllClear;
        public string strStage_AllClear
        {
            get { return CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear); }
            set { _Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value); }
        }
        public int iStage_AllClear
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear)); }
            set { _Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value); }
        }

        private string _Stage_Open;
        public string strStage_Open
        {
            get { return CEnc.Decrypt("_Stage_Open", _Stage_Open); }
            set { _Stage_Open = CEnc.Encrypt("_Stage_Open", value); }
        }
        public int iStage_Open
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_Open", _Stage_Open)); }
            set { _Stage_Open = CEnc.Encrypt("_Stage_Open", value); }
        }

        private string _Stage_ShortCutOpen;
        /// <summary>
        /// The shortcut-open flag and the shortcut number have only int views, and neither getter
        /// has a default. Both fields need integer values written before they are read.
        /// </summary>
        public int iStage_ShortCutOpen
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_ShortCutOpen", _Stage_ShortCutOpen)); }
            set { _Stage_ShortCutOpen = CEnc.Encrypt("_Stage_ShortCutOpen", value); }
        }

        private string _ShortCutNum;
        public int nShortCutNum
        {
            get { return int.Parse(CEnc.Decrypt("_ShortCutNum", _ShortCutNum)); }
            set { _ShortCutNum = CEnc.Encrypt("_ShortCutNum", value); }
        }

        private string _Episode_Open;
        public string strEpisode_Open
        {
            get
            {
                // An unset or empty field reads as "1", and iEpisode_Open returns 1 in the same
                // case, so both views agree before anything is written.
                if (string.IsNullOrEmpty(_Episode_Open) == true)
                    return "1";
                else
                    return CEnc.Decrypt("_Episode_Open", _Episode_Open);
            }
            set { _Episode_Open = CEnc.Encrypt("_Episode_Open", value); }
        }
        public int iEpisode_Open
        {
            get 
            {
                if (string.IsNullOrEmpty(_Episode_Open) == true)
                    return 1;
                else
                    return int.Parse(CEnc.Decrypt("_Episode_Open", _Episode_Open));
            }
            set { _Episode_Open = CEnc.Encrypt("_Episode_Open", value); }
        }

        private string _Helper_Start;
        public string strHelper_Start
        {
            get
            {
                // Helper start, item discount and turn add all read as "0" or 0 when unset. Their
                // string and int getters each run the same IsNullOrEmpty check, so the two views
                // stay in step.
                if (string.IsNullOrEmpty(_Helper_Start) == true)
                    return "0";
                else
                    return CEnc.Decrypt("_Helper_Start", _Helper_Start);
            }
            set { _Helper_Start = CEnc.Encrypt("_Helper_Start", value); }
        }
        public int iHelper_Start
        {
            get
            {
                if (string.IsNullOrEmpty(_Helper_Start) == true)
                    return 0;
                else
                    return int.Parse(CEnc.Decrypt("_Helper_Start", _Helper_Start));
            }
            set { _Helper_Start = CEnc.Encrypt("_Helper_Start", value); }
        }

        private string _Item_Discount;
        public string strItem_Discount
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_Discount) == true)
                    return "0";
                else
                    return CEnc.Decrypt("_Item_Discount", _Item_Discount);
            }
            set { _Item_Discount = CEnc.Encrypt("_Item_Discount", value); }
        }
        public int iItem_Discount
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_Discount) == true)
                    return 0;
                else
                    return int.Parse(CEnc.Decrypt("_Item_Discount", _Item_Discount));
            }
            set { _Item_Discount = CEnc.Encrypt("_Item_Discount", value); }
        }

        private string _Turn_Add;
        public string strTurn_Add
        {
            get
            {
                if (string.IsNullOrEmpty(_Turn_Add) == true)
                    return "0";
                else
                    return CEnc.Decrypt("_Turn_Add", _Turn_Add);
            }
            set { _Turn_Add = CEnc.Encrypt("_Turn_Add", value); }
        }
        public int iTurn_Add
        {
            get
            {
                if (string.IsNullOrEmpty(_Turn_Add) == true)
                    return 0;
                else
                    return int.Parse(CEnc.Decrypt("_Turn_Add", _Turn_Add));
            }
            set { _Turn_Add = CEnc.Encrypt("_Turn_Add", value); }
        }


        private string _Star1Base;
        public string strStar1Base
        {
            get
            {
                // An unset or empty field reads as "20001", and iStar1Base returns 20001, so both
                // views match. The unset defaults of the three threshold pairs ascend: 20001,
                // 50001, 70001.
                if (string.IsNullOrEmpty(_Star1Base) == true)
                    return "20001";
                else
                    return CEnc.Decrypt("_Star1Base", _Star1Base);
            }
            set { _Star1Base = CEnc.Encrypt("_Star1Base", value,false); }
        }
        public int iStar1Base
        {
            get
            {
                if (string.IsNullOrEmpty(_Star1Base) == true)
                    return 20001;
                else
                    return int.Parse(CEnc.Decrypt("_Star1Base", _Star1Base));
            }
            set { _Star1Base = CEnc.Encrypt("_Star1Base", value, false); }
        }

        private string _Star2Base;
        public string strStar2Base
        {
            get
            {
                // Same default pattern as the first threshold pair, with 50001 returned by both
                // views when the field is null or empty.
                if (string.IsNullOrEmpty(_Star2Base) == true)
                    return "50001";
                else
                    return CEnc.Decrypt("_Star2Base", _Star2Base);
            }
            set { _Star2Base = CEnc.Encrypt("_Star2Base", value, false); }
        }
        public int iStar2Base
        {
            get
            {
                if (string.IsNullOrEmpty(_Star2Base) == true)
                    return 50001;
                else
                    return int.Parse(CEnc.Decrypt("_Star2Base", _Star2Base));
            }
            set { _Star2Base = CEnc.Encrypt("_Star2Base", value, false); }
        }

        private string _Star3Base;
        public string strStar3Base
        {
            get
            {
                // Same pattern again, with 70001 as the unset value for both the string and int
                // views.
                if (string.IsNullOrEmpty(_Star3Base) == true)
                    return "70001";
                else
                    return CEnc.Decrypt("_Star3Base", _Star3Base);
            }
            set { _Star3Base = CEnc.Encrypt("_Star3Base", value, false); }
        }
        public int iStar3Base
        {
            get
            {
                if (string.IsNullOrEmpty(_Star3Base) == true)
                    return 70001;
                else
                    return int.Parse(CEnc.Decrypt("_Star3Base", _Star3Base));
            }
            set { _Star3Base = CEnc.Encrypt("_Star3Base", value, false); }
        }
    }

    [System.Serializable]
    public partial class mcd_StageMapInfo
    {
        /// <summary>
        /// Shares its field names and CEnc labels with mcd_StageMapInfoNew for the device key,
        /// version code, stage number, cleanup value, purchase counts, update time, line data and
        /// episode fields. A value written under a given label is therefore handled the same way in
        /// both classes.
        /// </summary>
        public mcd_StageMapInfo() { }
        private string deviceKey;
        public string DeviceKey
        {
            get
            {
                if (deviceKey != null)
                    return CEnc.Decrypt("deviceKey", deviceKey, false);
                return null;
            }
            set
            {
                if (value == null)
                    value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }

        private string _VerCode;
        public int iVerCode
        {
            get
            {
                // Like mcd_StageMapInfoNew.iVerCode, this returns CEnc.VERCODE for a null field
                // and passes false as the third CEnc argument on both read and write.
                if (_VerCode != null)
                    return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
                else
                    return CEnc.VERCODE;
            }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, false); }
        }

        private string _Stage_no;
        public string strStage_no
        {
            get { return CEnc.Decrypt("_Stage_no", _Stage_no); }
            set { _Stage_no = CEnc.Encrypt("_Stage_no", value); }
        }
        public int iStage_no
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_no", _Stage_no)); }
            set { _Stage_no = CEnc.Encrypt("_Stage_no", value); }
        }

        private string _Stage_clean;
        public string strStage_clean
        {
            get { return CEnc.Decrypt("_Stage_clean", _Stage_clean); }
            set { _Stage_clean = CEnc.Encrypt("_Stage_clean", value); }
        }
        public int iStage_clean
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Stage_clean", _Stage_clean)); }
            set { _Stage_clean = CEnc.Encrypt("_Stage_clean", value); }
        }

        private string _Buy_item_move;
        public string strBuy_item_move
        {
            get { return CEnc.Decrypt("_Buy_item_move", _Buy_item_move); }
            set { _Buy_item_move = CEnc.Encrypt("_Buy_item_move", value); }
        }
        public int iBuy_item_move
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Buy_item_move", _Buy_item_move)); }
            set { _Buy_item_move = CEnc.Encrypt("_Buy_item_move", value); }
        }

        private string _Buy_item_time;
        public string strBuy_item_time
        {
            get { return CEnc.Decrypt("_Buy_item_time", _Buy_item_time); }
            set { _Buy_item_time = CEnc.Encrypt("_Buy_item_time", value); }
        }
        public int iBuy_item_time
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Buy_item_time", _Buy_item_time)); }
            set { _Buy_item_time = CEnc.Encrypt("_Buy_item_time", value); }
        }

        private string _Updated_time;
        public string strUpdated_time
        {
            get { return CEnc.Decrypt("_Updated_time", _Updated_time); }
            set { _Updated_time = CEnc.Encrypt("_Updated_time", value); }
        }
        public double dUpdated_time
        {
            // Same double parse as in mcd_StageMapInfoNew: decimal text parses, and non-numeric
            // text throws.
            get { return System.Double.Parse(CEnc.Decrypt("_Updated_time", _Updated_time)); }
            set { _Updated_time = CEnc.Encrypt("_Updated_time", value); }
        }

        private string _Stage_Number;
        public string strStage_Number
        {
            get { return CEnc.Decrypt("_Stage_Number", _Stage_Number); }
            set { _Stage_Number = CEnc.Encrypt("_Stage_Number", value); }
        }
        public int iStage_Number
        {
            get { return int.Parse(CEnc.Decrypt("_Stage_Number", _Stage_Number)); }
            set { _Stage_Number = CEnc.Encrypt("_Stage_Number", value); }
        }

        private string _Line_Number;
        public string strLine_Number
        {
            get { return CEnc.Decrypt("_Line_Number", _Line_Number); }
            set { _Line_Number = CEnc.Encrypt("_Line_Number", value); }
        }
        public int iLine_Number
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Number", _Line_Number)); }
            set { _Line_Number = CEnc.Encrypt("_Line_Number", value); }
        }

        private string _Line_Type;
        public string strLine_Type
        {
            get { return CEnc.Decrypt("_Line_Type", _Line_Type); }
            set { _Line_Type = CEnc.Encrypt("_Line_Type", value); }
        }
        public int iLine_Type
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Type", _Line_Type)); }
            set { _Line_Type = CEnc.Encrypt("_Line_Type", value); }
        }

        private string _Line_Turn;
        public string strLine_Turn
        {
            get { return CEnc.Decrypt("_Line_Turn", _Line_Turn); }
            set { _Line_Turn = CEnc.Encrypt("_Line_Turn", value); }
        }
        public int iLine_Turn
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_Turn", _Line_Turn)); }
            set { _Line_Turn = CEnc.Encrypt("_Line_Turn", value); }
        }

        private string _Line_End;
        public string strLine_End
        {
            get { return CEnc.Decrypt("_Line_End", _Line_End); }
            set { _Line_End = CEnc.Encrypt("_Line_End", value); }
        }
        public int iLine_End
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Line_End", _Line_End)); }
            set { _Line_End = CEnc.Encrypt("_Line_End", value); }
        }

        private string _Episode_Number;
        public string strEpisode_Number
        {
            get { return CEnc.Decrypt("_Episode_Number", _Episode_Number); }
            set { _Episode_Number = CEnc.Encrypt("_Episode_Number", value); }
        }
        public int iEpisode_Number
        {
            get { return int.Parse(CEnc.Decrypt("_Episode_Number", _Episode_Number)); }
            set { _Episode_Number = CEnc.Encrypt("_Episode_Number", value); }
        }

        private string _Episode_End;
        public string strEpisode_End
        {
            get { return CEnc.Decrypt("_Episode_End", _Episode_End); }
            set { _Episode_End = CEnc.Encrypt("_Episode_End", value); }
        }
        public int iEpisode_End
        {
            get { return System.Int32.Parse(CEnc.Decrypt("_Episode_End", _Episode_End)); }
            set { _Episode_End = CEnc.Encrypt("_Episode_End", value); }
        }

        /// <summary>
        /// These private fields carry the same names as the backing fields that mcd_StageMapInfoNew
        /// wraps in properties. Here they are declared without accessors, so nothing in this class
        /// reads or writes them through CEnc.
        /// </summary>
        private string _Boss_Type;
        private string _Stage_type;
        private string _Button_PosX;
        private string _Button_PosY;
        private string _Stage_ClearCount;
        private string _Stage_score;
        private string _Stage_star;
        private string _Stage_Rank;
        private string _StageMode;
        private string _Stage_AllClear;
        private string _Stage_Open;
        private string _Stage_ShortCutOpen;
        private string _ShortCutNum;
    }
}
