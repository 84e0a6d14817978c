/*
 * Defines the data records of CFileManger, which are kept as encrypted text. In most of these
 * classes each private string field holds output of CEnc.Encrypt, and each public property
 * decrypts and parses that text on every read and re-encrypts on every write, so no plain value is
 * cached. Many values have two accessors, a string one and an int one, that share one backing
 * field, so a write through either is seen by both. An empty or null field usually returns a fixed
 * default (0, "0", false or an enum member) without calling CEnc. A non-empty field whose
 * decrypted text doesn't parse makes int.Parse, float.Parse or bool.Parse throw. The static
 * helpers on mcd_CostumeData call out to CFileManger.Instance and CEncPlayerPreData rather than
 * reading any record.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{

    public partial class mcd_AssetBundle
    {
        /// <summary>
        /// Only an int view exists for the font version. An empty backing field returns 0 before
        /// any decryption. Otherwise the decrypted text goes to int.Parse, which throws
        /// FormatException if it is not an integer. The getter and setter pass the same key name,
        /// "_FontVer", to CEnc; that pairing must hold for any property changed here.
        /// </summary>
        public int iFontVer
        {
            get
            {
                if(string.IsNullOrEmpty(_FontVer)) return 0;
                return int.Parse(CEnc.Decrypt("_FontVer", _FontVer, true));
            }
            set
            {
                // The int goes straight to the int overload of CEnc.Encrypt, and only the
                // encrypted string is kept.
                _FontVer = CEnc.Encrypt("_FontVer", value, true);
            }
        }
        /// <summary>
        /// This and iStringVer read and write the same _StringVer field. The string default "0"
        /// matches the int default 0, so both views agree on a fresh object. Any text can be stored
        /// through this setter, but a non-numeric value such as "1.2" then makes iStringVer throw
        /// on its next read.
        /// </summary>
        public string strStringVer
        {
            get
            {
                if(string.IsNullOrEmpty(_StringVer)) return "0";
                // No int.Parse is done here, so this view never fails on non-numeric content that
                // the int view would reject.
                return CEnc.Decrypt("_StringVer", _StringVer, true);
            }
            set
            {
                _StringVer = CEnc.Encrypt("_StringVer", value, true);
            }
        }
        /// <summary>
        /// Reads the same field as strStringVer. Setting this to 7 stores the encrypted int, and
        /// strStringVer then returns whatever text Decrypt yields for it.
        /// </summary>
        public int iStringVer
        {
            get
            {
                if(string.IsNullOrEmpty(_StringVer)) return 0;

                return int.Parse(CEnc.Decrypt("_StringVer", _StringVer, true));
            }
            set
            {
                _StringVer = CEnc.Encrypt("_StringVer", value, true);
            }
        }
        /// <summary>
        /// Same string/int pairing over _ImageVer. The empty check comes before Decrypt, so a
        /// never-set field costs no decryption and reads "0".
        /// </summary>
        public string strImageVer
        {
            get
            {
                if(string.IsNullOrEmpty(_ImageVer)) return "0";

                return CEnc.Decrypt("_ImageVer", _ImageVer, true);
            }
            set
            {
                _ImageVer = CEnc.Encrypt("_ImageVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _ImageVer. It defaults to 0 when empty and throws from int.Parse on
        /// non-integer decrypted text.
        /// </summary>
        public int iImageVer
        {
            get
            {
                if(string.IsNullOrEmpty(_ImageVer)) return 0;

                return int.Parse(CEnc.Decrypt("_ImageVer", _ImageVer, true));
            }
            set
            {
                _ImageVer = CEnc.Encrypt("_ImageVer", value, true);
            }
        }

        /// <summary>
        /// String view of _SoundVer. It shares its field and its "_SoundVer" key name with
        /// iSoundVer below.
        /// </summary>
        public string strSoundVer
        {
            get
            {
                if(string.IsNullOrEmpty(_SoundVer)) return "0";

                return CEnc.Decrypt("_SoundVer", _SoundVer, true);
            }
            set
            {
                _SoundVer = CEnc.Encrypt("_SoundVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _SoundVer. Writing here replaces whatever strSoundVer stored last, because
        /// both encrypt into the same field.
        /// </summary>
        public int iSoundVer
        {
            get
            {
                if(string.IsNullOrEmpty(_SoundVer)) return 0;

                return int.Parse(CEnc.Decrypt("_SoundVer", _SoundVer, true));
            }
            set
            {
                _SoundVer = CEnc.Encrypt("_SoundVer", value, true);
            }
        }
        /// <summary>
        /// String view of _MapVer, with "0" returned while the field is empty.
        /// </summary>
        public string strMapVer
        {
            get
            {
                if(string.IsNullOrEmpty(_MapVer)) return "0";

                return CEnc.Decrypt("_MapVer", _MapVer, true);
            }
            set
            {
                _MapVer = CEnc.Encrypt("_MapVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _MapVer. Read it only after the stored text is known to be an integer, or
        /// int.Parse throws.
        /// </summary>
        public int iMapVer
        {
            get
            {
                if(string.IsNullOrEmpty(_MapVer)) return 0;

                return int.Parse(CEnc.Decrypt("_MapVer", _MapVer, true));
            }
            set
            {
                _MapVer = CEnc.Encrypt("_MapVer", value, true);
            }
        }
        /// <summary>
        /// String view of _EventAlramVer. The name is used as spelled in both the field and the key
        /// string, and get and set must keep matching.
        /// </summary>
        public string strEventAlramVer
        {
            get
            {
                if(string.IsNullOrEmpty(_EventAlramVer)) return "0";

                return CEnc.Decrypt("_EventAlramVer", _EventAlramVer, true);
            }
            set
            {
                _EventAlramVer = CEnc.Encrypt("_EventAlramVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _EventAlramVer, which shares its backing field with strEventAlramVer.
        /// </summary>
        public int iEventAlramVer
        {
            get
            {
                if(string.IsNullOrEmpty(_EventAlramVer)) return 0;

                return int.Parse(CEnc.Decrypt("_EventAlramVer", _EventAlramVer, true));
            }
            set
            {
                _EventAlramVer = CEnc.Encrypt("_EventAlramVer", value, true);
            }
        }
        /// <summary>
        /// String view of _FailVer, defaulting to "0" when nothing has been stored.
        /// </summary>
        public string strFailVer
        {
            get
            {
                if(string.IsNullOrEmpty(_FailVer)) return "0";

                return CEnc.Decrypt("_FailVer", _FailVer, true);
            }
            set
            {
                _FailVer = CEnc.Encrypt("_FailVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _FailVer. An empty field gives 0, and anything else is decrypted and parsed
        /// on every read.
        /// </summary>
        public int iFailVer
        {
            get
            {
                if(string.IsNullOrEmpty(_FailVer)) return 0;

                return int.Parse(CEnc.Decrypt("_FailVer", _FailVer, true));
            }
            set
            {
                _FailVer = CEnc.Encrypt("_FailVer", value, true);
            }
        }
        /// <summary>
        /// String view of _FeedVer, paired with iFeedVer over the same field.
        /// </summary>
        public string strFeedVer
        {
            get
            {
                if(string.IsNullOrEmpty(_FeedVer)) return "0";

                return CEnc.Decrypt("_FeedVer", _FeedVer, true);
            }
            set
            {
                _FeedVer = CEnc.Encrypt("_FeedVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _FeedVer, with the same empty-means-0 rule as the other version counters.
        /// </summary>
        public int iFeedVer
        {
            get
            {
                if(string.IsNullOrEmpty(_FeedVer)) return 0;

                return int.Parse(CEnc.Decrypt("_FeedVer", _FeedVer, true));
            }
            set
            {
                _FeedVer = CEnc.Encrypt("_FeedVer", value, true);
            }
        }
        /// <summary>
        /// String view of _TreasureVer, defaulting to "0".
        /// </summary>
        public string strTreasureVer
        {
            get
            {
                if(string.IsNullOrEmpty(_TreasureVer)) return "0";

                return CEnc.Decrypt("_TreasureVer", _TreasureVer, true);
            }
            set
            {
                _TreasureVer = CEnc.Encrypt("_TreasureVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _TreasureVer. It throws if the decrypted text isn't a base-10 integer.
        /// </summary>
        public int iTreasureVer
        {
            get
            {
                if(string.IsNullOrEmpty(_TreasureVer)) return 0;

                return int.Parse(CEnc.Decrypt("_TreasureVer", _TreasureVer, true));
            }
            set
            {
                _TreasureVer = CEnc.Encrypt("_TreasureVer", value, true);
            }
        }
        /// <summary>
        /// String view of _SnapShotVer. This is separate from mcd_SnapshotBundle, which keeps its
        /// own bundle version field.
        /// </summary>
        public string strSnapShotVer
        {
            get
            {
                if(string.IsNullOrEmpty(_SnapShotVer)) return "0";
                return CEnc.Decrypt("_SnapShotVer", _SnapShotVer, true);
            }
            set
            {
                _SnapShotVer = CEnc.Encrypt("_SnapShotVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _SnapShotVer, which shares the field with strSnapShotVer.
        /// </summary>
        public int iSnapShotVer
        {
            get
            {
                if(string.IsNullOrEmpty(_SnapShotVer)) return 0;
                return int.Parse(CEnc.Decrypt("_SnapShotVer", _SnapShotVer, true));
            }
            set
            {
                _SnapShotVer = CEnc.Encrypt("_SnapShotVer", value, true);
            }
        }
        /// <summary>
        /// String view of _TitleVer, paired with iTitleVer and with iTitleDownLoad kept separately
        /// below.
        /// </summary>
        public string strTitleVer
        {
            get
            {
                if(string.IsNullOrEmpty(_TitleVer)) return "0";
                return CEnc.Decrypt("_TitleVer", _TitleVer, true);
            }
            set
            {
                _TitleVer = CEnc.Encrypt("_TitleVer", value, true);
            }
        }
        /// <summary>
        /// Int view of _TitleVer, 0 when empty.
        /// </summary>
        public int iTitleVer
        {
            get
            {
                if(string.IsNullOrEmpty(_TitleVer)) return 0;
                return int.Parse(CEnc.Decrypt("_TitleVer", _TitleVer, true));
            }
            set
            {
                _TitleVer = CEnc.Encrypt("_TitleVer", value, true);
            }
        }
        /// <summary>
        /// Int-only value over _DownLoad. It reads 0 until set, and int.Parse runs on each read
        /// after that.
        /// </summary>
        public int iDownLoad
        {
            get
            {
                if(string.IsNullOrEmpty(_DownLoad)) return 0; 

                return int.Parse(CEnc.Decrypt("_DownLoad", _DownLoad, true));
            }
            set
            {
                _DownLoad = CEnc.Encrypt("_DownLoad", value, true);
            }
        }

        /// <summary>
        /// Int-only value over _TitleDownLoad. It is stored apart from iDownLoad, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public int iTitleDownLoad
        {
            get
            {
                if (string.IsNullOrEmpty(_TitleDownLoad)) return 0;

                return int.Parse(CEnc.Decrypt("_TitleDownLoad", _TitleDownLoad, true));
            }
            set
            {
                _TitleDownLoad = CEnc.Encrypt("_TitleDownLoad", value, true);
            }
        }
        /// <summary>
        /// Int-only value over _Active, 0 while the field is empty.
        /// </summary>
        public int iActive
        {
            get
            {
                if (string.IsNullOrEmpty(_Active)) return 0;
                return int.Parse(CEnc.Decrypt("_Active", _Active, true));
            }
            set
            {
                _Active = CEnc.Encrypt("_Active", value, true);
            }
        }
    }


    /// <summary>
    /// Holds one version value in a single encrypted field, reachable as text or as an int.
    /// </summary>
    [Serializable]
    public class mcd_XLSBundle
    {
        private string _XLSBundleVer;

        public string strXLSBundleVer
        {
            get
            {
                // An empty field gives "0" here and 0 from iXLSBundleVer, so both views agree
                // before the first write.
                if (string.IsNullOrEmpty(_XLSBundleVer)) return "0";

                return CEnc.Decrypt("_XLSBundleVer", _XLSBundleVer, true);
            }
            set
            {
                _XLSBundleVer = CEnc.Encrypt("_XLSBundleVer", value, true);
            }
        }
        public int iXLSBundleVer
        {
            get
            {
                if (string.IsNullOrEmpty(_XLSBundleVer)) return 0;
                return int.Parse(CEnc.Decrypt("_XLSBundleVer", _XLSBundleVer, true));
            }
            set
            {
                _XLSBundleVer = CEnc.Encrypt("_XLSBundleVer", value, true);
            }
        }
    }


    /// <summary>
    /// Keeps a snapshot number and a bundle version, each encrypted separately.
    /// </summary>
    [Serializable]
    public class mcd_SnapshotBundle
    {
        private string _SnapShotNumber;
        private string _BundleVer;

        public int iSnapShotNumber
        {
            get
            {
                // The empty default here is 1, not 0, so a fresh object reads snapshot number 1
                // while iBundleVer reads 0.
                if (string.IsNullOrEmpty(_SnapShotNumber)) return 1;
                return int.Parse(CEnc.Decrypt("_SnapShotNumber", _SnapShotNumber, true));
            }
            set
            {
                _SnapShotNumber = CEnc.Encrypt("_SnapShotNumber", value, true);
            }
        }
        public int iBundleVer
        {
            get
            {
                // Version default is 0 when empty, as with the other version fields in this file.
                if (string.IsNullOrEmpty(_BundleVer)) return 0;
                return int.Parse(CEnc.Decrypt("_BundleVer", _BundleVer, true));
            }
            set
            {
                _BundleVer = CEnc.Encrypt("_BundleVer", value, true);
            }
        }        
    }



    
    /// <summary>
    /// Holds one item entry in encrypted form, with string and int views over each field except the
    /// version code.
    /// </summary>
    [Serializable]
    public class mcd_AttendItem
    {
        private string _VerCode;
        private string _Item_type;
        private string _Item_index;
        private string _Item_count;
        private string _DressIndex;
        private string _InviteCount;

        public int iVerCode
        {
            get
            {
                // Only null is checked here, not empty, so an empty string goes to Decrypt and
                // int.Parse. Null returns CEnc.VERCODE, which means an unset object reports that
                // constant instead of 0.
                if(_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, true));
                else                 return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode", value, true);
            }
        }        
        public string strItem_type
        {
            get
            {
                // Empty gives "0", and iItem_type gives 0 for the same state.
                if(string.IsNullOrEmpty(_Item_type))  return "0";
                return CEnc.Decrypt("_Item_type", _Item_type, true);
            }
            set
            {
                _Item_type = CEnc.Encrypt("_Item_type", value, true);
            }
        }
        public int iItem_type
        {
            get
            {
                if(string.IsNullOrEmpty(_Item_type))  return 0;
                return int.Parse(CEnc.Decrypt("_Item_type", _Item_type, true));
            }
            set
            {
                _Item_type = CEnc.Encrypt("_Item_type", value, true);
            }
        }
        public string strItem_index
        {
            get
            {
                // String view of _Item_index, sharing its field and key with iItem_index.
                if(string.IsNullOrEmpty(_Item_index))  return "0";
                return CEnc.Decrypt("_Item_index", _Item_index, true);
            }
            set
            {
                _Item_index = CEnc.Encrypt("_Item_index", value, true);
            }
        }
        public int iItem_index
        {
            get
            {
                if(string.IsNullOrEmpty(_Item_index))  return 0;
                return int.Parse(CEnc.Decrypt("_Item_index", _Item_index, true));
            }
            set
            {
                _Item_index = CEnc.Encrypt("_Item_index", value, true);
            }
        }
        public string strItem_count
        {
            get
            {
                // String view of _Item_count, paired with iItem_count below.
                if(string.IsNullOrEmpty(_Item_count))  return "0";
                return CEnc.Decrypt("_Item_count", _Item_count, true);
            }
            set
            {
                _Item_count = CEnc.Encrypt("_Item_count", value, true);
            }
        }
        public int iItem_count
        {
            get
            {
                // An empty count reads 0, and otherwise it is decrypted and parsed on each access.
                if(string.IsNullOrEmpty(_Item_count))  return 0;
                return int.Parse(CEnc.Decrypt("_Item_count", _Item_count, true));
            }
            set
            {
                _Item_count = CEnc.Encrypt("_Item_count", value, true);
            }
        }
        public string strDressIndex
        {
            get
            {
                // The key name passed to CEnc here is "_ItemIndex", not the field name, and the
                // setter and iDressIndex use the same string. Any value stored through one of them
                // is read back under that key, so changing it on one side only would stop existing
                // data from reading back.
                if(string.IsNullOrEmpty(_DressIndex))  return "0";
                return CEnc.Decrypt("_ItemIndex", _DressIndex, true);
            }
            set
            {
                _DressIndex = CEnc.Encrypt("_ItemIndex", value, true);
            }
        }
        public int iDressIndex
        {
            get
            {
                // Int view of _DressIndex, using the same "_ItemIndex" key string as
                // strDressIndex.
                if(string.IsNullOrEmpty(_DressIndex))  return 0;
                return int.Parse(CEnc.Decrypt("_ItemIndex", _DressIndex, true));
            }
            set
            {
                _DressIndex = CEnc.Encrypt("_ItemIndex", value, true);
            }
        }

        public string strInviteCount
        {
            get
            {
                // String view of _InviteCount, defaulting to "0".
                if(string.IsNullOrEmpty(_InviteCount)) return "0";
                return CEnc.Decrypt("_InviteCount", _InviteCount, true);
            }
            set
            {
                _InviteCount = CEnc.Encrypt("_InviteCount", value, true);
            }
        }
        public int iInviteCount
        {
            get
            {
                // Int view of _InviteCount. A write through strInviteCount with non-numeric text
                // makes this throw.
                if(string.IsNullOrEmpty(_InviteCount))  return 0;
                return int.Parse(CEnc.Decrypt("_InviteCount", _InviteCount, true));
            }
            set
            {
                _InviteCount = CEnc.Encrypt("_InviteCount", value, true);
            }
        }
    }


    /// <summary>
    /// Holds one encrypted address string and falls back to a built-in plain default when nothing
    /// is stored.
    /// </summary>
    [Serializable]
    public class CDataCDNSelect
    {
        private string _strCDNUrl;
        /// <summary>
        /// This fallback is kept as plain text and is only encrypted when the setter copies it into
        /// _strCDNUrl.
        /// </summary>
        private string _strCDNUrlDefault = "http://cdn.example/block/cdn/20151029/aos_2.05.json";

        public string m_strCDNUrl
        {
            get
            {
                // An empty field returns the default directly, without a CEnc call.
                if(string.IsNullOrEmpty(_strCDNUrl)) return _strCDNUrlDefault;
                return CEnc.Decrypt("_strCDNUrl", _strCDNUrl, true);
            }
            set
            {
                // A null or empty assignment stores the encrypted default instead of clearing the
                // field. After any set, the field is non-empty and the getter decrypts it.
                if(string.IsNullOrEmpty(value)) _strCDNUrl = CEnc.Encrypt("_strCDNUrl", _strCDNUrlDefault, true);
                else                            _strCDNUrl = CEnc.Encrypt("_strCDNUrl", value, true);
            }
        }
    }

    /// <summary>
    /// Unlike the other records, it keeps plain public ints with no CEnc encryption.
    /// </summary>
    [Serializable]
    public class mcd_CharacterBundle
    {
        public int     iIndex;
        public int     iVer;
        public int     iDownLoad;
        /// <summary>
        /// Sets all three fields to 0, the same values C# would give them by default.
        /// </summary>
        public mcd_CharacterBundle()
        {
            iIndex = 0;
            iVer = 0;
            iDownLoad = 0;
        }
    }

    /// <summary>
    /// Holds a device key, a version code and a slot index, each encrypted.
    /// </summary>
    [Serializable]
    public class mcd_CharacterListSlot
    {
        private string deviceKey;
        private string _VerCode;
        private string _SlotIndex;

        public string DeviceKey
        {
            get
            {
                // Returns null only while the field has never been set. The setter never stores
                // null, so after any assignment this takes the Decrypt branch.
                if(deviceKey != null) return CEnc.Decrypt(deviceKey, false);
                return null;
            }
            set
            {
                // A null assignment is replaced by the text "not" before encryption, so null can't
                // be stored through this setter.
                if(value == null) value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }
        public int iVerCode
        {
            get
            {
                // A null field gives CEnc.VERCODE. An empty but non-null string is still sent to
                // Decrypt and int.Parse.
                if(_VerCode != null) return int.Parse(CEnc.Decrypt(_VerCode, false));
                else                 return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode", value, false);
            }
        }

        public int iSlotIndex
        {
            get
            {
                // An empty slot index reads 0. The getter and setter both pass "_SlotIndex" with
                // true.
                if(string.IsNullOrEmpty(_SlotIndex)) return 0;
                return int.Parse(CEnc.Decrypt("_SlotIndex", _SlotIndex, true));
            }
            set
            {
                _SlotIndex = CEnc.Encrypt("_SlotIndex", value, true);
            }
        }
    }

    /// <summary>
    /// Holds one encrypted slot with index, dress index and state. The state is reachable both as
    /// an int and as emCostumeSlotState.
    /// </summary>
    [Serializable]
    public class mcd_CostumeSlot
    {
        private string deviceKey;
        private string _VerCode;
        private string _SlotIndex;
        private string _DressIndex;
        private string _SlotState;

        public string DeviceKey
        {
            get
            {
                // Null field gives null. After a null assignment the stored value is the encrypted
                // "not", so the field is no longer null.
                if(deviceKey != null) return CEnc.Decrypt(deviceKey, false);
                return null;
            }
            set
            {
                if(value == null) value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }
        public int iVerCode
        {
            get
            {
                // Only null maps to CEnc.VERCODE, and any non-null text is parsed as an int.
                if(_VerCode != null) return int.Parse(CEnc.Decrypt(_VerCode, false));
                else                 return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode", value, false);
            }
        }
        public int iSlotIndex
        {
            get
            {
                // An empty field reads 0, and any stored text is decrypted and parsed as an int.
                if(string.IsNullOrEmpty(_SlotIndex)) return 0;
                return int.Parse(CEnc.Decrypt(_SlotIndex, false));
            }
            set
            {
                _SlotIndex = CEnc.Encrypt("_SlotIndex", value, true);
            }
        }
        public int  iDressIndex
        {
            get
            {
                // Dress index for this slot, 0 while unset.
                if(string.IsNullOrEmpty(_DressIndex)) return 0;
                return int.Parse(CEnc.Decrypt(_DressIndex, false));
            }
            set
            {
                _DressIndex = CEnc.Encrypt("_DressIndex", value, true);
            }
        }
        public int  iSlotState
        {
            get
            {
                // Int view of _SlotState, sharing the field with emSlotState below.
                if(string.IsNullOrEmpty(_SlotState)) return 0;
                return int.Parse(CEnc.Decrypt(_SlotState, false));
            }
            set
            {
                _SlotState = CEnc.Encrypt("_SlotState", value, true);
            }
        }
        /// <summary>
        /// Empty maps to emCostumeSlotState.Empty. Otherwise the parsed int is cast to the enum. A
        /// C# enum cast does not check the value, so a number with no named member comes back as an
        /// unnamed enum value instead of throwing.
        /// </summary>
        public emCostumeSlotState  emSlotState
        {
            get
            {
                if(string.IsNullOrEmpty(_SlotState)) return emCostumeSlotState.Empty;
                return (emCostumeSlotState)int.Parse(CEnc.Decrypt(_SlotState, false));
            }
            set
            {
                // The enum is stored as its int value, so iSlotState then reads the same number.
                _SlotState = CEnc.Encrypt("_SlotState", ((int)value), true);
            }
        }
    }

    /// <summary>
    /// Holds one costume entry with prices, booster and skill values, two item grants, and download
    /// and icon state, all as encrypted strings. It also has two static helpers that don't touch
    /// any instance.
    /// </summary>
    [Serializable]
    public class mcd_CostumeData
    {
        // 코스튬 테이블을 파일에서 다시 읽는다
        public static void ReLad_CostumeDataTable()
        {
            // Goes through the shared CFileManger.Instance rather than any mcd_CostumeData object.
            CFileManger.Instance.LoadCostumeDataFile();
        }

        // 저장된 값 (예: 도구 쿨타임 저장 시각), 없으면 0.
        // Nothing in src/ writes the keys its callers read (HammerTool_Save_Time, Freeze_Save_Time,
        // SprayTool_Save_Time): the code that saved a tool's start time is not in the first commit, so
        // these read 0.
        public static int f_COSO_GetValue(string strKey)
        {
            // Passes 0 as the default to CEncPlayerPreData.GetEncInt, so a missing key yields 0
            // rather than an exception.
            return CEncPlayerPreData.GetEncInt(strKey, 0);
        }

        /// <summary>
        /// Every field below holds encrypted text. The numeric and bool properties return 0, 0f or
        /// false while their field is empty.
        /// </summary>
        private string deviceKey;
        private string _VerCode;
        private string _DressIndex;
        private string _GainIndex;
        private string _BuyRubyPrice;
        private string _BuyGoldPrice;
        private string _BuySalePrice;
        private string _SellGoldPrice;
        private string _ManaProperties;
        private string _MoveProperties;
        private string _HeartBooster;
        private string _HoldBooster;
        private string _HammerBooster;
        private string _BrushBooster;
        private string _ColorSkillPercent;
        private string _BubbleSkillPercent;
        private string _JellySkillPercent;
        private string _OilSkillPercent;
        private string _ItemType1;
        private string _ItemCount1;
        private string _ItemAddCount1;
        private string _ItemType2;
        private string _ItemCount2;
        private string _ItemAddCount2;
        private string _SpineVer;
        private string _isDownLoad;

        private string _IconVer;
        private string _IconURL;
        private string _isDownLoadIcon;

        public string DeviceKey
        {
            get
            {
                if(deviceKey != null) return CEnc.Decrypt(deviceKey, false);
                return null;
            }
            set
            {
                if(value == null) value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }
        /// <summary>
        /// A null field gives CEnc.VERCODE, and an empty string is still parsed.
        /// </summary>
        public int iVerCode
        {
            get
            {
                if(_VerCode != null) return int.Parse(CEnc.Decrypt(_VerCode, false));
                else                 return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("deviceKey", value, false);
            }
        }
        public int iDressIndex
        {
            get
            {
                // An empty dress index reads 0. IsResource and IsResourceIcon depend on this
                // value.
                if(string.IsNullOrEmpty(_DressIndex)) return 0;
                return int.Parse(CEnc.Decrypt(_DressIndex, false));
            }
            set
            {
                _DressIndex = CEnc.Encrypt("_ItemIndex", value, true);
            }
        }
        public int  iGainIndex
        {
            get
            {
                // Int view of _GainIndex, sharing its field with emGainType.
                if(string.IsNullOrEmpty(_GainIndex)) return 0;
                return int.Parse(CEnc.Decrypt(_GainIndex, false));
            }
            set
            {
                _GainIndex = CEnc.Encrypt("_GainIndex", value, true);
            }
        }
        /// <summary>
        /// An empty field maps to emCostumeGainType.Shop, chosen here separately from iGainIndex's
        /// 0. A non-empty value is cast to the enum without a range check.
        /// </summary>
        public emCostumeGainType  emGainType
        {
            get
            {
                if(string.IsNullOrEmpty(_GainIndex)) return emCostumeGainType.Shop;
                return (emCostumeGainType)int.Parse(CEnc.Decrypt(_GainIndex, false));
            }
            set
            {
                _GainIndex = CEnc.Encrypt("deviceKey", ((int)value), true);
            }
        }
        public int  iBuyRubyPrice
        {
            get
            {
                // Prices read 0 when unset. This and the next three properties follow the same
                // parse-on-read rule.
                if(string.IsNullOrEmpty(_BuyRubyPrice)) return 0;
                return int.Parse(CEnc.Decrypt(_BuyRubyPrice, false));
            }
            set
            {
                _BuyRubyPrice = CEnc.Encrypt("_BuyRubyPrice", value, true);
            }
        }
        public int  iBuyGoldPrice
        {
            get
            {
                if(string.IsNullOrEmpty(_BuyGoldPrice)) return 0;
                return int.Parse(CEnc.Decrypt(_BuyGoldPrice, false));
            }
            set
            {
                _BuyGoldPrice = CEnc.Encrypt("_BuyGoldPrice", value, true);
            }
        }
        public int  iBuySalePrice
        {
            get
            {
                if(string.IsNullOrEmpty(_BuySalePrice)) return 0;
                return int.Parse(CEnc.Decrypt(_BuySalePrice, false));
            }
            set
            {
                _BuySalePrice = CEnc.Encrypt("_BuySalePrice", value, true);
            }
        }
        public int  iSellGoldPrice
        {
            get
            {
                if(string.IsNullOrEmpty(_SellGoldPrice)) return 0;
                return int.Parse(CEnc.Decrypt(_SellGoldPrice, false));
            }
            set
            {
                _SellGoldPrice = CEnc.Encrypt("_SellGoldPrice", value, true);
            }
        }
        /// <summary>
        /// Float values go to Encrypt after widening to double. On read, float.Parse uses the
        /// current culture, so the decimal separator in the decrypted text must match it or parsing
        /// fails.
        /// </summary>
        public float  fManaProperties
        {
            get
            {
                if(string.IsNullOrEmpty(_ManaProperties)) return 0f;
                return float.Parse(CEnc.Decrypt(_ManaProperties, false));
            }
            set
            {
                _ManaProperties = CEnc.Encrypt("_ManaProperties", (double)value, true);
            }
        }
        public int  iMoveProperties
        {
            get
            {
                // Int-valued, unlike the float booster and skill fields around it, and 0 when
                // unset.
                if(string.IsNullOrEmpty(_MoveProperties)) return 0; 
                return int.Parse(CEnc.Decrypt(_MoveProperties, false));
            }
            set
            {
                _MoveProperties = CEnc.Encrypt("_MoveProperties", value, true);
            }
        }
        /// <summary>
        /// Booster value as float, 0f when empty.
        /// </summary>
        public float fHeartBooster
        {
            get
            {
                if(string.IsNullOrEmpty(_HeartBooster)) return 0f;  
                return float.Parse(CEnc.Decrypt(_HeartBooster, false));
            }
            set
            {
                _HeartBooster = CEnc.Encrypt("_HeartBooster", (double)value, true);
            }
        }
        public float  fHoldBooster
        {
            get
            {
                if(string.IsNullOrEmpty(_HoldBooster)) return 0f;
                return float.Parse(CEnc.Decrypt(_HoldBooster, false));
            }
            set
            {
                _HoldBooster = CEnc.Encrypt("_HoldBooster", (double)value, true);
            }
        }
        /// <summary>
        /// The key string passed by this setter has a trailing space, "_HammerBooster ". The getter
        /// uses an overload without a key name.
        /// </summary>
        public float  fHammerBooster
        {
            get
            {
                if(string.IsNullOrEmpty(_HammerBooster)) return 0f;
                return float.Parse(CEnc.Decrypt(_HammerBooster, false));
            }
            set
            {
                _HammerBooster = CEnc.Encrypt("_HammerBooster ", (double)value, true);
            }
        }
        public float  fBrushBooster
        {
            get
            {
                if(string.IsNullOrEmpty(_BrushBooster)) return 0f;
                return float.Parse(CEnc.Decrypt(_BrushBooster, false));
            }
            set
            {
                _BrushBooster = CEnc.Encrypt("_BrushBooster", (double)value, true);
            }
        }
        /// <summary>
        /// The skill percentages are stored and read like the boosters: widened to double on write,
        /// then float.Parse on read.
        /// </summary>
        public float  fSkillPercentColor
        {
            get
            {
                if(string.IsNullOrEmpty(_ColorSkillPercent)) return 0f;
                return float.Parse(CEnc.Decrypt(_ColorSkillPercent, false));
            }
            set
            {
                _ColorSkillPercent = CEnc.Encrypt("_ColorSkillPercent", (double)value, true);
            }
        }
        public float  fSkillPercentBubble
        {
            get
            {
                if(string.IsNullOrEmpty(_BubbleSkillPercent)) return 0f;
                return float.Parse(CEnc.Decrypt(_BubbleSkillPercent, false));
            }
            set
            {
                _BubbleSkillPercent = CEnc.Encrypt("_BubbleSkillPercent", (double)value, true);
            }
        }
        public float  fSkillPercentJelly
        {
            get
            {
                if(string.IsNullOrEmpty(_JellySkillPercent)) return 0f;
                return float.Parse(CEnc.Decrypt(_JellySkillPercent, false));
            }
            set
            {
                _JellySkillPercent = CEnc.Encrypt("_JellySkillPercent", (double)value, true);
            }
        }
        public float  fSkillPercentOil
        {
            get
            {
                if(string.IsNullOrEmpty(_OilSkillPercent)) return 0f;
                return float.Parse(CEnc.Decrypt(_OilSkillPercent, false));
            }
            set
            {
                _OilSkillPercent = CEnc.Encrypt("_OilSkillPercent", (double)value, true);
            }
        }
        /// <summary>
        /// First granted item's type, count and extra count. These and the second set below are
        /// each stored apart, and each reads 0 when empty.
        /// </summary>
        public int  iItemType1
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemType1)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemType1, false));
            }
            set
            {
                _ItemType1 = CEnc.Encrypt("_ItemType1", value, true);
            }
        }
        public int  iItemCount1
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemCount1)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemCount1, false));
            }
            set
            {
                _ItemCount1 = CEnc.Encrypt("_ItemCount1", value, true);
            }
        }
        public int  iItemAddCount1
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemAddCount1)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemAddCount1, false));
            }
            set
            {
                _ItemAddCount1 = CEnc.Encrypt("_ItemAddCount1", value, true);
            }
        }
        /// <summary>
        /// Second item's type, with the same storage and defaults as the first set.
        /// </summary>
        public int  iItemType2
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemType2)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemType2, false));
            }
            set
            {
                _ItemType2 = CEnc.Encrypt("_ItemType2", value, true);
            }
        }
        public int  iItemCount2
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemCount2)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemCount2, false));
            }
            set
            {
                _ItemCount2 = CEnc.Encrypt("_ItemCount2", value, true);
            }
        }
        public int  iItemAddCount2
        {
            get
            {
                if(string.IsNullOrEmpty(_ItemAddCount2)) return 0;
                return int.Parse(CEnc.Decrypt(_ItemAddCount2, false));
            }
            set
            {
                _ItemAddCount2 = CEnc.Encrypt("_ItemAddCount2", value, true);
            }
        }
        /// <summary>
        /// Spine version, 0 when unset. IsResource reads it.
        /// </summary>
        public int iSpineVer
        {
            get
            {
                if(string.IsNullOrEmpty(_SpineVer)) return 0;
                return int.Parse(CEnc.Decrypt(_SpineVer, false));
            }
            set
            {
                _SpineVer = CEnc.Encrypt("_SpineVer", value, true);
            }
        }
        /// <summary>
        /// An empty field reads false. bool.Parse accepts "True" or "False" in any case and throws
        /// on any other text.
        /// </summary>
        public bool IsDownLoad
        {
            get
            {
                if(string.IsNullOrEmpty(_isDownLoad)) return false;
                return bool.Parse(CEnc.Decrypt(_isDownLoad, false));
            }
            set
            {
                // Uses the Encrypt overload that takes only the bool and a flag, with no key name.
                _isDownLoad = CEnc.Encrypt(value, true);
            }
        }

        public int iIconVer
        {
            get
            {
                if(string.IsNullOrEmpty(_IconVer)) return 0;
                return int.Parse(CEnc.Decrypt(_IconVer, false));
            }
            set
            {
                _IconVer = CEnc.Encrypt("_IconVer", value, true);
            }
        }

        /// <summary>
        /// An empty field returns string.Empty, not "0".
        /// </summary>
        public string strIconURL
        {
            get
            {
                if (string.IsNullOrEmpty(_IconURL)) return string.Empty;
                return CEnc.Decrypt(_IconURL, false);
            }
            set
            {
                // A null assignment stores "-1" instead, so after any set the getter decrypts a
                // non-empty field.
                if(value == null) value = "-1";
                _IconURL = CEnc.Encrypt("_IconURL", value, true);
            }
        }

        /// <summary>
        /// Icon download flag, false while empty. It is parsed with bool.Parse like IsDownLoad.
        /// </summary>
        public bool IsDownLoadIcon
        {
            get
            {
                if(string.IsNullOrEmpty(_isDownLoadIcon)) return false;
                return bool.Parse(CEnc.Decrypt(_isDownLoadIcon, false));
            }
            set
            {
                _isDownLoadIcon = CEnc.Encrypt(value, true);
            }
        }
        /// <summary>
        /// Decrypts both fields on every read. For example, iDressIndex 1001 with iSpineVer 0 gives
        /// true. The same index with iSpineVer 2 gives false, and index 1005 gives false whatever
        /// the version.
        /// </summary>
        public bool IsResource
        {
            get
            {
                return (iDressIndex == 1001 || iDressIndex == 1002) && !(iSpineVer > 0);
            }
        }

        /// <summary>
        /// Same index test as IsResource, but it checks iIconVer instead of iSpineVer. Index 1002
        /// with iIconVer 0 gives true.
        /// </summary>
        public bool IsResourceIcon
        {
            get
            {
                return (iDressIndex == 1001 || iDressIndex == 1002) && !(iIconVer > 0);
            }
        }


    }



    /// <summary>
    /// Holds one stage limit, which defaults to 90 when nothing is stored.
    /// </summary>
    [Serializable]
    public class mcd_DefineStageInfo
    {
        private string _MaxStage;

        public string strMaxStage
        {
            get
            {
                // Concatenating string.Empty with 90 produces the text "90", matching the int
                // default in iMaxStage.
                if(string.IsNullOrEmpty(_MaxStage)) return (string.Empty + 90);
                return CEnc.Decrypt("_MaxStage", _MaxStage, true);
            }
            set
            {
                _MaxStage = CEnc.Encrypt("_MaxStage", value, true);
            }
        }
        public int iMaxStage
        {
            get
            {
                // The same default of 90 as the string view, so both views agree before the first
                // write.
                if(string.IsNullOrEmpty(_MaxStage)) return 90;
                return int.Parse(CEnc.Decrypt("_MaxStage", _MaxStage, true));
            }
            set
            {
                _MaxStage = CEnc.Encrypt("_MaxStage", value, true);
            }
        }
    }


    [Serializable]
    public partial class mcd_EpisodeInfo
    {
        private string deviceKey;
        private string _VerCode;
        private string _StageNo;
        private string _EpisodeNo;
        private string _EpisodeOpen;
        private string _EpisodeTime;
        private string _EpisodeNew;
        private string _TicketFriend1;
        private string _TicketFriend2;
        private string _TicketFriend3;
        private string _ServerTime;
        private string _EpisodeOpenTime;
        private string Ticket_Ruby;

        /// <summary>
        /// Unlike the costume classes, this getter passes the "deviceKey" key name to Decrypt. A
        /// null field still returns null, and a null assignment stores "not".
        /// </summary>
        public string DeviceKey
        {
            get
            {
                if(deviceKey != null) return CEnc.Decrypt("deviceKey", deviceKey, false);
                return null;
            }
            set
            {
                if(value == null) value = "not";
                deviceKey = CEnc.Encrypt("deviceKey", value, false);
            }
        }
        public int iVerCode
        {
            get
            {
                // A null field gives CEnc.VERCODE. Get and set both pass "_VerCode" with false.
                if(_VerCode != null) return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
                else                 return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode", value, false);
            }
        }

        public string strStageNo
        {
            get
            {
                // There is no empty check in this class's str/int pairs. A never-set field goes
                // straight to Decrypt, so these should be read only after the field has been
                // assigned.
                return CEnc.Decrypt("_StageNo", _StageNo, true);
            }
            set
            {
                _StageNo = CEnc.Encrypt("_StageNo", value, true);
            }
        }
        public int iStageNo
        {
            get
            {
                // Parses the decrypted stage number on each read, and int.Parse throws if the text
                // isn't an integer.
                return int.Parse(CEnc.Decrypt("_StageNo", _StageNo, true));
            }
            set
            {
                _StageNo = CEnc.Encrypt("_StageNo", value, true);
            }
        }

        public string strEpisodeNo
        {
            get
            {
                // String view of _EpisodeNo. Like strStageNo, it calls Decrypt with no default.
                return CEnc.Decrypt("_EpisodeNo", _EpisodeNo, true);
            }
            set
            {
                _EpisodeNo = CEnc.Encrypt("_EpisodeNo", value, true);
            }
        }
        public int iEpisodeNo
        {
            get
            {
                // Int view of _EpisodeNo, which shares the field with strEpisodeNo.
                return int.Parse(CEnc.Decrypt("_EpisodeNo", _EpisodeNo, true));
            }
            set
            {
                _EpisodeNo = CEnc.Encrypt("_EpisodeNo", value, true);
            }
        }

        public string strEpisodeOpen
        {
            get
            {
                // String view of _EpisodeOpen, with no empty-field fallback.
                return CEnc.Decrypt("_EpisodeOpen", _EpisodeOpen, true);
            }
            set
            {
                _EpisodeOpen = CEnc.Encrypt("_EpisodeOpen", value, true);
            }
        }
        public int iEpisodeOpen
        {
            get
            {
                // Int view of _EpisodeOpen. A non-numeric value written through strEpisodeOpen
                // makes this throw.
                return int.Parse(CEnc.Decrypt("_EpisodeOpen", _EpisodeOpen, true));
            }
            set
            {
                _EpisodeOpen = CEnc.Encrypt("_EpisodeOpen", value, true);
            }
        }

        public string strEpisodeTime
        {
            get
            {
                // String view of _EpisodeTime, decrypted on every read.
                return CEnc.Decrypt("_EpisodeTime", _EpisodeTime, true);
            }
            set
            {
                _EpisodeTime = CEnc.Encrypt("_EpisodeTime", value, true);
            }
        }
        public int iEpisodeTime
        {
            get
            {
                // Int view of _EpisodeTime. It shares its field with strEpisodeTime and has no
                // default for an unset field.
                return int.Parse(CEnc.Decrypt("_EpisodeTime", _EpisodeTime, true));
            }
            set
            {
                _EpisodeTime = CEnc.Encrypt("_EpisodeTime", value, true);
            }
        }
    }

}
