/*
 * Holds the Kakao player, friend, ranking, event, package and endless-mode block and boss records
 * that the CFileManger singleton nests inside itself. Most values sit in a single string backing
 * field. Paired properties expose that field in typed form, parsing on read and converting on
 * write, so the text view and the numeric view of one value always stay in step. The
 * bonus-achievement, down, up and boss records keep each value as CEnc-encrypted text, using the
 * field's own name as the first argument, and decrypt it on every read. The other records keep
 * plain text. Empty fields yield per-property defaults such as "0", "-1" or 1, while properties
 * without that check pass whatever is stored straight to Parse.
 */
using UnityEngine;
using System.Security.Cryptography;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{

    public partial class mcd_KakaoBonusAchievement
    {
        /// <summary>
        /// Returns the decrypted text, or "0" when nothing has been stored. The empty check runs on
        /// the encrypted field, so Decrypt is not called for an unset value. Getter and setter pass
        /// the identical name "_Bonus_Status"; keep the two matched when editing.
        /// </summary>
        public string strBonus_Status
        {
            get { if (string.IsNullOrEmpty(_Bonus_Status)) { return "0"; } return CEnc.Decrypt("_Bonus_Status",_Bonus_Status, true); }
            set { _Bonus_Status = CEnc.Encrypt("_Bonus_Status", value, true); }
        }

        /// <summary>
        /// Shares _Bonus_Status with strBonus_Status, so writing either one replaces the other. The
        /// setter hands the int straight to CEnc.Encrypt. The getter decrypts and runs int.Parse,
        /// which throws FormatException if non-numeric text such as "abc" was stored through
        /// strBonus_Status.
        /// </summary>
        public int nBonus_Status
        {
            get { if (string.IsNullOrEmpty(_Bonus_Status)) { return 0; } return int.Parse(CEnc.Decrypt("_Bonus_Status",_Bonus_Status, true)); }
            set { _Bonus_Status = CEnc.Encrypt("_Bonus_Status", value, true); }
        }

        /// <summary>
        /// Same scheme as the status pair: one encrypted backing field, read as "0" while empty.
        /// </summary>
        public string strBonus_Item
        {
            get { if (string.IsNullOrEmpty(_Bonus_Item)) { return "0"; } return CEnc.Decrypt("_Bonus_Item",_Bonus_Item, true); }
            set { _Bonus_Item = CEnc.Encrypt("_Bonus_Item", value, true); }
        }

        /// <summary>
        /// An empty field reads as 0 without decrypting. Otherwise the decrypted text must parse as
        /// an int, so text stored through strBonus_Item must be numeric.
        /// </summary>
        public int nBonus_Item
        {
            get { if (string.IsNullOrEmpty(_Bonus_Item)) { return 0; } return int.Parse(CEnc.Decrypt("_Bonus_Item",_Bonus_Item, true)); }
            set { _Bonus_Item = CEnc.Encrypt("_Bonus_Item", value, true); }
        }

        /// <summary>
        /// Count follows the same pattern. strBonus_Count and nBonus_Count overwrite each other
        /// through _Bonus_Count, and both report zero until the first write.
        /// </summary>
        public string strBonus_Count
        {
            get { if (string.IsNullOrEmpty(_Bonus_Count)) { return "0"; } return CEnc.Decrypt("_Bonus_Count",_Bonus_Count, true); }
            set { _Bonus_Count = CEnc.Encrypt("_Bonus_Count", value, true); }
        }

        public int nBonus_Count
        {
            get { if (string.IsNullOrEmpty(_Bonus_Count)) { return 0; } return int.Parse(CEnc.Decrypt("_Bonus_Count",_Bonus_Count, true)); }
            set { _Bonus_Count = CEnc.Encrypt("_Bonus_Count", value, true); }
        }
    }

    /// <summary>
    /// Plain-text record for one event offer, with no encryption and no empty defaults. Each
    /// numeric view parses the shared string on every read. iEvent_Seq, iEvent_No, iItem_No and
    /// fItem_Price therefore throw if their string was never set, because int.Parse(null) raises
    /// ArgumentNullException, or if it holds non-numeric text.
    /// </summary>
    [System.Serializable]
    public class mcd_KakaoEventGood
    {
        /// <summary>
        /// Every field starts null. The str properties return that null unchanged, and the typed
        /// views fail until a value is assigned.
        /// </summary>
        string _Event_Seq = null;
        string _Event_No = null;
        string _Main_URL = null;
        string _Banner_URL = null;
        string _Detail_URL = null;
        string _Item_No = null;
        string _Item_Price = null;


        public string strEvent_Seq
        {
            get { return _Event_Seq; }
            set { _Event_Seq = value; }
        }
        /// <summary>
        /// Setting 12 stores "12" through Convert.ToString, so strEvent_Seq then reads "12". Both
        /// views write the same field.
        /// </summary>
        public int iEvent_Seq
        {
            get { return int.Parse(_Event_Seq); }
            set { _Event_Seq = System.Convert.ToString(value); }
        }

        public string strEvent_No
        {
            get { return _Event_No; }
            set { _Event_No = value; }
        }
        public int iEvent_No
        {
            get { return int.Parse(_Event_No); }
            set { _Event_No = System.Convert.ToString(value); }
        }
        public string strMain_URL
        {
            get { return _Main_URL; }
            set { _Main_URL = value; }
        } 
        public string strBanner_URL
        {
            get { return _Banner_URL; }
            set { _Banner_URL = value; }
        }
        public string strDetail_URL
        {
            get { return _Detail_URL; }
            set { _Detail_URL = value; }
        }
        public string strItem_No
        {
            get { return _Item_No; }
            set { _Item_No = value; }
        }
        public int iItem_No
        {
            get { return int.Parse(_Item_No); }
            set { _Item_No = System.Convert.ToString(value); }
        }
        public string strItem_Price
        {
            get { return _Item_Price; }
            set { _Item_Price = value; }
        }
        /// <summary>
        /// float.Parse and Convert.ToString both follow the current culture. Text such as "1.5"
        /// from elsewhere reads as 1.5 only where the decimal separator is a dot, while a value set
        /// through this property round-trips under the same culture.
        /// </summary>
        public float fItem_Price
        {
            get { return float.Parse(_Item_Price); }
            set { _Item_Price = System.Convert.ToString(value); }
        }    
    }


    /// <summary>
    /// Item number and count for one package entry, stored as plain strings. The int views parse on
    /// each read and throw while their string is null.
    /// </summary>
    [System.Serializable]
    public class mcd_KakaoPackageItem
    {
        string _Item_No = null;               
        string _Item_Count = null;

        public string strItem_No
        {
            get { return _Item_No; }
            set { _Item_No = value; }
        }
        public int iItem_No
        {
            get { return int.Parse(_Item_No); }
            set { _Item_No = System.Convert.ToString(value); }
        }
        public string strItem_Count
        {
            get { return _Item_Count; }
            set { _Item_Count = value; }
        }
        public int iItem_Count
        {
            get { return int.Parse(_Item_Count); }
            set { _Item_Count = System.Convert.ToString(value); }
        }         
    }




    /// <summary>
    /// Each value is kept as CEnc-encrypted text under a name equal to its field name, and each
    /// property decrypts and parses on every read, so repeated reads repeat the decryption. An
    /// empty field reads as 0 (0.0f for the speed-up percent) without calling Decrypt. A fresh
    /// instance therefore reports zero everywhere.
    /// </summary>
    [System.Serializable]
    public class mcd_InfinityDownInfo
    {
        /// <summary>
        /// Null until first set; null or empty is what triggers the zero default in each getter.
        /// </summary>
        string _DownLevel = null;
        string _DownShapeAll = null;
        string _DownShape2X2 = null;
        string _DownShape1X3 = null;
        string _DownBlockCount = null;
        string _DownSpeedUpPercent = null;
        string _DownUseColor = null;
        string _DownColor1 = null;
        string _DownColor2 = null;
        string _DownColor3 = null;
        string _DownColor4 = null;
        string _DownColor5 = null;
        string _DownColor6 = null;
        string _DownClearStage = null;

        public int m_nDownLevel
        {
            get { if (string.IsNullOrEmpty(_DownLevel)) { return 0; } return int.Parse(CEnc.Decrypt("_DownLevel",_DownLevel, true)); }
            set { _DownLevel = CEnc.Encrypt("_DownLevel", value, true); }
           
        }
        public int m_nDownShapeAll
        {
            get { if (string.IsNullOrEmpty(_DownShapeAll)) { return 0; } return int.Parse(CEnc.Decrypt("_DownShapeAll", _DownShapeAll, true)); }
            set { _DownShapeAll = CEnc.Encrypt("_DownShapeAll", value, true); }
        }
        public int m_nDownShape2X2
        {
            get { if (string.IsNullOrEmpty(_DownShape2X2)) { return 0; } return int.Parse(CEnc.Decrypt("_DownShape2X2", _DownShape2X2, true)); }
            set { _DownShape2X2 = CEnc.Encrypt("_DownShape2X2", value, true); }
        }
        public int m_nDownShape1X3
        {
            get { if (string.IsNullOrEmpty(_DownShape1X3)) { return 0; } return int.Parse(CEnc.Decrypt("_DownShape1X3", _DownShape1X3, true)); }
            set { _DownShape1X3 = CEnc.Encrypt("_DownShape1X3", value, true); }
        }
        public int m_nDownBlockCount
        {
            get { if (string.IsNullOrEmpty(_DownBlockCount)) { return 0; } return int.Parse(CEnc.Decrypt("_DownBlockCount", _DownBlockCount, true)); }
            set { _DownBlockCount = CEnc.Encrypt("_DownBlockCount", value, true); }
        }
        /// <summary>
        /// The only float in this record. The float goes to CEnc.Encrypt, and the decrypted text
        /// goes through float.Parse, which follows the current culture's decimal separator.
        /// </summary>
        public float m_fDownSpeedUpPercent
        {
            get { if (string.IsNullOrEmpty(_DownSpeedUpPercent)) { return 0.0f; } return float.Parse(CEnc.Decrypt("_DownSpeedUpPercent", _DownSpeedUpPercent, true)); }
            set { _DownSpeedUpPercent = CEnc.Encrypt("_DownSpeedUpPercent", value, true); }
        }
        public int m_nDownUseColor
        {
            get { if (string.IsNullOrEmpty(_DownUseColor)) { return 0; } return int.Parse(CEnc.Decrypt("_DownUseColor", _DownUseColor, true)); }
            set { _DownUseColor = CEnc.Encrypt("_DownUseColor", value, true); }
        }
        /// <summary>
        /// The six color properties each have their own encrypted field and name. Nothing here ties
        /// them to m_nDownUseColor or limits their values.
        /// </summary>
        public int m_nDownColor1
        {
            get { if (string.IsNullOrEmpty(_DownColor1)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor1", _DownColor1, true)); }
            set { _DownColor1 = CEnc.Encrypt("_DownColor1", value, true); }
        }
        public int m_nDownColor2
        {
            get { if (string.IsNullOrEmpty(_DownColor2)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor2", _DownColor2, true)); }
            set { _DownColor2 = CEnc.Encrypt("_DownColor2", value, true); }
        }
        public int m_nDownColor3
        {
            get { if (string.IsNullOrEmpty(_DownColor3)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor3", _DownColor3, true)); }
            set { _DownColor3 = CEnc.Encrypt("_DownColor3", value, true); }
        }
        public int m_nDownColor4
        {
            get { if (string.IsNullOrEmpty(_DownColor4)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor4", _DownColor4, true)); }
            set { _DownColor4 = CEnc.Encrypt("_DownColor4", value, true); }
        }
        public int m_nDownColor5
        {
            get { if (string.IsNullOrEmpty(_DownColor5)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor5", _DownColor5, true)); }
            set { _DownColor5 = CEnc.Encrypt("_DownColor5", value, true); }
        }
        public int m_nDownColor6
        {
            get { if (string.IsNullOrEmpty(_DownColor6)) { return 0; } return int.Parse(CEnc.Decrypt("_DownColor6", _DownColor6, true)); }
            set { _DownColor6 = CEnc.Encrypt("_DownColor6", value, true); }
        }
        /// <summary>
        /// Same pattern again: an empty field reads as 0; otherwise the value is decrypted and then
        /// int-parsed.
        /// </summary>
        public int m_nDownClearStage
        {
            get { if (string.IsNullOrEmpty(_DownClearStage)) { return 0; } return int.Parse(CEnc.Decrypt("_DownClearStage", _DownClearStage, true)); }
            set { _DownClearStage = CEnc.Encrypt("_DownClearStage", value, true); }
        }

    }

    /// <summary>
    /// Uses the same storage scheme as mcd_InfinityDownInfo: encrypted text per field and 0 when
    /// empty. m_fUpCycleTime is a float, and the other properties are ints.
    /// </summary>
    [System.Serializable]
    public class mcd_InfinityUpInfo
    {
        string _UpLevel = null;
        string _UpCycleTime = null;
        string _UpLayer1 = null;
        string _UpLayer2 = null;
        string _UpLayer3 = null;
        string _UpUseColor = null;
        string _UpColor1 = null;
        string _UpColor2 = null;
        string _UpColor3 = null;
        string _UpColor4 = null;
        string _UpColor5 = null;
        string _UpColor6 = null;

        public int m_nUpLevel
        {
            get { if (string.IsNullOrEmpty(_UpLevel)) { return 0; } return int.Parse(CEnc.Decrypt("_UpLevel",_UpLevel, true)); }
            set { _UpLevel = CEnc.Encrypt("_UpLevel", value, true); }
        }
        /// <summary>
        /// Returns 0f for an empty field. A stored "0.5" that is decrypted and parsed under a
        /// dot-decimal culture gives 0.5f.
        /// </summary>
        public float m_fUpCycleTime
        {
            get { if (string.IsNullOrEmpty(_UpCycleTime)) { return 0f; }  return float.Parse(CEnc.Decrypt("_UpCycleTime",_UpCycleTime, true)); }
            set { _UpCycleTime = CEnc.Encrypt("_UpCycleTime" ,value, true); }
            
        }
        /// <summary>
        /// Three separate layer values, each with its own encrypted field. No relation between them
        /// is enforced here.
        /// </summary>
        public int m_nUpLayer1
        {
            get { if (string.IsNullOrEmpty(_UpLayer1)) { return 0; } return int.Parse(CEnc.Decrypt("_UpLayer1",_UpLayer1, true)); }
            set { _UpLayer1 = CEnc.Encrypt("_UpLayer1", value, true); }
        }
        public int m_nUpLayer2
        {
            get { if (string.IsNullOrEmpty(_UpLayer2)) { return 0; } return int.Parse(CEnc.Decrypt("_UpLayer2",_UpLayer2, true)); }
            set { _UpLayer2 = CEnc.Encrypt("_UpLayer2", value, true); }
        }
        public int m_nUpLayer3
        {
            get { if (string.IsNullOrEmpty(_UpLayer3)) { return 0; } return int.Parse(CEnc.Decrypt("_UpLayer3",_UpLayer3, true)); }
            set { _UpLayer3 = CEnc.Encrypt("_UpLayer3", value, true); }
        }
        public int m_nUpUseColor
        {
            get { if (string.IsNullOrEmpty(_UpUseColor)) { return 0; } return int.Parse(CEnc.Decrypt("_UpUseColor",_UpUseColor, true)); }
            set { _UpUseColor = CEnc.Encrypt("_UpUseColor", value, true); }
        }
        /// <summary>
        /// The six color properties mirror the down record's colors. Each decrypts its own field,
        /// and nothing links them to m_nUpUseColor.
        /// </summary>
        public int m_nUpColor1
        {
            get { if (string.IsNullOrEmpty(_UpColor1)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor1",_UpColor1, true)); }
            set { _UpColor1 = CEnc.Encrypt("_UpColor1", value, true); }
        }
        public int m_nUpColor2
        {
            get { if (string.IsNullOrEmpty(_UpColor2)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor2",_UpColor2, true)); }
            set { _UpColor2 = CEnc.Encrypt("_UpColor2", value, true); }
        }
        public int m_nUpColor3
        {
            get { if (string.IsNullOrEmpty(_UpColor3)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor3",_UpColor3, true)); }
            set { _UpColor3 = CEnc.Encrypt("_UpColor3", value, true); }
        }
        public int m_nUpColor4
        {
            get { if (string.IsNullOrEmpty(_UpColor4)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor4",_UpColor4, true)); }
            set { _UpColor4 = CEnc.Encrypt("_UpColor4", value, true); }
        }
        public int m_nUpColor5
        {
            get { if (string.IsNullOrEmpty(_UpColor5)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor5",_UpColor5, true)); }
            set { _UpColor5 = CEnc.Encrypt("_UpColor5", value, true); }
        }
        public int m_nUpColor6
        {
            get { if (string.IsNullOrEmpty(_UpColor6)) { return 0; } return int.Parse(CEnc.Decrypt("_UpColor6",_UpColor6, true)); }
            set { _UpColor6 = CEnc.Encrypt("_UpColor6", value, true); }
        }
    }

    /// <summary>
    /// Combines the encrypted scalar scheme for index, level, HP, show flag and skill count with
    /// three plain int arrays of six slots each. The arrays are not encrypted and are not tied to
    /// m_nSkillCount.
    /// </summary>
    [System.Serializable]
    public class mcd_InfinityBossInfo
    {
        string _BossIndex = null;
        string _ShowBossLevel = null;
        string _BossHp = null;
        string _ShowBoss = null;
        string _SkillCount = null;

        /// <summary>
        /// Each array starts as six zeros. The Set methods always write indexes 0 to 5, so the
        /// length stays six unless the array is replaced.
        /// </summary>
        int[] _SkillStep1 = new int[6] { 0, 0, 0, 0, 0, 0 };
        int[] _SkillStep2 = new int[6] { 0, 0, 0, 0, 0, 0 };
        int[] _SkillStep3 = new int[6] { 0, 0, 0, 0, 0, 0 };

        public int m_nBossIndex
        {
            get { if (string.IsNullOrEmpty(_BossIndex)) { return 0; } return int.Parse(CEnc.Decrypt("_BossIndex",_BossIndex, true)); }
            set { _BossIndex = CEnc.Encrypt("_BossIndex", value, true); }
        }
        public int m_nShowBossLevel
        {
            get { if (string.IsNullOrEmpty(_ShowBossLevel)) { return 0; } return int.Parse(CEnc.Decrypt("_ShowBossLevel",_ShowBossLevel, true)); }
            set { _ShowBossLevel = CEnc.Encrypt("_ShowBossLevel", value, true); }
        }
        /// <summary>
        /// HP is held encrypted like the other scalars. Every read decrypts again, so code that
        /// reads HP often repeats that work each time.
        /// </summary>
        public int m_nBossHp
        {
            get { if (string.IsNullOrEmpty(_BossHp)) { return 0; } return int.Parse(CEnc.Decrypt("_BossHp",_BossHp, true)); }
            set { _BossHp = CEnc.Encrypt("_BossHp", value, true); }
        }
        public int m_nShowBoss
        {
            get { if (string.IsNullOrEmpty(_ShowBoss)) { return 0; } return int.Parse(CEnc.Decrypt("_ShowBoss",_ShowBoss, true)); }
            set { _ShowBoss = CEnc.Encrypt("_ShowBoss", value, true); }
        }
        public int m_nSkillCount
        {
            get { if (string.IsNullOrEmpty(_SkillCount)) { return 0; } return int.Parse(CEnc.Decrypt("_SkillCount",_SkillCount, true)); }
            set { _SkillCount = CEnc.Encrypt("_SkillCount", value, true); }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so writing into the result changes this
        /// boss's step-1 values directly.
        /// </summary>
        public int[] GetSkillStep1()
        {
            return _SkillStep1;
        }
        /// <summary>
        /// Writes Index1 through Index6 into slots [0] through [5], overwriting all six. The null
        /// check builds a fresh six-slot array first, so the writes never hit a null reference. An
        /// array already obtained from GetSkillStep1 sees the new values, because the same array is
        /// updated in place unless it was null.
        /// </summary>
        public void SetSkillStep1(int Index1, int Index2, int Index3, int Index4, int Index5, int Index6)
        {
            if (_SkillStep1 == null)
                _SkillStep1 = new int[6];

            _SkillStep1[0] = Index1;
            _SkillStep1[1] = Index2;
            _SkillStep1[2] = Index3;
            _SkillStep1[3] = Index4;
            _SkillStep1[4] = Index5;
            _SkillStep1[5] = Index6;
        }
        /// <summary>
        /// Same live-reference contract as GetSkillStep1, for the second array.
        /// </summary>
        public int[] GetSkillStep2()
        {
            return _SkillStep2;
        }
        /// <summary>
        /// Same overwrite of all six slots as SetSkillStep1, applied to the second array.
        /// </summary>
        public void SetSkillStep2(int Index1, int Index2, int Index3, int Index4, int Index5, int Index6)
        {
            if (_SkillStep2 == null)
                _SkillStep2 = new int[6];

            _SkillStep2[0] = Index1;
            _SkillStep2[1] = Index2;
            _SkillStep2[2] = Index3;
            _SkillStep2[3] = Index4;
            _SkillStep2[4] = Index5;
            _SkillStep2[5] = Index6;
        }
        /// <summary>
        /// Same live-reference contract, for the third array.
        /// </summary>
        public int[] GetSkillStep3()
        {
            return _SkillStep3;
        }
        /// <summary>
        /// Same six-slot overwrite, applied to the third array.
        /// </summary>
        public void SetSkillStep3(int Index1, int Index2, int Index3, int Index4, int Index5, int Index6)
        {
            if (_SkillStep3 == null)
                _SkillStep3 = new int[6];

            _SkillStep3[0] = Index1;
            _SkillStep3[1] = Index2;
            _SkillStep3[2] = Index3;
            _SkillStep3[3] = Index4;
            _SkillStep3[4] = Index5;
            _SkillStep3[5] = Index6;
        }
    }

    /// <summary>
    /// Plain-text profile and progress record for one player or friend. Empty fields are treated
    /// differently by different getters: identity strings read "-1", flags and counters read "0",
    /// and the max stage reads "1" or 1. The summed score's int view reads -1. Fields without a
    /// check (rank, DB number, heart and invite flags, login day, friend state, infinite and
    /// all-ranking values, league) give null from the str view or throw from the typed view.
    /// </summary>
    [System.Serializable]
    public class mcd_KakaoUserInfo
    {
        string Rank_No = null;
        string Player_ID = null;
        string Channel_ID = null;
        string Nick_Name = null;
        string Profile_URL = null;
        string HashedUser_Key = null;
        string Message_Blocked = null;
        string Supported_Device = null;
        string User_Key = null;
        string DB_Num = null;
        string Stage_MaxNum = null;        
        string Stage_MaxStageScore = null; 
        string Stage_SumScore = null;  
        string Stage_Star = null;
        string Possible_Heart = null;
        string Possible_RequestHeart = null;
        string Possible_RequestInvite = null;
        string Possible_RequestKey = null;
        string Possible_Boast = null;
        string Current_LoginDay = null;
        string Friend_State = null;
        string Friend_StateTime = null;
        string Friend_PauseTime = null;
        string Infinite_Level = null;
        string Infinite_Score = null;
        string AllRanking_Rank = null;
        string AllRanking_Score = null;
        string User_League = null;

        /// <summary>
        /// Texture slot kept alongside the data; no property in this class reads or sets it.
        /// </summary>
        public Texture2D TextureFriend;
        
        /// <summary>
        /// Public flag that starts false; nothing in this class changes it.
        /// </summary>
        public bool m_bCheck =false;


        

        public string strRank_No
        {
            get { return Rank_No; }
            set { Rank_No = value; }
        }

        public int iRank_No
        {
            get { return int.Parse(Rank_No); }
            set { Rank_No = System.Convert.ToString(value); }
        }

        /// <summary>
        /// Returns "-1" for null or empty, so an unset ID cannot be told apart from one actually
        /// stored as "-1".
        /// </summary>
        public string strPlayer_ID
        {
            get { if (string.IsNullOrEmpty(Player_ID)) { return "-1"; } return Player_ID; }
            set { Player_ID = value; }
        }

        public string strChannel_ID
        {
            get { if (string.IsNullOrEmpty(Channel_ID)) { return "-1"; } return Channel_ID; }
            set { Channel_ID = value; }
        }

        public string strNick_Name
        {
            get { if (string.IsNullOrEmpty(Nick_Name)) { return "-1"; } return Nick_Name; }
            set { Nick_Name = value; }
        }

        public string strProfile_URL
        {
            get { if (string.IsNullOrEmpty(Profile_URL)) { return "-1"; } return Profile_URL; }
            set { Profile_URL = value; }
        }

        public string strHashedUser_Key
        {
            get { if (string.IsNullOrEmpty(HashedUser_Key)) { return "-1"; } return HashedUser_Key; }
            set { HashedUser_Key = value; }
        }

        public string strMessage_Blocked
        {
            get { if (string.IsNullOrEmpty(Message_Blocked)) { return "0"; } return Message_Blocked; }
            set { Message_Blocked = value; }
        }

        public string strSupported_Device
        {
            get { if (string.IsNullOrEmpty(Supported_Device)) { return "0"; } return Supported_Device; }
            set { Supported_Device = value; }
        }

        public string strUser_Key
        {
            get { if (string.IsNullOrEmpty(User_Key)) { return "-1"; } return User_Key; }
            set { User_Key = value; }
        }

        public string strDB_Num
        {
            get { return DB_Num; }
            set { DB_Num = value; }
        }

        public int iDB_Num
        {
            get { return int.Parse(DB_Num); }
            set { DB_Num = System.Convert.ToString(value); }
        }

        /// <summary>
        /// Defaults to "1" rather than "0", and iStage_MaxNum mirrors that with 1, so an unset
        /// record reads as having reached stage 1.
        /// </summary>
        public string strStage_MaxNum
        {
            get { if (string.IsNullOrEmpty(Stage_MaxNum)) { return "1"; } return Stage_MaxNum; }
            set { Stage_MaxNum = value; }
        }

        public int iStage_MaxNum
        {
            get { if (string.IsNullOrEmpty(Stage_MaxNum)) { return 1; } return int.Parse(Stage_MaxNum); }
            set { Stage_MaxNum = System.Convert.ToString(value); }
        }

        public string strMaxStageScore
        {
            get { if (string.IsNullOrEmpty(Stage_MaxStageScore)) { return "0"; } return Stage_MaxStageScore; }
            set { Stage_MaxStageScore = value; }
        }

        public int iMaxStageScore
        {
            get { if (string.IsNullOrEmpty(Stage_MaxStageScore)) { return 0; } return int.Parse(Stage_MaxStageScore); }
            set { Stage_MaxStageScore = System.Convert.ToString(value); }
        }

        public string strStage_SumScore
        {
            get { if (string.IsNullOrEmpty(Stage_SumScore)) { return "0"; } return Stage_SumScore; }
            set { Stage_SumScore = value; }
        }

        /// <summary>
        /// An empty field reads as -1 here, while strStage_SumScore reads "0" for the same empty
        /// field. A fresh record therefore shows "0" as text but -1 as an int until a score is set.
        /// </summary>
        public int iStage_SumScore
        {
            get { if (string.IsNullOrEmpty(Stage_SumScore)) { return -1; } return int.Parse(Stage_SumScore); }
            set { Stage_SumScore = System.Convert.ToString(value); }
        }

        public string strStage_Star
        {
            get { if (string.IsNullOrEmpty(Stage_Star)) { return "0"; } return Stage_Star; }
            set { Stage_Star = value; }
        }

        public int iStage_Star
        {
            get { if (string.IsNullOrEmpty(Stage_Star)) { return 0; } return int.Parse(Stage_Star); }
            set { Stage_Star = System.Convert.ToString(value); }
        }

        /// <summary>
        /// No empty default here: the str view returns null and iPossible_Heart throws until the
        /// field is set. strPossible_RequestKey and strPossible_Boast differ in this, since they
        /// read "0".
        /// </summary>
        public string strPossible_Heart
        {
            get { return Possible_Heart; }
            set { Possible_Heart = value; }
        }

        public int iPossible_Heart
        {
            get { return int.Parse(Possible_Heart); }
            set { Possible_Heart = System.Convert.ToString(value); }
        }

        public string strPossible_RequestHeart
        {
            get { return Possible_RequestHeart; }
            set { Possible_RequestHeart = value; }
        }

        public int iPossible_RequestHeart
        {
            get { return int.Parse(Possible_RequestHeart); }
            set { Possible_RequestHeart = System.Convert.ToString(value); }
        }

        public string strPossible_RequestInvite
        {
            get { return Possible_RequestInvite; }
            set { Possible_RequestInvite = value; }
        }

        public int iPossible_RequestInvite
        {
            get { return int.Parse(Possible_RequestInvite); }
            set { Possible_RequestInvite = System.Convert.ToString(value); }
        }

        public string strPossible_RequestKey
        {
            get { if (string.IsNullOrEmpty(Possible_RequestKey)) { return "0"; } return Possible_RequestKey; }
            set { Possible_RequestKey = value; }
        }

        public int iPossible_RequestKey
        {
            get { if (string.IsNullOrEmpty(Possible_RequestKey)) { return 0; } return int.Parse(Possible_RequestKey); }
            set { Possible_RequestKey = System.Convert.ToString(value); }
        }

        public string strPossible_Boast
        {
            get { if (string.IsNullOrEmpty(Possible_Boast)) { return "0"; } return Possible_Boast; }
            set { Possible_Boast = value; }
        }

        public int iPossible_Boast
        {
            get { if (string.IsNullOrEmpty(Possible_Boast)) { return 0; } return int.Parse(Possible_Boast); }
            set { Possible_Boast = System.Convert.ToString(value); }
        }

        public string strCurrent_LoginDay
        {
            get { return Current_LoginDay; }
            set { Current_LoginDay = value; }
        }

        public int iCurrent_LoginDay
        {
            get { return int.Parse(Current_LoginDay); }
            set { Current_LoginDay = System.Convert.ToString(value); }
        }      

        public string strFriend_State
        {
            get { return Friend_State; }
            set { Friend_State = value; }
        }

        public int iFriend_State
        {
            get { return int.Parse(Friend_State); }
            set { Friend_State = System.Convert.ToString(value); }
        }

        public string strFriend_StateTime
        {
            get { return Friend_StateTime; }
            set { Friend_StateTime = value; }
        }

        /// <summary>
        /// Parses the stored text as a float under the current culture on each read, and throws
        /// while Friend_StateTime is null.
        /// </summary>
        public float fFriend_StateTime
        {
            get { return float.Parse(Friend_StateTime); }
            set { Friend_StateTime = System.Convert.ToString(value); }
        }

        public string strFriend_PauseTime
        {
            get { if (string.IsNullOrEmpty(Friend_PauseTime)) { return "-1"; } return Friend_PauseTime; }
            set { Friend_PauseTime = value; }
        }

        /// <summary>
        /// Returns -1 when empty, matching strFriend_PauseTime's "-1". A stored "30" reads as 30.
        /// </summary>
        public int nFriend_PauseTime
        {
            get { if (string.IsNullOrEmpty(Friend_PauseTime)) { return -1; } return int.Parse(Friend_PauseTime); }
            set { Friend_PauseTime = System.Convert.ToString(value); }
        }

        /// <summary>
        /// Int-only view with no string accessor and no empty check, so reading it before any
        /// assignment throws. Setting 5 stores "5".
        /// </summary>
        public int nInfinite_Level
        {
            get { return int.Parse(Infinite_Level); }
            set { Infinite_Level = System.Convert.ToString(value); }
        }

        public int nInfinite_Score
        {
            get { return int.Parse(Infinite_Score); }
            set { Infinite_Score = System.Convert.ToString(value); }
        }

        /// <summary>
        /// Uses long rather than int, so values above 2147483647 round-trip. For example, setting
        /// 3000000000 stores "3000000000" and reads it back unchanged.
        /// </summary>
        public long lAllRanking_Rank
        {
            get { return long.Parse(AllRanking_Rank); }
            set { AllRanking_Rank = System.Convert.ToString(value); }
        }

        public long lAllRanking_Score
        {
            get { return long.Parse(AllRanking_Score); }
            set { AllRanking_Score = System.Convert.ToString(value); }
        }

        public int nUser_League
        {
            get { return int.Parse(User_League); }
            set { User_League = System.Convert.ToString(value); }
        }
    }



    /// <summary>
    /// Smaller friend-ranking record using the same plain-text, shared-field scheme as
    /// mcd_KakaoUserInfo, with the same defaults for the names the two share. It adds a user number
    /// and holds the platform ID in Kakao_ID.
    /// </summary>
    [System.Serializable]
    public class mcd_KakaoRankingUserInfo
    {    
        string Rank_No=null;        
        string User_No = null;
        string Kakao_ID = null;
        string Nick_Name = null;
        string Profile_URL = null;
        string Stage_MaxNum = null;
        string Stage_SumScore = null;
        string Message_Blocked = null;
        string Friend_State = null;
        string Friend_StateTime = null;
        string Friend_PauseTime = null;

        public Texture2D TextureFriend;

        public string strRank_No
        {
            get { return Rank_No; }
            set { Rank_No = value; }
        }

        public int iRank_No
        {
            get { return int.Parse(Rank_No); }
            set { Rank_No = System.Convert.ToString(value); }
        }

        public string strUser_No
        {
            get { if (string.IsNullOrEmpty(User_No)) { return "-1"; } return User_No; }
            set { User_No = value; }
        }

        /// <summary>
        /// Unlike strUser_No, this view has no "-1" fallback. An empty User_No makes int.Parse
        /// throw, so reading it only works once User_No holds digits.
        /// </summary>
        public int iUser_No
        {
            get { return int.Parse(User_No); }
            set { User_No = System.Convert.ToString(value); }
        }

        public string strKakao_ID
        {
            get { if (string.IsNullOrEmpty(Kakao_ID)) { return "-1"; } return Kakao_ID; }
            set { Kakao_ID = value; }
        }

        public string strNick_Name
        {
            get { if (string.IsNullOrEmpty(Nick_Name)) { return "-1"; } return Nick_Name; }
            set { Nick_Name = value; }
        }

        public string strProfile_URL
        {
            get { if (string.IsNullOrEmpty(Profile_URL)) { return "-1"; } return Profile_URL; }
            set { Profile_URL = value; }
        }
        public string strStage_MaxNum
        {
            get { if (string.IsNullOrEmpty(Stage_MaxNum)) { return "1"; } return Stage_MaxNum; }
            set { Stage_MaxNum = value; }
        }

        public int iStage_MaxNum
        {
            get { if (string.IsNullOrEmpty(Stage_MaxNum)) { return 1; } return int.Parse(Stage_MaxNum); }
            set { Stage_MaxNum = System.Convert.ToString(value); }
        }

        public string strStage_SumScore
        {
            get { if (string.IsNullOrEmpty(Stage_SumScore)) { return "0"; } return Stage_SumScore; }
            set { Stage_SumScore = value; }
        }

        /// <summary>
        /// Same split defaults as in mcd_KakaoUserInfo: -1 from this view, "0" from the string
        /// view.
        /// </summary>
        public int iStage_SumScore
        {
            get { if (string.IsNullOrEmpty(Stage_SumScore)) { return -1; } return int.Parse(Stage_SumScore); }
            set { Stage_SumScore = System.Convert.ToString(value); }
        }

        public string strMessage_Blocked
        {
            get { if (string.IsNullOrEmpty(Message_Blocked)) { return "0"; } return Message_Blocked; }
            set { Message_Blocked = value; }
        }

        public string strFriend_State
        {
            get { return Friend_State; }
            set { Friend_State = value; }
        }

        public int iFriend_State
        {
            get { return int.Parse(Friend_State); }
            set { Friend_State = System.Convert.ToString(value); }
        }

        public string strFriend_StateTime
        {
            get { return Friend_StateTime; }
            set { Friend_StateTime = value; }
        }

        public float fFriend_StateTime
        {
            get { return float.Parse(Friend_StateTime); }
            set { Friend_StateTime = System.Convert.ToString(value); }
        }

        public string strFriend_PauseTime
        {
            get { if (string.IsNullOrEmpty(Friend_PauseTime)) { return "-1"; } return Friend_PauseTime; }
            set { Friend_PauseTime = value; }
        }

        public int nFriend_PauseTime
        {
            get { if (string.IsNullOrEmpty(Friend_PauseTime)) { return -1; } return int.Parse(Friend_PauseTime); }
            set { Friend_PauseTime = System.Convert.ToString(value); }
        }

    }




    [System.Serializable]
    public partial class mcd_KakaoMyRankingInfo
    {
        /// <summary>
        /// Of these six fields, only Map_Max is reachable through a property in this code; the rest
        /// keep their null start value here.
        /// </summary>
        string Map_Max = null;
        string Accrue_Score = null;
        string FriendCurrentRank_No = null;
        string FriendChangeRank_No = null;
        string GameCurrentRank_No = null;
        string GameChangeRank_No = null;
        
        public Texture2D TextureFriend;


        /// <summary>
        /// Returns the stored value unchanged, null included. There is no empty default and no
        /// typed view.
        /// </summary>
        public string strMap_Max
        {
            get { return Map_Max; }
            set { Map_Max = value; }
        }
    } 
}
