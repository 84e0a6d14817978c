/*
 * Holds nested data classes inside CFileManger for connection settings, item, move and shop
 * prices, event offers and friend profiles, plus a set of string names starting with "f". In every
 * class except mcd_FileNameInfo and mcd_FacebookUserInfo, values live only in private string
 * fields holding the result of CEnc.Encrypt, and public properties call CEnc.Decrypt on read and
 * CEnc.Encrypt on write. Most calls pass the field's own name as the first argument, and many
 * values have both a string property and an int or float property over one field, so writing
 * through either view changes both. Numeric getters either parse the decoded text or return a
 * fixed fallback when nothing was stored, and which one applies differs by class and member.
 */
using UnityEngine;
using System;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{
    /// <summary>
    /// Plain public strings with no encoding, so each instance can be given other names.
    /// fileUserInfoBefore and fileStageMapBefore differ from fileUserInfo and fileStageMap only by
    /// lacking the Global suffix.
    /// </summary>
    public class mcd_FileNameInfo
    {
        public mcd_FileNameInfo()
        {
            // Field initializers run before the constructor body, so every new instance ends with
            // fileCDN equal to this value, not the fCdnInfoGlobal written on the field below;
            // changing that initializer alone changes nothing an instance reports.
            fileCDN = "fCdnInfoREAL_2_0";
        }

        public string fileUserInfoBefore = "fUserInfo";
        public string fileStageMapBefore = "fStageMap";

        public string fileCDN = "fCdnInfoGlobal";
        public string fileUserInfo = "fUserInfoGlobal";
        public string fileStageMap = "fStageMapGlobal";
        public string fileAssetBundle = "fAssetBundleGlobal";
        public string fileItemInfo = "fItemInfoGlobal";
        public string fileItemMoveCount = "fItemMoveCountGlobal";

        public string fileEpisodeInfo = "fEpisodeInfoGlobal";
        public string fileShopRubyInfo = "fShopRubyInfoGlobal";
        public string fileShopGoldInfo = "fShopGoldInfoGlobal";
        public string fileShopHeartInfo = "fShopHeartInfoGlobal";
        public string fileDefineStageInfo = "fDefineStageInfoGlobal";
        public string fileGameResult = "fGameResultNew";
        public string fileSendResult = "fSendResultNew";
        public string fileSendBuyItem = "fSendBuyItemNew";
        public string fileSendEventRewardItem = "fSendEventRewardItem";
        public string fileFacebookUserInfo = "fFacebookUserInfo";
        public string fileFacebookUnPlayedFriendInfo = "fFacebookUnPlayedFriendInfo";    
        public string fileFacebookPlayedFriendInfo = "fFacebookPlayedFriendInfo";
        public string fileFacebookTagFriendInfo = "fFacebookTagFriendInfo";
        public string filePurchaseItem = "fPurchaseItem";
        public string fileMailInfo = "fMailInfo";
        public string fileSNS = "fSNSInfo";
        public string fileStoreData = "fStoreData";
        public string fileEpisodeData = "fEpisodeDataLog";
        public string fileFunCheckData = "fFunCheckData";
        public string fileLocalPush = "fLocalPush";
        public string fileDataAI = "fDataAI";
        public string fileDataCDNSelect = "fDataCDNSelect";
        public string fileDataGameInfoStagePerGold = "fDataGameInfoStagePerGold";
        public string fileXLSBundle = "fXLSBundle";
        public string fileCostumeSlot = "fCostumeSlot";
        public string fileCostumeData = "fCostumeData";
        public string fileTitleBundle = "fTitleBundle";
        public string fileFailRewardInfoFile = "fFailRewardInfo";
        public string fileBadgeInfo = "fBadgeInfo";
        public string fileRewardBadge = "fRewardBadge";
        public string fileStoryBundle = "fStoryBundle";
        public string fileThemeBundle = "fThemeBundle";
        public string fileCharacterBundle = "fCharacterBundle";
        public string fileBossFaceBundle = "fBossFaceBundle";

    }

    /// <summary>
    /// Server and asset addresses, update text and a heart setting, each held only as encoded text.
    /// Apart from iVerCode, no getter here has a fallback, so an unset value comes back as whatever
    /// CEnc.Decrypt returns for a null field.
    /// </summary>
    [Serializable]
    public class mcd_CdnInfo
    {
        public mcd_CdnInfo()
        {
            // m_fTimeOut already gets 15 from its initializer and the constructor assigns the same
            // number, so every new instance starts at 15.
            m_fTimeOut = 15;
        }

        private string _VerCode;
        public int iVerCode
        {
            // When nothing was stored the getter returns CEnc.VERCODE without parsing; once set,
            // int.Parse runs on the decoded text and throws FormatException if that text is not a
            // whole number.
            get { if (_VerCode != null) return int.Parse(CEnc.Decrypt(_VerCode, false)); return CEnc.VERCODE; }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, true); }
        }

        private string dk;
        public string Dk
        {
            // Dk, UPDATE_URL, UPDATE_NOTE and HEART_ENABLE pass false as the last argument, while
            // GameServer and the three m_str URL properties pass true; in each of these properties
            // the getter repeats the setter's name and flag.
            get { return CEnc.Decrypt("dk", dk, false); }
            set { dk = CEnc.Encrypt("dk", value, false); }
        }
        

        private string gameServer;
        public string GameServer
        {
            get { return CEnc.Decrypt("gameServer", gameServer, true); }
            set { gameServer = CEnc.Encrypt("gameServer", value, true); }
        }


        private string Update_URL;
        public string UPDATE_URL
        {
            get { return CEnc.Decrypt("Update_URL", Update_URL, false); }
            set { Update_URL = CEnc.Encrypt("Update_URL", value, false); }
        }

        private string Update_Note;
        public string UPDATE_NOTE
        {
            get { return CEnc.Decrypt("Update_Note", Update_Note, false); }
            set { Update_Note = CEnc.Encrypt("Update_Note", value, false); }
        }

        private string Heart_Enable;
        public string HEART_ENABLE
        {
            get { return CEnc.Decrypt("Heart_Enable", Heart_Enable, false); }
            set { Heart_Enable = CEnc.Encrypt("Heart_Enable", value, false); }
        }


        private string _strAssetsUrl;
        public string m_strAssetsUrl
        {
            get { return CEnc.Decrypt("_strAssetsUrl", _strAssetsUrl, true); }
            set { _strAssetsUrl = CEnc.Encrypt("_strAssetsUrl", value, true); }
        }

        private string _strItemUrl;
        public string m_strItemUrl
        {
            get { return CEnc.Decrypt("_strItemUrl", _strItemUrl, true); }
            set { _strItemUrl = CEnc.Encrypt("_strItemUrl", value, true); }
        }

        private string _strEventUrl;
        public string m_strEventUrl
        {
            get { return CEnc.Decrypt("_strEventUrl", _strEventUrl, true); }
            set { _strEventUrl = CEnc.Encrypt("_strEventUrl", value, true); }
        }

        /// <summary>
        /// The only member not routed through CEnc: a float stored as is and carried by a
        /// serializer in plain form.
        /// </summary>
        public float m_fTimeOut = 15;
    }

    /// <summary>
    /// Move settings: an item move count, a continue count, and three tiers, numbered 1 to 3, each
    /// with a price, a discount price and a quantity. Fallbacks differ by member: the two counts
    /// give -1 only when decoding yields null, the prices give 9, 12 and 15 when their field is
    /// null, and discounts and quantities give -1.
    /// </summary>
    [Serializable]
    public class mcd_ItemMoveInfo
    {
        public mcd_ItemMoveInfo()
        {
        }

        private string _VerCode;
        public int iVerCode
        {
            // Both sides pass false here, as in mcd_ShopInfo and mcd_ShopEventInfo, while
            // mcd_ItemInfo passes true; reading a version code written with one flag through a
            // getter using the other depends on CEnc treating them alike.
            get { if (_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false)); return CEnc.VERCODE; }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, false); }
        }

        /// <summary>
        /// strItemMove_Count and iItemMove_Count read and write this one field, so a value written
        /// as an int can be read back as its decoded text and the reverse.
        /// </summary>
        private string ItemMove_Count;
        public string strItemMove_Count
        {
            get { return CEnc.Decrypt("ItemMove_Count", ItemMove_Count, true); }
            set { ItemMove_Count = CEnc.Encrypt("ItemMove_Count", value, true); }
        }

        public int iItemMove_Count
        {
            // The test is on the decoded text, not the stored field, so -1 comes back only when
            // CEnc.Decrypt returns null; decoded text that is empty or not a number still reaches
            // int.Parse and throws FormatException.
            get
            { string v_s = CEnc.Decrypt("ItemMove_Count", ItemMove_Count, true); if (v_s != null) return int.Parse(v_s); return -1; }
            set
            { ItemMove_Count = CEnc.Encrypt("ItemMove_Count", value, true); }
        }

        private string ContinueMove_Count;
        public string strContinueMove_Count
        {
            get { return CEnc.Decrypt("ContinueMove_Count", ContinueMove_Count, true); }
            set { ContinueMove_Count = CEnc.Encrypt("ContinueMove_Count", value, true); }
        }
        public int iContinueMove_Count
        {
            get
            { string v_s = CEnc.Decrypt("ContinueMove_Count", ContinueMove_Count, true); if (v_s != null) return int.Parse(v_s); return -1; }
            set
            { ContinueMove_Count = CEnc.Encrypt("ContinueMove_Count", value, true); }
        }

        private string ContinueMove1_Price;
        public string strContinueMove1_Price
        {
            get { return CEnc.Decrypt("ContinueMove1_Price", ContinueMove1_Price, true); }
            set { ContinueMove1_Price = CEnc.Encrypt("ContinueMove1_Price", value, true); }
        }
        public int iContinueMove1_Price
        {
            // Tier 1 falls back to 9 when its field is null, tier 2 to 12 and tier 3 to 15;
            // example: a fresh instance reports 9, 12 and 15, while an empty but non-null field
            // skips the fallback and goes to int.Parse.
            get
            { if (ContinueMove1_Price != null) return int.Parse(CEnc.Decrypt("ContinueMove1_Price", ContinueMove1_Price, true)); return 9; }
            set
            { ContinueMove1_Price = CEnc.Encrypt("ContinueMove1_Price", value, true); }
        }

        private string ContinueMove2_Price;
        public string strContinueMove2_Price
        {
            get { return CEnc.Decrypt("ContinueMove2_Price", ContinueMove2_Price, true); }
            set { ContinueMove2_Price = CEnc.Encrypt("ContinueMove2_Price", value, true); }
        }
        public int iContinueMove2_Price
        {
            get
            { if (ContinueMove2_Price != null) return int.Parse(CEnc.Decrypt("ContinueMove2_Price", ContinueMove2_Price, true)); return 12; }
            set
            { ContinueMove2_Price = CEnc.Encrypt("ContinueMove2_Price", value, true); }
        }

        private string ContinueMove3_Price;
        public string strContinueMove3_Price
        {
            get { return CEnc.Decrypt("ContinueMove3_Price", ContinueMove3_Price, true); }
            set { ContinueMove3_Price = CEnc.Encrypt("ContinueMove3_Price", value, true); }
        }
        public int iContinueMove3_Price
        {
            get
            { if (ContinueMove3_Price != null) return int.Parse(CEnc.Decrypt("ContinueMove3_Price", ContinueMove3_Price, true)); return 15; }
            set
            { ContinueMove3_Price = CEnc.Encrypt("ContinueMove3_Price", value, true); }
        }

        private string ContinueMove1_DiscountPrice;
        public string strContinueMove1_DiscountPrice
        {
            get { return CEnc.Decrypt("ContinueMove1_DiscountPrice", ContinueMove1_DiscountPrice, true); }
            set { ContinueMove1_DiscountPrice = CEnc.Encrypt("ContinueMove1_DiscountPrice", value, true); }
        }
        public int iContinueMove1_DiscountPrice
        {
            // -1 stands for a discount price that was never stored; like the base prices, only a
            // null field triggers it.
            get
            { if (ContinueMove1_DiscountPrice != null) return int.Parse(CEnc.Decrypt("ContinueMove1_DiscountPrice", ContinueMove1_DiscountPrice, true)); return -1; }
            set
            { ContinueMove1_DiscountPrice = CEnc.Encrypt("ContinueMove1_DiscountPrice", value, true); }
        }
        private string ContinueMove2_DiscountPrice;
        public string strContinueMove2_DiscountPrice
        {
            get { return CEnc.Decrypt("ContinueMove2_DiscountPrice", ContinueMove2_DiscountPrice, true); }
            set { ContinueMove2_DiscountPrice = CEnc.Encrypt("ContinueMove2_DiscountPrice", value, true); }
        }
        public int iContinueMove2_DiscountPrice
        {
            get
            { if (ContinueMove2_DiscountPrice != null) return int.Parse(CEnc.Decrypt("ContinueMove2_DiscountPrice", ContinueMove2_DiscountPrice, true)); return -1; }
            set
            { ContinueMove2_DiscountPrice = CEnc.Encrypt("ContinueMove2_DiscountPrice", value, true); }
        }
        private string ContinueMove3_DiscountPrice;
        public string strContinueMove3_DiscountPrice
        {
            get { return CEnc.Decrypt("ContinueMove3_DiscountPrice", ContinueMove3_DiscountPrice, true); }
            set { ContinueMove3_DiscountPrice = CEnc.Encrypt("ContinueMove3_DiscountPrice", value, true); }
        }
        public int iContinueMove3_DiscountPrice
        {
            get
            { if (ContinueMove3_DiscountPrice != null) return int.Parse(CEnc.Decrypt("ContinueMove3_DiscountPrice", ContinueMove3_DiscountPrice, true)); return -1; }
            set
            { ContinueMove3_DiscountPrice = CEnc.Encrypt("ContinueMove3_DiscountPrice", value, true); }
        }


        private string ContinueMove1_num;
        public string strContinueMove1_num
        {
            get { return CEnc.Decrypt("ContinueMove1_num", ContinueMove1_num, true); }
            set { ContinueMove1_num = CEnc.Encrypt("ContinueMove1_num", value, true); }
        }
        public int iContinueMove1_num
        {
            // The quantity getters use IsNullOrEmpty on the stored field, so both null and an
            // empty string give -1 without calling CEnc.Decrypt at all.
            get
            { if (!string.IsNullOrEmpty(ContinueMove1_num)) return int.Parse(CEnc.Decrypt("ContinueMove1_num", ContinueMove1_num, true)); return -1; }
            set
            { ContinueMove1_num = CEnc.Encrypt("ContinueMove1_num", value, true); }
        }
        private string ContinueMove2_num;
        public string strContinueMove2_num
        {
            get { return CEnc.Decrypt("ContinueMove2_num", ContinueMove2_num, true); }
            set { ContinueMove2_num = CEnc.Encrypt("ContinueMove2_num", value, true); }
        }
        public int iContinueMove2_num
        {
            get
            { if (!string.IsNullOrEmpty(ContinueMove2_num)) return int.Parse(CEnc.Decrypt("ContinueMove2_num", ContinueMove2_num, true)); return -1; }
            set
            { ContinueMove2_num = CEnc.Encrypt("ContinueMove2_num", value, true); }
        }
        private string ContinueMove3_num;
        public string strContinueMove3_num
        {
            get { return CEnc.Decrypt("ContinueMove3_num", ContinueMove3_num, true); }
            set { ContinueMove3_num = CEnc.Encrypt("ContinueMove3_num", value, true); }
        }
        public int iContinueMove3_num
        {
            get
            { if (!string.IsNullOrEmpty(ContinueMove3_num)) return int.Parse(CEnc.Decrypt("ContinueMove3_num", ContinueMove3_num, true)); return -1; }
            set
            { ContinueMove3_num = CEnc.Encrypt("ContinueMove3_num", value, true); }
        }
    }

    /// <summary>
    /// Per-item number, ruby price, gold price, two discount prices and a count. The discounts and
    /// count test their field with IsNullOrEmpty and their string views return the same fallbacks
    /// as text, "-1" and "3", so both views agree on an unset item.
    /// </summary>
    [Serializable]
    public class mcd_ItemInfo
    {
        public mcd_ItemInfo()
        {
        }

        private string _VerCode;
        public int iVerCode
        {
            // This version code passes true on both sides, unlike the false used by
            // mcd_ItemMoveInfo, mcd_ShopInfo and mcd_ShopEventInfo.
            get { if (_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, true)); return CEnc.VERCODE; }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, true); }
        }

        private string Item_no;
        public string strItem_no
        {
            get { return CEnc.Decrypt("Item_no", Item_no, true); }
            set { Item_no = CEnc.Encrypt("Item_no", value, true); }
        }

        public int iItem_no
        {
            // Same rule as the move counts: -1 only when decoding returns null, so a stored value
            // that decodes to non-numeric text throws in int.Parse.
            get
            { string v_s = CEnc.Decrypt("Item_no", Item_no, true); if (v_s != null) return int.Parse(v_s); return -1; }
            set
            { Item_no = CEnc.Encrypt("Item_no", value, true); }
        }

        private string Item_ruby;
        public string strItem_ruby
        {
            get { return CEnc.Decrypt("Item_ruby", Item_ruby, true); }
            set { Item_ruby = CEnc.Encrypt("Item_ruby", value, true); }
        }

        public int iItem_ruby
        {
            get
            { string v_s = CEnc.Decrypt("Item_ruby", Item_ruby, true); if (v_s != null) return int.Parse(v_s); return -1; }
            set
            { Item_ruby = CEnc.Encrypt("Item_ruby", value, true); }
        }

        private string Item_gold;
        public string strItem_gold
        {
            get { return CEnc.Decrypt("Item_gold", Item_gold, true); }
            set { Item_gold = CEnc.Encrypt("Item_gold", value, true); }
        }
        public int iItem_gold
        {
            get
            { string v_s = CEnc.Decrypt("Item_gold", Item_gold, true); if (v_s != null) return int.Parse(v_s); return -1; }
            set
            { Item_gold = CEnc.Encrypt("Item_gold", value, true); }
        }

        private string Item_DiscountPrice;
        public string strItem_DiscountPrice
        {
            // Returns the text "-1" when unset, matching iItem_DiscountPrice, so a caller gets the
            // same fallback from either view.
            get { if (!string.IsNullOrEmpty(Item_DiscountPrice)) return CEnc.Decrypt("Item_DiscountPrice", Item_DiscountPrice, true); return "-1"; }
            set { Item_DiscountPrice = CEnc.Encrypt("Item_DiscountPrice", value, true); }
        }
        public int iItem_DiscountPrice
        {
            get
            { if (!string.IsNullOrEmpty(Item_DiscountPrice)) return int.Parse(CEnc.Decrypt("Item_DiscountPrice", Item_DiscountPrice, true)); return -1; }
            set
            { Item_DiscountPrice = CEnc.Encrypt("Item_DiscountPrice", value, true); }
        }

        private string Item_DiscountGoldPrice;
        public string strItem_DiscountGoldPrice
        {
            get { if (!string.IsNullOrEmpty(Item_DiscountGoldPrice)) return CEnc.Decrypt("Item_DiscountGoldPrice", Item_DiscountGoldPrice, true); return "-1"; }
            set { Item_DiscountGoldPrice = CEnc.Encrypt("Item_DiscountGoldPrice", value, true); }
        }
        public int iItem_DiscountGoldPrice
        {
            get
            { if (!string.IsNullOrEmpty(Item_DiscountGoldPrice)) return int.Parse(CEnc.Decrypt("Item_DiscountGoldPrice", Item_DiscountGoldPrice, true)); return -1; }
            set
            { Item_DiscountGoldPrice = CEnc.Encrypt("Item_DiscountGoldPrice", value, true); }
        }


        private string Item_Count;
        public string strItem_Count
        {
            // Example: a new mcd_ItemInfo with no assignment reports "3" here and 3 from
            // iItem_Count; after iItem_Count = 5, both read back through CEnc.Decrypt as the
            // stored value.
            get { if (!string.IsNullOrEmpty(Item_Count)) return CEnc.Decrypt("Item_Count", Item_Count, true); return "3"; }
            set { Item_Count = CEnc.Encrypt("Item_Count", value, true); }
        }
        public int iItem_Count
        {
            get
            { if (!string.IsNullOrEmpty(Item_Count)) return int.Parse(CEnc.Decrypt("Item_Count", Item_Count, true)); return 3; }
            set
            { Item_Count = CEnc.Encrypt("Item_Count", value, true); }
        }
    }

    /// <summary>
    /// Product number, count, price, type, bonus and total count. None of the int or float getters
    /// has a fallback: each hands the decoded text straight to int.Parse or float.Parse, so a
    /// numeric property read before it was set depends on what CEnc.Decrypt returns for null, and
    /// non-numeric text throws FormatException.
    /// </summary>
    [Serializable]
    public class mcd_ShopInfo
    {
        public mcd_ShopInfo()
        {
        }

        private string _VerCode;
        public int iVerCode
        {
            get { if (_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false)); return CEnc.VERCODE; }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, false); }
        }

        private string Product_no;
        public string strProduct_no
        {
            get { return CEnc.Decrypt("Product_no", Product_no, true); }
            set { Product_no = CEnc.Encrypt("Product_no", value, true); }
        }

        public int iProduct_no
        {
            set { Product_no = CEnc.Encrypt("Product_no", value, true); }
            // Unlike the item classes, no null or empty check guards this parse, so iProduct_no
            // must be assigned, directly or through strProduct_no, before it is read.
            get { return int.Parse(CEnc.Decrypt("Product_no", Product_no, true)); }
        }

        private string Product_Count;
        public string strProduct_Count
        {
            get { return CEnc.Decrypt("Product_Count", Product_Count, true); }
            set { Product_Count = CEnc.Encrypt("Product_Count", value, true); }
        }

        public int iProduct_Count
        {
            set { Product_Count = CEnc.Encrypt("Product_Count", value, true); }
            get { return int.Parse(CEnc.Decrypt("Product_Count", Product_Count, true)); }
        }

        private string Product_Price;
        public string strProduct_Price
        {
            get { return CEnc.Decrypt("Product_Price", Product_Price, true); }
            set { Product_Price = CEnc.Encrypt("Product_Price", value, true); }
        }

        public float fProduct_Price
        {
            set { Product_Price = CEnc.Encrypt("Product_Price", value, true); }
            // float.Parse uses the current thread culture, so the decoded text must use that
            // culture's decimal separator; text such as "0.99" read under a culture whose
            // separator is a comma would not yield 0.99.
            get { return float.Parse(CEnc.Decrypt("Product_Price", Product_Price, true)); }
        }

        private string Product_Type;
        public string strProduct_Type
        {
            get { return CEnc.Decrypt("Product_Type", Product_Type, true); }
            set { Product_Type = CEnc.Encrypt("Product_Type", value, true); }
        }

        public int iProduct_Type
        {
            set { Product_Type = CEnc.Encrypt("Product_Type", value, true); }
            get { return int.Parse(CEnc.Decrypt("Product_Type", Product_Type, true)); }
        }

        private string Product_Bonus;
        public string strProduct_Bonus
        {
            get { return CEnc.Decrypt("Product_Bonus", Product_Bonus, true); }
            set { Product_Bonus = CEnc.Encrypt("Product_Bonus", value, true); }
        }

        public int iProduct_Bonus
        {
            set { Product_Bonus = CEnc.Encrypt("Product_Bonus", value, true); }
            get { return int.Parse(CEnc.Decrypt("Product_Bonus", Product_Bonus, true)); }
        }

        private string Product_AllCount;
        public string strProduct_AllCount
        {
            get { return CEnc.Decrypt("Product_AllCount", Product_AllCount, true); }
            set { Product_AllCount = CEnc.Encrypt("Product_AllCount", value, true); }
        }
        public int iProduct_AllCount
        {
            set { Product_AllCount = CEnc.Encrypt("Product_AllCount", value, true); }
            get { return int.Parse(CEnc.Decrypt("Product_AllCount", Product_AllCount, true)); }
        }
    }

    /// <summary>
    /// Price, previous price, HeartDay and product number, all encoded with true and parsed with no
    /// fallback, the two prices as float and the others as int; there is no version code in this
    /// class.
    /// </summary>
    [Serializable]
    public class mcd_OpenEventInfo
    {
        public mcd_OpenEventInfo()
        {
        }

        private string Item_Price;
        public string strItem_Price
        {
            get { return CEnc.Decrypt("Item_Price", Item_Price, true); }
            set { Item_Price = CEnc.Encrypt("Item_Price", value, true); }
        }
        public float fItem_Price
        {
            set { Item_Price = CEnc.Encrypt("Item_Price", value, true); }
            // Subject to the same culture rule as fProduct_Price, since float.Parse reads with the
            // current thread culture.
            get { return float.Parse(CEnc.Decrypt("Item_Price", Item_Price, true)); }
        }

        private string Item_PrevPrice;
        public string strItem_PrevPrice
        {
            get { return CEnc.Decrypt("Item_PrevPrice", Item_PrevPrice, true); }
            set { Item_PrevPrice = CEnc.Encrypt("Item_PrevPrice", value, true); }
        }

        public float fItem_PrevPrice
        {
            set { Item_PrevPrice = CEnc.Encrypt("Item_PrevPrice", value, true); }
            get { return float.Parse(CEnc.Decrypt("Item_PrevPrice", Item_PrevPrice, true)); }
        }

        private string HeartDay;
        public string strHeartDay
        {
            get { return CEnc.Decrypt("HeartDay", HeartDay, true); }
            set { HeartDay = CEnc.Encrypt("HeartDay", value, true); }
        }

        public int iHeartDay
        {
            set { HeartDay = CEnc.Encrypt("HeartDay", value, true); }
            // Must be set before reading, since the decoded text goes to int.Parse with no null or
            // empty check.
            get { return int.Parse(CEnc.Decrypt("HeartDay", HeartDay, true)); }
        }

        private string Product_no;
        public string strProduct_no
        {
            get { return CEnc.Decrypt("Product_no", Product_no, true); }
            set { Product_no = CEnc.Encrypt("Product_no", value, true); }
        }

        public int iProduct_no
        {
            set { Product_no = CEnc.Encrypt("Product_no", value, true); }
            get { return int.Parse(CEnc.Decrypt("Product_no", Product_no, true)); }
        }
    }

    /// <summary>
    /// A version code plus an event bonus and an event time, the latter two parsed as int with no
    /// fallback, so both must be set before their int views are read.
    /// </summary>
    [Serializable]
    public class mcd_ShopEventInfo
    {
        public mcd_ShopEventInfo()
        {
        }

        private string _VerCode;
        public int iVerCode
        {
            get { if (_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false)); return CEnc.VERCODE; }
            set { _VerCode = CEnc.Encrypt("_VerCode", value, false); }
        }

        private string Event_Bonus;
        public string strEvent_Bonus
        {
            get { return CEnc.Decrypt("Event_Bonus", Event_Bonus, true); }
            set { Event_Bonus = CEnc.Encrypt("Event_Bonus", value, true); }
        }
        public int iEvent_Bonus
        {
            set { Event_Bonus = CEnc.Encrypt("Event_Bonus", value, true); }
            get { return int.Parse(CEnc.Decrypt("Event_Bonus", Event_Bonus, true)); }
        }

        private string Event_Time;
        public string strEvent_Time
        {
            get { return CEnc.Decrypt("Event_Time", Event_Time, true); }
            set { Event_Time = CEnc.Encrypt("Event_Time", value, true); }
        }
        public int iEvent_Time
        {
            set { Event_Time = CEnc.Encrypt("Event_Time", value, true); }
            get { return int.Parse(CEnc.Decrypt("Event_Time", Event_Time, true)); }
        }
    }//shop info

    [Serializable]
    public partial class mcd_FacebookUserInfo
    {
        /// <summary>
        /// Unlike the other classes, this one keeps every value as plain text without CEnc. Most
        /// string getters substitute a placeholder for missing text: "-1" for identifiers, names,
        /// URLs, keys, scores and medal counts, "0" for the block flag, device flag and heart
        /// request value, and "1" for the maximum stage. Int views write through Convert.ToString
        /// and read through int.Parse.
        /// </summary>
        public mcd_FacebookUserInfo()
        {
        }


        private string Rank_No;
        public string strRank_No
        {
            get { return Rank_No; }
            set { Rank_No = value; }
        }
        public int iRank_No
        {
            // Rank_No has no fallback, so it must be assigned before iRank_No is read; int.Parse
            // throws ArgumentNullException on null and FormatException on empty text.
            get { return int.Parse(Rank_No); }
            set { Rank_No = Convert.ToString(value); }
        }


        private string Player_ID;
        public string strPlayer_ID
        {
            // IsNullOrEmpty here, so both null and "" read as "-1"; the setter stores whatever it
            // receives, including null, and only the getter substitutes.
            get { if (string.IsNullOrEmpty(Player_ID)) return "-1"; return Player_ID; }
            set { Player_ID = value; }
        }



        private string Channel_ID;
        public string strChannel_ID
        {
            get { if (string.IsNullOrEmpty(Channel_ID)) return "-1"; return Channel_ID; }
            set { Channel_ID = value; }
        }


        private string Nick_Name;
        public string strNick_Name
        {
            get { if (string.IsNullOrEmpty(Nick_Name)) return "-1"; return Nick_Name; }
            set { Nick_Name = value; }
        }


        private string Profile_URL;
        public string strProfile_URL
        {
            get { if (string.IsNullOrEmpty(Profile_URL)) return "-1"; return Profile_URL; }
            set { Profile_URL = value; }
        }

        private string Profile_ThumbnailURL;
        public string strProfile_ThumbnailURL
        {
            get { if (string.IsNullOrEmpty(Profile_ThumbnailURL)) return "-1"; return Profile_ThumbnailURL; }
            set { Profile_ThumbnailURL = value; }
        }

        private string HashedUser_Key;
        public string strHashedUser_Key
        {
            get { if (string.IsNullOrEmpty(HashedUser_Key)) return "-1"; return HashedUser_Key; }
            set { HashedUser_Key = value; }
        }

        private string Message_Blocked;
        public string strMessage_Blocked
        {
            get { if (string.IsNullOrEmpty(Message_Blocked)) return "0"; return Message_Blocked; }
            set { Message_Blocked = value; }
        }

        private string Supported_Device;
        public string strSupported_Device
        {
            get { if (string.IsNullOrEmpty(Supported_Device)) return "0"; return Supported_Device; }
            set { Supported_Device = value; }
        }

        private string User_Key;
        public string strUser_Key
        {
            // User_Key and FBUser_Key test only for null, so an empty string is returned as is;
            // the User_Key setter also turns null into "-1" before storing, while the FBUser_Key
            // setter stores null and leaves the substitution to its getter.
            get { if (User_Key == null) return "-1"; return User_Key; }
            set { if (value == null) value = "-1"; User_Key = value; }
        }

        private string FBUser_Key;
        public string strFBUser_Key
        {
            get { if (FBUser_Key == null) return "-1"; return FBUser_Key; }
            set {  FBUser_Key = value; }
        }

        private string DB_Num;
        public string strDB_Num
        {
            get { return DB_Num; }
            set { DB_Num = value; }
        }
        
        public int iDB_Num
        {
            // Same precondition as iRank_No: DB_Num has no fallback and must hold an integer
            // before this getter runs.
            get { return int.Parse(DB_Num); }
            set { DB_Num = Convert.ToString(value); }
        }

        private string Stage_MaxNum;
        public string strStage_MaxNum
        {
            get { if (Stage_MaxNum == null)return "1"; return Stage_MaxNum; }
            set { Stage_MaxNum = value; }
        }
        public int iStage_MaxNum
        {
            // An unset maximum stage reads as "1" or 1, while the score, star and medal fields
            // below read as -1; only null triggers the fallback, so an empty string still reaches
            // int.Parse and throws FormatException.
            get { if (Stage_MaxNum == null)return 1; return int.Parse(Stage_MaxNum); }
            set { Stage_MaxNum = Convert.ToString(value); }
        }
        

        private string Stage_MaxStageScore;
        public string strMaxStageScore
        {
            get { if (Stage_MaxStageScore == null) return "-1"; return Stage_MaxStageScore; }
            set { Stage_MaxStageScore = value; }
        }
        public int iMaxStageScore
        {
            // Only null gives -1; an empty string stored through strMaxStageScore still reaches
            // int.Parse and throws FormatException.
            get { if (Stage_MaxStageScore == null) return -1; return int.Parse(Stage_MaxStageScore); }
            set { Stage_MaxStageScore = Convert.ToString(value); }
        }

        private string Stage_SumScore;
        public string strStage_SumScore
        {
            get { if (Stage_SumScore == null) return "-1"; return Stage_SumScore; }
            set { Stage_SumScore = value; }
        }
        public int iStage_SumScore
        {
            get { if (Stage_SumScore == null) return -1; return int.Parse(Stage_SumScore); }
            set { Stage_SumScore = Convert.ToString(value); }
        }

        private string Stage_Star;
        public string strStage_Star
        {
            get { if (Stage_Star == null) return "-1"; return Stage_Star; }
            set { Stage_Star = value; }
        }
        public int iStage_Star
        {
            get { if (Stage_Star == null) return -1; return int.Parse(Stage_Star); }
            set { Stage_Star = Convert.ToString(value); }
        }

        private string User_Gold;
        public string strUser_Gold
        {
            get { if (User_Gold == null) return "-1"; return User_Gold; }
            set { User_Gold = value; }
        }
        public int iUser_Gold
        {
            // Example: a fresh instance gives iUser_Gold = -1 and strUser_Gold = "-1"; after
            // iUser_Gold = 250 the field holds "250" and both views report that value. Silver and
            // bronze follow the same rule.
            get { if (User_Gold == null) return -1; return int.Parse(User_Gold); }
            set { User_Gold = Convert.ToString(value); }
        }

        private string User_Silver;
        public string strUser_Silver
        {
            get { if (User_Silver == null) return "-1"; return User_Silver; }
            set { User_Silver = value; }
        }
        public int iUser_Silver
        {
            get { if (User_Silver == null) return -1; return int.Parse(User_Silver); }
            set { User_Silver = Convert.ToString(value); }
        }
        private string User_Bronze;
        public string strUser_Bronze
        {
            get { if (User_Bronze == null) return "-1";  return User_Bronze; }
            set { User_Bronze = value; }
        }
        public int iUser_Bronze
        {
            get { if (User_Bronze == null) return -1;  return int.Parse(User_Bronze); }
            set { User_Bronze = Convert.ToString(value); }
        }

        private string Possible_Heart;
        public string strPossible_Heart
        {
            get { return Possible_Heart; }
            set { Possible_Heart = value; }
        }
        public int iPossible_Heart
        {
            // No fallback, so Possible_Heart must hold integer text before iPossible_Heart is
            // read.
            get { return int.Parse(Possible_Heart); }
            set { Possible_Heart = Convert.ToString(value); }
        }
        //하트 요청 가능 여부(시간)
        private string Possible_RequestHeart;
        public string strPossible_RequestHeart
        {
            get { if (string.IsNullOrEmpty(Possible_RequestHeart)) return "0"; return Possible_RequestHeart; }
            set { Possible_RequestHeart = value; }
        }
        public int iPossible_RequestHeart
        {
            // Null or empty reads as 0 in both views, so unlike iPossible_Heart and
            // iPossible_RequestInvite this value can be read before any assignment.
            get { if (string.IsNullOrEmpty(Possible_RequestHeart)) return 0; return int.Parse(Possible_RequestHeart); }
            set { Possible_RequestHeart = Convert.ToString(value); }
        }
        //초대 이력 여부(날짜)
        private string Possible_RequestInvite;
        public string strPossible_RequestInvite
        {
            get { return Possible_RequestInvite; }
            set { Possible_RequestInvite = value; }
        }
        public int iPossible_RequestInvite
        {
            // No fallback: reading before assignment passes null to int.Parse, which throws
            // ArgumentNullException.
            get { return int.Parse(Possible_RequestInvite); }
            set { Possible_RequestInvite = Convert.ToString(value); }
        }        
        private string Possible_RequestKey;

        //게시물 노출 가능여부
        private string Possible_Boast;
        
        private string Current_LoginDay;

        //친구 상태
        private string Friend_State;

        //친구 상태 설정 시간
        private string Friend_StateTime;

        //일시정지 설정시간
        private string Friend_PauseTime;


        //무한던전 정보
        //실행 최고 레벨
        private string Infinite_Level;

        //실행 최고 레벨 스코어
        private string Infinite_Score;

        //전체 랭킹 정보
        private string AllRanking_Rank;
        private string AllRanking_Score;

        //리그 정보
        private string User_League;

        /// <summary>
        /// Public fields with no accessor or fallback; by language defaults they start as false and
        /// null.
        /// </summary>
        public bool m_bCheck;
        public Texture2D TextureFriend;

    }//Facebook User info

}
