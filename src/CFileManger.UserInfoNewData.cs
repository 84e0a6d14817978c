/*
 * Holds player profile values as encrypted strings and exposes each one through a text view and,
 * for most, a numeric view. Each pair of properties shares one private string field. The setter
 * hands the new value to CEnc.Encrypt, with that field's own name as the first argument. The
 * getter hands the stored text to CEnc.Decrypt and, for the numeric view, parses the result with
 * int.Parse or long.Parse. Properties that first test for null or empty return a fixed fallback
 * while unset; the rest always decrypt and parse whatever the field holds.
 */
using UnityEngine;
using System;
using LitJson;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{
    public partial class mcd_TitleBundle
    {
        /// <summary>
        /// Null or empty text reads as 0 without calling Decrypt. Any other text must decrypt to a
        /// decimal integer within int range, or int.Parse throws. For example, setting 3 stores
        /// Encrypt("_DownLoad", 3), and the next read decrypts that text and parses it back to 3.
        /// </summary>
        public int iDownLoad
        {
            get
            {
                if (string.IsNullOrEmpty(_DownLoad))
                    return 0;
                else
                    return int.Parse(CEnc.Decrypt("_DownLoad", _DownLoad));
            }
            set
            {
                _DownLoad = CEnc.Encrypt("_DownLoad", value);
            }
        }
    }

    [System.Serializable]
    public partial class mcd_UserInfoNew
    {
        /// <summary>
        /// deviceKey and _VerCode are the only fields passed to CEnc with a trailing false
        /// argument, on both the Encrypt and the Decrypt side. When editing either accessor, keep
        /// that argument the same in both directions.
        /// </summary>
        private string deviceKey;
        private string _VerCode;       

        // 기본 사항
        public string _User_no;
        /// <summary>
        /// Unlike most fields, this and _User_no are public, yet their getters always send the
        /// content through CEnc.Decrypt. Anything written to them directly should therefore already
        /// be in the form CEnc.Encrypt produces.
        /// </summary>
        public string _User_PID;
        /// <summary>
        /// Shared by strHeart and iHeart, so a value stored through either view can be read back
        /// through the other.
        /// </summary>
        private string _Heart;
        private string _Heart_unlimited;
        private string _Heart_refresh;
        /// <summary>
        /// The constructor assigns this through its setter, so a new instance already holds
        /// ciphertext here instead of null.
        /// </summary>
        private string _Heart_refreshTime;

        /// <summary>
        /// Both currency fields read as -1 through their string and long views while null.
        /// </summary>
        private string _User_gold;
        private string _User_ruby;

        // 아이템 10종
        private string _Item_Hammer; //파괴의 망치
        private string _Item_Spray; //컬러 스프레이 
        private string _Item_Disjoint; //물물교환
        private string _Item_block; //빙산깨기   
        private string _Item_time;      // 시간 유지
        private string _Item_Butterfly; // 나비 날리기
        /// <summary>
        /// The four item expiry fields are tested with IsNullOrEmpty, so an empty string reads as
        /// -1 exactly like null.
        /// </summary>
        private string _Item_HammerTime; // 파괴의 망치 유효기간
        private string _Item_SprayTime; // 컬러 스프레이 유효기간
        private string _Item_DisjointTime; // 물물교환  유효기간
        private string _Item_holdTime;  // 휴지통 홀드 캔 유효기간
        private string _Item_Sunder; // 양펴서 찢기 
        private string _Item_MagicCard;  //마법사나비 개수
        private string _DrawMagicCard_Count; // 마법사나비 출력 개수

        /// <summary>
        /// The event point, stage maximum, status flags, server values, crown counts and episode
        /// list have no null guard in their getters. Each must be assigned before its first read.
        /// </summary>
        private string _Event_Point; // 이벤트 포인트
        private string _Stage_current;
        private string _Stage_max;

        // 각 상태 1:on ,0:off
        private string _Status_bgm;
        private string _Status_sound;
        private string _Status_push;
        private string _Status_invite;
        private string _Status_heart;
        private string _Status_stage; // 스테이지 상황별 음... 구별

        private string _Server_Time;
        private string _BossClear_Count;

        private string _Imsi_Chat;

        private string _Server_Version;

        private string _EpisodeList;

        private string _CrownGold;
        private string _CrownSilver;
        private string _CrownBronze;

        /// <summary>
        /// Heart and ticket times read as 0 when null. Brush, hold and hammer times fall back to
        /// the fixed numbers written in their own getters.
        /// </summary>
        private string _HeartTime;  // 하트 시간..
        private string _TicketTime; // 티켓 시간..
        private string _BrushTime;  // 브러시 시간..

        /// <summary>
        /// These three flags read as 0 through both views when null or empty.
        /// </summary>
        private string _isOnOffBrushCoolTime; // 시간을 넣을지 말지 결정 1 , 0
        private string _isOnOffHoldCoolTime;
        private string _isOnOffHammerCoolTime;
        private string _HoldTime;   // 홀드캔 시간..
        private string _HammerTime; // 해머 시간..

        /// <summary>
        /// The slot fields have only int views. Each reads as 0 when null or empty.
        /// </summary>
        private string _strSlotIndex;   // 의상 슬롯 중 골드로 구매한 인덱스
        private string _strSlotPrice;   // 의상 슬롯 중 골드로 구매한 아이템 가격
        private string _strSlotSalePrice;   // 의상 슬롯 중 골드로 구매한 아이템 세일 가격

        private string _Coustume_Tutorial; // 의상 상점 튜토리얼        

        // 무제한 나비 날리기
        private string _Infinity_Butterfly;
        // 1 Ton의 법칙
        private string _Infinity_1Ton;

        private string _UserRePlay;    // 리플레이 한번만 설정

        /// <summary>
        /// Seeds the heart refresh time through the string setter, so _Heart_refreshTime starts as
        /// Encrypt("_Heart_refreshTime", "1800"). Both refresh-time getters return that same value
        /// when the field is null, so either path yields 1800 until it is changed.
        /// </summary>
        public mcd_UserInfoNew()
        {
            strHeart_refreshTIme = "1800";
        }
       
        /// <summary>
        /// The getter returns null, not a placeholder, until the key has been set once. The setter
        /// replaces a null value with "not" before encrypting. After any assignment, including a
        /// null one, the getter returns a decrypted string rather than null.
        /// </summary>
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
                {
                    value = "not";
                }
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }

        /// <summary>
        /// When nothing is stored, this returns CEnc.VERCODE rather than a literal, so an empty
        /// instance reports whatever that constant holds. Stored text is decrypted with the
        /// trailing false argument and must parse as an int.
        /// </summary>
        public int iVerCode
        {
            get
            {                
                if (_VerCode != null)
                    return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
                else
                {
                    return CEnc.VERCODE;
                }
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode", value, false);
            }
        }

        /// <summary>
        /// Returns "-1" while the field is null. The setter passes value to Encrypt without any
        /// null check.
        /// </summary>
        public string strUser_no
        {
            get
            {
                if (_User_no == null)
                    return "-1";
                return CEnc.Decrypt("_User_no", _User_no);
            }
            set
            {                
                _User_no = CEnc.Encrypt("_User_no", value);
            }
        }
        
        /// <summary>
        /// Read-only long view of the same field that strUser_no writes. For example, after
        /// strUser_no = "12345" this returns 12345, and while unset it returns -1. Text outside
        /// long range makes long.Parse throw OverflowException.
        /// </summary>
        public long lUser_no
        {
            get
            {
                if (_User_no == null)
                    return -1;
                return long.Parse(CEnc.Decrypt("_User_no", _User_no));
            }
        }

        /// <summary>
        /// Tests IsNullOrEmpty, whereas strUser_no tests only null, so an empty string here reads
        /// as "-1" instead of being decrypted. There is no numeric view of this field.
        /// </summary>
        public string strUser_PID
        {
            get
            {
                if (string.IsNullOrEmpty(_User_PID))
                    return "-1";
                return CEnc.Decrypt("_User_PID", _User_PID);
            }
            set
            {
                _User_PID = CEnc.Encrypt("_User_PID", value);
            }
        }
        /// <summary>
        /// Returns "0" while null. Otherwise it returns the decrypted text as stored, whether it
        /// was set through this view or through iHeart.
        /// </summary>
        public string strHeart
        {  
            get {
                if(_Heart == null)
                    return "0";
                return CEnc.Decrypt("_Heart", _Heart); }
            set
            {
                _Heart = CEnc.Encrypt("_Heart", value);
            }
        }
        /// <summary>
        /// The setter uses the int overload of Encrypt. For example, iHeart = 5 makes this getter
        /// return 5 and strHeart return the decrypted text of 5.
        /// </summary>
        public int iHeart
        {
            get
            {
                if (_Heart == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Heart", _Heart));
            }
            set
            {    
                _Heart = CEnc.Encrypt("_Heart", value);
            }
        }
        /// <summary>
        /// Same null rule as the heart count: an unset field reads as "0".
        /// </summary>
        public string strHeart_unlimited
        {
            get
            {
                if (_Heart_unlimited == null)
                    return "0";
                return CEnc.Decrypt("_Heart_unlimited", _Heart_unlimited);
            }
            set
            {
                _Heart_unlimited = CEnc.Encrypt("_Heart_unlimited", value);
            }
        }
        /// <summary>
        /// Int view of _Heart_unlimited. It returns 0 while null and otherwise parses the decrypted
        /// text.
        /// </summary>
        public int iHeart_unlimited
        {
            get
            {
                if (_Heart_unlimited == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Heart_unlimited", _Heart_unlimited));
            }
            set
            {
                _Heart_unlimited = CEnc.Encrypt("_Heart_unlimited", value);
            }
        }
        /// <summary>
        /// No null guard, so _Heart_refresh must have been assigned through this property or
        /// iHeart_refresh before it is read.
        /// </summary>
        public string strHeart_refresh
        {
            get
            {
                return CEnc.Decrypt("_Heart_refresh", _Heart_refresh);
            }
            set
            {
                _Heart_refresh = CEnc.Encrypt("_Heart_refresh", value);
            }
        }
        /// <summary>
        /// Parses the decrypted text directly. Non-numeric or out-of-range content throws from
        /// int.Parse.
        /// </summary>
        public int iHeart_refresh
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Heart_refresh", _Heart_refresh));
            }
            set
            {
                _Heart_refresh = CEnc.Encrypt("_Heart_refresh", value);
            }
        }
        /// <summary>
        /// Falls back to "1800" when null, matching the value the constructor writes through this
        /// same setter.
        /// </summary>
        public string strHeart_refreshTIme
        {
            get
            {
                if (_Heart_refreshTime == null)
                    return "1800";
                return CEnc.Decrypt("_Heart_refreshTime", _Heart_refreshTime);
            }
            set
            {
                _Heart_refreshTime = CEnc.Encrypt("_Heart_refreshTime", value);
            }
        }
        /// <summary>
        /// Int view of the refresh time. For example, setting 600 stores
        /// Encrypt("_Heart_refreshTime", 600), after which this returns 600. While null it returns
        /// 1800.
        /// </summary>
        public int iHeart_refreshTime
        {
            get
            {
                if (_Heart_refreshTime == null)
                    return 1800;
                return int.Parse(CEnc.Decrypt("_Heart_refreshTime", _Heart_refreshTime));
            }
            set
            {
                _Heart_refreshTime = CEnc.Encrypt("_Heart_refreshTime", value);
            }
        }
        /// <summary>
        /// String view of gold. It returns "-1" while null and passes a null value straight to
        /// Encrypt.
        /// </summary>
        public string strUser_gold
        {            
            get {
                if (_User_gold == null)
                    return "-1";
                return CEnc.Decrypt("_User_gold", _User_gold); }
            set
            {
                _User_gold = CEnc.Encrypt("_User_gold", value);
            }
        }
        
        /// <summary>
        /// Uses the long overloads, so gold amounts above int range fit here, unlike the int-based
        /// item counts. Reads as -1 while null.
        /// </summary>
        public long lUser_gold
        {
            get
            {
                if (_User_gold == null)
                    return -1;
                return long.Parse(CEnc.Decrypt("_User_gold", _User_gold));
            }
            set
            {
                _User_gold = CEnc.Encrypt("_User_gold", value);
            }
        }
        /// <summary>
        /// String view of ruby with the same -1 fallback as gold.
        /// </summary>
        public string strUser_ruby
        {
            get {
                if (_User_ruby == null)
                    return "-1";
                return CEnc.Decrypt("_User_ruby", _User_ruby); }
            set
            {                
                _User_ruby = CEnc.Encrypt("_User_ruby", value);
            }
        }
        
        /// <summary>
        /// Long view of ruby. It parses the decrypted text with long.Parse and returns -1 while
        /// null.
        /// </summary>
        public long lUser_ruby
        {
            get
            {
                if (_User_ruby == null)
                    return -1;
                return long.Parse(CEnc.Decrypt("_User_ruby", _User_ruby));
            }
            set
            {
                _User_ruby = CEnc.Encrypt("_User_ruby", value);
            }
        }
        
        /// <summary>
        /// Hammer, spray and disjoint counts read as "0" or 0 while null, but only null is tested.
        /// An empty string still goes to Decrypt.
        /// </summary>
        public string strItem_Hammer
        {
            get
            {
                if(_Item_Hammer == null)
                    return "0";
                return CEnc.Decrypt("_Item_Hammer", _Item_Hammer); }
            set
            {   
                _Item_Hammer = CEnc.Encrypt("_Item_Hammer", value);
            }
        }
        /// <summary>
        /// The int setter and the string setter both write _Item_Hammer, so the last assignment
        /// through either view wins.
        /// </summary>
        public int iItem_Hammer
        {  
            get {
                if(_Item_Hammer == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Item_Hammer", _Item_Hammer)); }
            set {                
                _Item_Hammer = CEnc.Encrypt("_Item_Hammer", value); }
        }

        /// <summary>
        /// Same pattern as the hammer count: "0" while null, otherwise decrypted text.
        /// </summary>
        public string strItem_Spray
        {
            get {
                if(_Item_Spray == null)
                    return "0";
                return CEnc.Decrypt("_Item_Spray", _Item_Spray); }
            set
            {
                _Item_Spray = CEnc.Encrypt("_Item_Spray", value);
            }
        }
        /// <summary>
        /// Int view of the spray count. It parses the decrypted text and returns 0 while null.
        /// </summary>
        public int iItem_Spray
        {
            
            get {
                if(_Item_Spray == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Item_Spray", _Item_Spray)); }
            set {                
                _Item_Spray = CEnc.Encrypt("_Item_Spray", value); }
        }

        /// <summary>
        /// String view of the disjoint count with a "0" fallback.
        /// </summary>
        public string strItem_Disjoint
        {
            get {
                if(_Item_Disjoint == null)
                    return "0";
                return CEnc.Decrypt("_Item_Disjoint", _Item_Disjoint); }
            set
            {
                _Item_Disjoint = CEnc.Encrypt("_Item_Disjoint", value);
            }
        }
        /// <summary>
        /// Int view of the disjoint count with a 0 fallback.
        /// </summary>
        public int iItem_Disjoint
        {
            
            get {
                if(_Item_Disjoint == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Item_Disjoint", _Item_Disjoint)); }
            set {                
                _Item_Disjoint = CEnc.Encrypt("_Item_Disjoint", value); }
        }

        /// <summary>
        /// Unlike the three counts above, this item falls back to "-1" and -1 when null.
        /// </summary>
        public string strItem_block
        {
            get
            {
                if(_Item_block == null)
                    return "-1";
                return CEnc.Decrypt("_Item_block", _Item_block); }
            set
            {                
                _Item_block = CEnc.Encrypt("_Item_block", value);
            }
        }
        /// <summary>
        /// Parses the decrypted block count. A null field returns -1 without decrypting.
        /// </summary>
        public int iItem_block
        {
            get
            {
                if(_Item_block == null)
                    return -1;
                return int.Parse(CEnc.Decrypt("_Item_block", _Item_block)); }
            set {                
                _Item_block = CEnc.Encrypt("_Item_block", value); }
        }

        /// <summary>
        /// Reads as "-1" while null, matching the block item rather than the zero-defaulting
        /// counts.
        /// </summary>
        public string strItem_time
        {
            get
            {
                if (_Item_time == null)
                    return "-1";
                return CEnc.Decrypt("_Item_time", _Item_time);
            }
            set
            {
                _Item_time = CEnc.Encrypt("_Item_time", value);
            }
        }
        /// <summary>
        /// Int view of _Item_time with a -1 fallback.
        /// </summary>
        public int iItem_time
        {
            get
            {
                if (_Item_time == null)
                    return -1;
                return int.Parse(CEnc.Decrypt("_Item_time", _Item_time));
            }
            set
            {
                _Item_time = CEnc.Encrypt("_Item_time", value);
            }
        }

        /// <summary>
        /// Tests IsNullOrEmpty, so both null and "" read as "0".
        /// </summary>
        public string strItem_Butterfly
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_Butterfly))
                    return "0";
                return CEnc.Decrypt("_Item_Butterfly", _Item_Butterfly);
            }
            set
            {
                _Item_Butterfly = CEnc.Encrypt("_Item_Butterfly", value);
            }
        }
        /// <summary>
        /// Int view that returns 0 for null or empty text and otherwise parses the decrypted count.
        /// </summary>
        public int iItem_Butterfly
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_Butterfly))
                    return 0;
                return int.Parse(CEnc.Decrypt("_Item_Butterfly", _Item_Butterfly));
            }
            set
            {
                _Item_Butterfly = CEnc.Encrypt("_Item_Butterfly", value);
            }
        }

        /// <summary>
        /// The test is inverted relative to the spray expiry below, but the result is the same:
        /// null or empty reads as "-1", and anything else is decrypted.
        /// </summary>
        public string strItem_HammerTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_HammerTime))
                    return CEnc.Decrypt("_Item_HammerTime", _Item_HammerTime);
                return "-1";
            }
            set
            {
                _Item_HammerTime = CEnc.Encrypt("_Item_HammerTime", value);
            }
        }
        /// <summary>
        /// Int view of the hammer expiry. It returns -1 for null or empty text.
        /// </summary>
        public int iItem_HammerTime
        {
            get
            {
                if(!string.IsNullOrEmpty(_Item_HammerTime))
                    return int.Parse(CEnc.Decrypt("_Item_HammerTime", _Item_HammerTime));
                return -1;
            }
            set
            {
                _Item_HammerTime = CEnc.Encrypt("_Item_HammerTime", value);
            }
        }

        /// <summary>
        /// String view of the spray expiry, returning "-1" when null or empty.
        /// </summary>
        public string strItem_SprayTime
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_SprayTime))
                    return "-1";
                return CEnc.Decrypt("_Item_SprayTime", _Item_SprayTime);
            }
            set
            {
                _Item_SprayTime = CEnc.Encrypt("_Item_SprayTime", value);
            }
        }
        /// <summary>
        /// Int view of the spray expiry. Only non-empty text reaches int.Parse.
        /// </summary>
        public int iItem_SprayTime
        {
            get
            {
                if (string.IsNullOrEmpty(_Item_SprayTime))
                    return -1;
                return int.Parse(CEnc.Decrypt("_Item_SprayTime", _Item_SprayTime));
            }
            set
            {
                _Item_SprayTime = CEnc.Encrypt("_Item_SprayTime", value);
            }
        }

        /// <summary>
        /// String view of the disjoint expiry, returning "-1" when null or empty.
        /// </summary>
        public string strItem_DisjointTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_DisjointTime))
                    return CEnc.Decrypt("_Item_DisjointTime", _Item_DisjointTime);
                return "-1";
            }
            set
            {
                _Item_DisjointTime = CEnc.Encrypt("_Item_DisjointTime", value);
            }
        }
        /// <summary>
        /// Int view of the disjoint expiry with the same -1 fallback.
        /// </summary>
        public int iItem_DisjointTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_DisjointTime))
                    return int.Parse(CEnc.Decrypt("_Item_DisjointTime", _Item_DisjointTime));
                return -1;
            }
            set
            {
                _Item_DisjointTime = CEnc.Encrypt("_Item_DisjointTime", value);
            }
        }

        /// <summary>
        /// String view of the hold expiry, returning "-1" when null or empty.
        /// </summary>
        public string strItem_holdTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_holdTime))
                    return CEnc.Decrypt("_Item_holdTime", _Item_holdTime);
                return "-1";
            }
            set
            {
                _Item_holdTime = CEnc.Encrypt("_Item_holdTime", value);
            }
        }
        /// <summary>
        /// Int view of the hold expiry. Non-empty text is decrypted and parsed, and anything else
        /// returns -1.
        /// </summary>
        public int iItem_holdTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_holdTime))
                    return int.Parse(CEnc.Decrypt("_Item_holdTime", _Item_holdTime));
                return -1;
            }
            set
            {
                _Item_holdTime = CEnc.Encrypt("_Item_holdTime", value);
            }
        }

        /// <summary>
        /// Reads as "-1" while null. Only null is tested, so an empty string is still decrypted.
        /// </summary>
        public string strItem_Sunder
        {  
            get { 
                if(_Item_Sunder == null)
                    return "-1";
                return CEnc.Decrypt("_Item_Sunder", _Item_Sunder); }
            set
            {
                _Item_Sunder = CEnc.Encrypt("_Item_Sunder", value);
            }
        }
        /// <summary>
        /// Int view of the sunder item with the same -1 fallback.
        /// </summary>
        public int iItem_Sunder
        {
            get
            {
                if (_Item_Sunder == null)
                    return -1;
                return int.Parse(CEnc.Decrypt("_Item_Sunder", _Item_Sunder));
            }
            set
            {
                _Item_Sunder = CEnc.Encrypt("_Item_Sunder", value);
            }
        }

        /// <summary>
        /// The getter tests only for null, but the setter turns a null value into "0" before
        /// encrypting. The field therefore never becomes null through this view. For example,
        /// strItem_MagicCard = null stores Encrypt of "0", and iItem_MagicCard then returns 0.
        /// </summary>
        public string strItem_MagicCard
        {
            get
            {
                if (_Item_MagicCard != null)
                    return CEnc.Decrypt("_Item_MagicCard", _Item_MagicCard);
                return "0";
            }
            set
            {
                if (value == null)
                    value = "0";
                _Item_MagicCard = CEnc.Encrypt("_Item_MagicCard", value);
            }
        }
        /// <summary>
        /// Tests IsNullOrEmpty, unlike the string view, so an empty field returns 0 here without
        /// decrypting.
        /// </summary>
        public int iItem_MagicCard
        {
            get
            {
                if (!string.IsNullOrEmpty(_Item_MagicCard))
                    return int.Parse(CEnc.Decrypt("_Item_MagicCard", _Item_MagicCard));
                return 0;
            }
            set
            {
                _Item_MagicCard = CEnc.Encrypt("_Item_MagicCard", value);
            }
        }

        /// <summary>
        /// Same null-to-"0" mapping as the magic card count: assigning null stores an encrypted
        /// "0".
        /// </summary>
        public string strDrawMagicCard_Count
        {
            get
            {
                if (_DrawMagicCard_Count != null)
                    return CEnc.Decrypt("_DrawMagicCard_Count", _DrawMagicCard_Count);
                return "0";
            }
            set
            {
                if (value == null)
                    value = "0";
                _DrawMagicCard_Count = CEnc.Encrypt("_DrawMagicCard_Count", value);
            }
        }
        /// <summary>
        /// Tests only for null. A non-null field is decrypted and must parse as an int.
        /// </summary>
        public int iDrawMagicCard_Count
        {
            get
            {
                if (_DrawMagicCard_Count != null)
                    return int.Parse(CEnc.Decrypt("_DrawMagicCard_Count", _DrawMagicCard_Count));
                return 0;
            }
            set
            {
                _DrawMagicCard_Count = CEnc.Encrypt("_DrawMagicCard_Count", value);
            }
        }
        
        /// <summary>
        /// Event point is read without a guard and must be assigned before use.
        /// </summary>
        public string strEvent_Point
        {
            get
            {
                return CEnc.Decrypt("_Event_Point", _Event_Point);
            }
            set
            {
                _Event_Point = CEnc.Encrypt("_Event_Point", value);
            }
        }
        /// <summary>
        /// Parses the decrypted event point with int.Parse.
        /// </summary>
        public int iEvent_Point
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Event_Point", _Event_Point));
            }
            set
            {
                _Event_Point = CEnc.Encrypt("_Event_Point", value);
            }
        }

        /// <summary>
        /// Current stage reads as "-1" while null.
        /// </summary>
        public string strStage_current
        {
            get
            {
                if (_Stage_current == null)
                    return "-1";
                return CEnc.Decrypt("_Stage_current", _Stage_current); }
            set
            {
                _Stage_current = CEnc.Encrypt("_Stage_current", value);
            }
        }
        /// <summary>
        /// Int view of the current stage. It returns -1 while null and otherwise parses the
        /// decrypted value.
        /// </summary>
        public int iStage_current
        {
            get {
                if(_Stage_current == null)
                    return -1;
                return int.Parse(CEnc.Decrypt("_Stage_current", _Stage_current)); }
            set
            {
                _Stage_current = CEnc.Encrypt("_Stage_current", value);
            }
        }
        
        /// <summary>
        /// Maximum stage has no null fallback, unlike the current stage.
        /// </summary>
        public string strStage_max
        {
            get
            {
                return CEnc.Decrypt("_Stage_max", _Stage_max);
            }
            set
            {
                _Stage_max = CEnc.Encrypt("_Stage_max", value);
            }
        }
        /// <summary>
        /// Parses the decrypted maximum stage. The field must already hold a value.
        /// </summary>
        public int iStage_max
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Stage_max", _Stage_max));
            }
            set
            {
                _Stage_max = CEnc.Encrypt("_Stage_max", value);
            }
        }

        /// <summary>
        /// Each status flag has a string and an int view over one field. Neither view checks for
        /// null before decrypting.
        /// </summary>
        public string strStatus_bgm
        {
            get {
                return CEnc.Decrypt("_Status_bgm", _Status_bgm); }
            set
            {                
                _Status_bgm = CEnc.Encrypt("_Status_bgm", value);
            }
        }
        /// <summary>
        /// Parses the bgm flag. The existing field comment gives 1 and 0 as its states.
        /// </summary>
        public int iStatus_bgm
        {
            get {
                return int.Parse(CEnc.Decrypt("_Status_bgm", _Status_bgm)); }
            set {                
                _Status_bgm = CEnc.Encrypt("_Status_bgm", value); }
        }

        /// <summary>
        /// Sound flag, read through CEnc.Decrypt with no fallback.
        /// </summary>
        public string strStatus_sound
        {
            get {
                return CEnc.Decrypt("_Status_sound", _Status_sound); }
            set
            {                
                _Status_sound = CEnc.Encrypt("_Status_sound", value);
            }
        }
        /// <summary>
        /// Int view of the sound flag, parsed from the decrypted text.
        /// </summary>
        public int iStatus_sound
        {
            get {
                return int.Parse(CEnc.Decrypt("_Status_sound", _Status_sound)); }
            set {                
                _Status_sound = CEnc.Encrypt("_Status_sound", value); }
        }

        /// <summary>
        /// Push flag, read with no null fallback.
        /// </summary>
        public string strStatus_push
        {
            get
            {
                return CEnc.Decrypt("_Status_push", _Status_push);
            }
            set
            {   
                _Status_push = CEnc.Encrypt("_Status_push", value);
            }
        }
        /// <summary>
        /// Int view of the push flag.
        /// </summary>
        public int iStatus_push
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_push", _Status_push));
            }
            set
            {
                _Status_push = CEnc.Encrypt("_Status_push", value);
            }
        }

        /// <summary>
        /// Invite flag, read with no null fallback.
        /// </summary>
        public string strStatus_invite
        {
            get {
                return CEnc.Decrypt("_Status_invite", _Status_invite); }
            set
            {                
                _Status_invite = CEnc.Encrypt("_Status_invite", value);
            }
        }
        /// <summary>
        /// Int view of the invite flag.
        /// </summary>
        public int iStatus_invite
        {
            get {
                return int.Parse(CEnc.Decrypt("_Status_invite", _Status_invite));
            }
            set {                
				_Status_invite = CEnc.Encrypt("_Status_invite", value); }
        }

        /// <summary>
        /// Heart status flag, read with no null fallback.
        /// </summary>
        public string strStatus_heart
        {
            get {
                return CEnc.Decrypt("_Status_heart", _Status_heart); }
            set {                
				_Status_heart = CEnc.Encrypt("_Status_heart", value); }
        }
        /// <summary>
        /// Int view of the heart status flag.
        /// </summary>
        public int iStatus_heart
        {
            get {
                return int.Parse(CEnc.Decrypt("_Status_heart", _Status_heart));
            }
            set {                
				_Status_heart = CEnc.Encrypt("_Status_heart", value);}
        }

        /// <summary>
        /// Stage status text. It is decrypted as stored and has no fallback.
        /// </summary>
        public string strStatus_stage
        {
            get {
                return CEnc.Decrypt("_Status_stage", _Status_stage); }
            set {                
				_Status_stage = CEnc.Encrypt("_Status_stage", value);}
        }
        /// <summary>
        /// Int view of the stage status. The decrypted text must be a valid int.
        /// </summary>
        public int iStatus_stage
        {
            get {
                return int.Parse(CEnc.Decrypt("_Status_stage", _Status_stage));
            }
            set {                
				_Status_stage = CEnc.Encrypt("_Status_stage", value);}
        }

        /// <summary>
        /// Server time text, decrypted with no null fallback.
        /// </summary>
        public string strServer_Time
        {
            get
            {
                return CEnc.Decrypt("_Server_Time", _Server_Time);
            }
            set
            {                
                _Server_Time = CEnc.Encrypt("_Server_Time", value);
            }
        }
        /// <summary>
        /// Int view of the server time. Stored text beyond int range makes int.Parse throw
        /// OverflowException.
        /// </summary>
        public int iServer_Time
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Server_Time", _Server_Time));
            }
            set
            {
                _Server_Time = CEnc.Encrypt("_Server_Time", value);
            }
        }

        /// <summary>
        /// Boss clear count text, decrypted with no fallback.
        /// </summary>
        public string strBossClear_Count
        {
            get
            {
                return CEnc.Decrypt("_BossClear_Count", _BossClear_Count);
            }
            set
            {
                _BossClear_Count = CEnc.Encrypt("_BossClear_Count", value);
            }
        }
        /// <summary>
        /// Int view of the boss clear count.
        /// </summary>
        public int iBossClear_Count
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_BossClear_Count", _BossClear_Count));
            }
            set
            {
                _BossClear_Count = CEnc.Encrypt("_BossClear_Count", value);
            }
        }

        /// <summary>
        /// Text view of _Imsi_Chat, decrypted as stored.
        /// </summary>
        public string strImsi_Chat
        {
            get
            {
                return CEnc.Decrypt("_Imsi_Chat", _Imsi_Chat);
            }
            set
            {
                _Imsi_Chat = CEnc.Encrypt("_Imsi_Chat", value);
            }
        }
        /// <summary>
        /// Int view of _Imsi_Chat. It requires numeric content, so text stored through strImsi_Chat
        /// must be a decimal integer for this getter to succeed.
        /// </summary>
        public int iImsi_Chat
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Imsi_Chat", _Imsi_Chat));
            }
            set
            {                
                _Imsi_Chat = CEnc.Encrypt("_Imsi_Chat",value);
            }   
        }

        /// <summary>
        /// Text only: the server version has no numeric view and no fallback.
        /// </summary>
        public string strServer_Version
        {
            get
            {
                return CEnc.Decrypt("_Server_Version", _Server_Version);
            }
            set
            {                
                _Server_Version = CEnc.Encrypt("_Server_Version", value);
            }
        }

        /// <summary>
        /// Text only: the episode list is stored and returned as one encrypted string.
        /// </summary>
        public string strEpisodeList
        {
            get
            {
                return CEnc.Decrypt("_EpisodeList", _EpisodeList);
            }
            set
            {
				_EpisodeList = CEnc.Encrypt("_EpisodeList", value);
            }
        }

        /// <summary>
        /// Gold crown count. Like the silver and bronze counts, it has no null fallback.
        /// </summary>
        public string strCrownGold
        {
            get
            {
                return CEnc.Decrypt("_CrownGold", _CrownGold);
            }
            set
            {
				_CrownGold = CEnc.Encrypt ("_CrownGold", value);
            }
        }
        /// <summary>
        /// Int view of the gold crown count.
        /// </summary>
        public int iCrownGold
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownGold", _CrownGold));
            }
            set
            {
                _CrownGold = CEnc.Encrypt("_CrownGold", value);
            }
        }

        /// <summary>
        /// Silver crown count, decrypted with no fallback.
        /// </summary>
        public string strCrownSilver
        {
            get
            {
                return CEnc.Decrypt("_CrownSilver", _CrownSilver);
            }
            set
            {
                _CrownSilver = CEnc.Encrypt("_CrownSilver", value);
            }
        }
        /// <summary>
        /// Int view of the silver crown count.
        /// </summary>
        public int iCrownSilver
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownSilver", _CrownSilver));
            }
            set
            {
                _CrownSilver = CEnc.Encrypt("_CrownSilver", value);
            }
        }

        /// <summary>
        /// Bronze crown count, decrypted with no fallback.
        /// </summary>
        public string strCrownBronze
        {
            get
            {
                return CEnc.Decrypt("_CrownBronze", _CrownBronze);
            }
            set
            {
                _CrownBronze = CEnc.Encrypt("_CrownBronze", value);
            }
        }
        /// <summary>
        /// Int view of the bronze crown count.
        /// </summary>
        public int iCrownBronze
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownBronze", _CrownBronze));
            }
            set
            {
                _CrownBronze = CEnc.Encrypt("_CrownBronze", value);
            }
        }

        /// <summary>
        /// Returns "0" while null and otherwise the decrypted text.
        /// </summary>
        public string strHeartTime
        {
            get
            {
                if (_HeartTime != null)
                    return CEnc.Decrypt("_HeartTime", _HeartTime);
                else
                    return "0";
            }
            set
            {
                _HeartTime = CEnc.Encrypt("_HeartTime", value);
            }
        }
        /// <summary>
        /// Long view of the heart time, returning 0 while null. Storing through this setter uses
        /// the long overload of Encrypt.
        /// </summary>
        public long lHeartTime
        {
            get
            {
                if (_HeartTime != null)
                    return long.Parse(CEnc.Decrypt("_HeartTime", _HeartTime));
                else
                    return 0;
            }
            set
            {
                _HeartTime = CEnc.Encrypt("_HeartTime", value);
            }
        }

        /// <summary>
        /// Ticket time text with a "0" fallback.
        /// </summary>
        public string strTicketTime
        {
            get
            {
                if (_TicketTime != null)
                    return CEnc.Decrypt("_TicketTime", _TicketTime);
                else
                    return "0";
            }
            set
            {
                _TicketTime = CEnc.Encrypt("_TicketTime", value);                
            }
        }
        /// <summary>
        /// Long view of the ticket time. For example, setting 120 stores Encrypt("_TicketTime",
        /// 120), and this then returns 120.
        /// </summary>
        public long lTicketTime
        {
            get
            {
                if (_TicketTime != null)
                    return long.Parse(CEnc.Decrypt("_TicketTime", _TicketTime));
                else
                    return 0;
            }
            set
            {
                _TicketTime = CEnc.Encrypt("_TicketTime", value);
            }
        }
        
        /// <summary>
        /// Returns "86400" until a brush time is stored.
        /// </summary>
        public string strBrushTime
        {
            get
            {
                if (_BrushTime != null)
                    return CEnc.Decrypt("_BrushTime", _BrushTime);
                else
                    return "86400";
            }
            set
            {
                _BrushTime = CEnc.Encrypt("_BrushTime", value);
            }
        }
        /// <summary>
        /// Long view of the brush time with the same fallback, 86400, as the string view.
        /// </summary>
        public long lBrushTime
        {
            get
            {
                if (_BrushTime != null)
                    return long.Parse(CEnc.Decrypt("_BrushTime", _BrushTime));
                else
                    return 86400;
            }
            set
            {
                _BrushTime = CEnc.Encrypt("_BrushTime", value);
            }
        }

        /// <summary>
        /// Returns "0" for null or empty text.
        /// </summary>
        public string strOnOffBrushCoolTime
        {
			get
            {
                if (!string.IsNullOrEmpty(_isOnOffBrushCoolTime))
                    return CEnc.Decrypt("_isOnOffBrushCoolTime", _isOnOffBrushCoolTime);
                else
                    return "0";
            }
            set
            {
                _isOnOffBrushCoolTime = CEnc.Encrypt("_isOnOffBrushCoolTime", value);
            }
        }
        /// <summary>
        /// Int view of the brush cool-time flag. It returns 0 unless non-empty text is stored.
        /// </summary>
        public int iOnOffBrushCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_isOnOffBrushCoolTime))
                    return int.Parse(CEnc.Decrypt("_isOnOffBrushCoolTime", _isOnOffBrushCoolTime));
                else
                    return 0;
            }
            set
            {
                _isOnOffBrushCoolTime = CEnc.Encrypt("_isOnOffBrushCoolTime", value);
            }
        }

		/// <summary>
		/// Hold cool-time flag, with the same "0" fallback for null or empty text.
		/// </summary>
		public string strOnOffHoldCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_isOnOffHoldCoolTime))
                    return CEnc.Decrypt("_isOnOffHoldCoolTime", _isOnOffHoldCoolTime);
                else
                    return "0";
            }
            set
            {
                _isOnOffHoldCoolTime = CEnc.Encrypt("_isOnOffHoldCoolTime", value);
            }
        }
        /// <summary>
        /// Int view of the hold cool-time flag.
        /// </summary>
        public int iOnOffHoldCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_isOnOffHoldCoolTime))
                    return int.Parse(CEnc.Decrypt("_isOnOffHoldCoolTime", _isOnOffHoldCoolTime));
                else
                    return 0;
            }
            set
            {
                _isOnOffHoldCoolTime = CEnc.Encrypt("_isOnOffHoldCoolTime", value);
            }
        }

        /// <summary>
        /// Hammer cool-time flag, with the same "0" fallback for null or empty text.
        /// </summary>
        public string strOnOffHammerCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_isOnOffHammerCoolTime))
                    return CEnc.Decrypt("_isOnOffHammerCoolTime", _isOnOffHammerCoolTime);
                else
                    return "0";
            }
            set
            {
                _isOnOffHammerCoolTime = CEnc.Encrypt("_isOnOffHammerCoolTime", value);
            }
        }
        /// <summary>
        /// Int view of the hammer cool-time flag.
        /// </summary>
        public int iOnOffHammerCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(_isOnOffHammerCoolTime))
                    return int.Parse(CEnc.Decrypt("_isOnOffHammerCoolTime", _isOnOffHammerCoolTime));
                else
                    return 0;
            }
            set
            {
                _isOnOffHammerCoolTime = CEnc.Encrypt("_isOnOffHammerCoolTime", value);
            }
        }

        /// <summary>
        /// Returns "21600" until a hold time is stored.
        /// </summary>
        public string strHoldTime
        {
            get
            {
                if (_HoldTime != null)
                    return CEnc.Decrypt("_HoldTime", _HoldTime);
                else
                    return "21600";
            }
            set
            {
                _HoldTime = CEnc.Encrypt("_HoldTime", value);
            }
        }
        /// <summary>
        /// Long view of the hold time, with a fallback of 21600.
        /// </summary>
        public long lHoldTime
        {
            get
            {
                if (_HoldTime != null)
                    return long.Parse(CEnc.Decrypt("_HoldTime", _HoldTime));
                else
                    return 21600;
            }
            set
            {
                _HoldTime = CEnc.Encrypt("_HoldTime", value);
            }
        }

        /// <summary>
        /// Returns "43200" until a hammer time is stored.
        /// </summary>
        public string strHammerTime
        {
            get
            {
                if (_HammerTime != null)
                    return CEnc.Decrypt("_HammerTime", _HammerTime);
                else
                    return "43200";
            }
            set
            {
                _HammerTime = CEnc.Encrypt("_HammerTime", value);
            }
        }
        /// <summary>
        /// Long view of the hammer time, with a fallback of 43200.
        /// </summary>
        public long lHammerTime
        {
            get
            {
                if (_HammerTime != null)
                    return long.Parse(CEnc.Decrypt("_HammerTime", _HammerTime));
                else
                    return 43200;
            }
            set
            {
                _HammerTime = CEnc.Encrypt("_HammerTime", value);
            }
        }

        /// <summary>
        /// Returns 0 for null or empty text and otherwise parses the decrypted index.
        /// </summary>
        public int iSlotIndex
        {
            get
            {
                if(string.IsNullOrEmpty(_strSlotIndex))
                    return 0;
                return int.Parse(CEnc.Decrypt("_strSlotIndex", _strSlotIndex));
            }
            set
            {
                _strSlotIndex = CEnc.Encrypt("_strSlotIndex", value);
            }
        }

        /// <summary>
        /// Computed on every read with no backing field. It returns 1002 while
        /// Singleton&lt;MyInfo&gt;.Instance.IsCostumeUnlock is true and -1 otherwise, so it has no
        /// setter.
        /// </summary>
        public int iCostumeUnlockIndex
        {
            get
            {
                if (Singleton<MyInfo>.Instance.IsCostumeUnlock)
                    return 1002;
                return -1;
            }
        }

        /// <summary>
        /// Slot price, returning 0 for null or empty text.
        /// </summary>
        public int iSlotPrice
        {
            get
            {
                if(string.IsNullOrEmpty(_strSlotPrice))
                    return 0;
                return int.Parse(CEnc.Decrypt("_strSlotPrice", _strSlotPrice));
            }
            set
            {
                _strSlotPrice = CEnc.Encrypt("_strSlotPrice", value);
            }
        }
        /// <summary>
        /// Sale price, returning 0 for null or empty text and otherwise parsing the decrypted
        /// value.
        /// </summary>
        public int iSlotSalePrice
        {
            get
            {
                if(string.IsNullOrEmpty(_strSlotSalePrice))
                    return 0;

                return int.Parse(CEnc.Decrypt("_strSlotSalePrice", _strSlotSalePrice));
            }
            set
            {
                _strSlotSalePrice = CEnc.Encrypt("_strSlotSalePrice", value);
            }
        }

        /// <summary>
        /// Returns "1" while null. Only null is tested before decrypting.
        /// </summary>
        public string strCoustume_Tutorial
        {
            get
            {
                if (_Coustume_Tutorial == null)
                    return "1";
                return CEnc.Decrypt("_Coustume_Tutorial", _Coustume_Tutorial);
            }
            set
            {
                _Coustume_Tutorial = CEnc.Encrypt("_Coustume_Tutorial", value);
            }
        }
        public int iCoustume_Tutorial
        {
            get
            {
                if (_Coustume_Tutorial == null)
                    return 0;
                return int.Parse(CEnc.Decrypt("_Coustume_Tutorial", _Coustume_Tutorial));
            }
            set
            {
                _Coustume_Tutorial = CEnc.Encrypt("_Coustume_Tutorial", value);
            }
        }

        /// <summary>
        /// Null or empty reads as "0". Otherwise the decrypted text is returned.
        /// </summary>
        public string strInfinity_Butterfly
        {
            get
            {
                if (string.IsNullOrEmpty(_Infinity_Butterfly))
                    return "0";
                return CEnc.Decrypt("_Infinity_Butterfly", _Infinity_Butterfly);
            }
            set
            {
                _Infinity_Butterfly = CEnc.Encrypt("_Infinity_Butterfly", value);
            }
        }
        /// <summary>
        /// Int view of the butterfly flag. It returns 0 for null or empty text and otherwise parses
        /// the decrypted value.
        /// </summary>
        public int iInfinity_Butterfly
        {
            get
            {
                if (string.IsNullOrEmpty(_Infinity_Butterfly))
                    return 0;
                return int.Parse(CEnc.Decrypt("_Infinity_Butterfly", _Infinity_Butterfly));
            }
            set
            {
                _Infinity_Butterfly = CEnc.Encrypt("_Infinity_Butterfly", value);
            }
        }

        /// <summary>
        /// Null or empty reads as "0", the same rule as the butterfly field above.
        /// </summary>
        public string strInfinity_1Ton
        {
            get
            {
                if (string.IsNullOrEmpty(_Infinity_1Ton))
                    return "0";
                return CEnc.Decrypt("_Infinity_1Ton", _Infinity_1Ton);
            }
            set
            {
                _Infinity_1Ton = CEnc.Encrypt("_Infinity_1Ton", value);
            }
        }
        /// <summary>
        /// Int view of _Infinity_1Ton. It returns 0 for null or empty text, and the setter writes
        /// the int overload of Encrypt to the same field.
        /// </summary>
        public int iInfinity_1Ton
        {
            get
            {
                if (string.IsNullOrEmpty(_Infinity_1Ton))
                    return 0;
                return int.Parse(CEnc.Decrypt("_Infinity_1Ton", _Infinity_1Ton));
            }
            set
            {
                _Infinity_1Ton = CEnc.Encrypt("_Infinity_1Ton", value);
            }
        }
    }
}
