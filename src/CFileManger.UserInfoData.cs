/*
 * Keeps a player's saved values as encrypted strings and exposes each one through properties that
 * call CEnc.Encrypt on write and CEnc.Decrypt on read, so plaintext exists only for the length of
 * each read. Most backing fields have two properties, a string view and a numeric view (int or
 * Int64). Both views read and write the same field and pass the same key name to CEnc, so a value
 * written through one view can be read through the other. Numeric getters decrypt and then parse,
 * so stored text that is not a valid number throws at read time rather than at write time. Many
 * getters return a fixed default when their field was never assigned, the default differs from
 * property to property, and some getters have no default and pass the field straight to
 * CEnc.Decrypt. Both nested classes live inside the CFileManger singleton, and mcd_UserInfoNew
 * adds a replay value built the same way.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using LitJson;

public partial class CFileManger : SingletonNotCreate<CFileManger>
{
	public partial class mcd_UserInfoNew
	{
		/// <summary>
		/// Returns the decrypted text of _UserRePlay, or "0" when the field is null or empty;
		/// because string.IsNullOrEmpty is used, an empty string counts as unset here, unlike most
		/// getters in mcd_UserInfo, which test only for null.
		/// </summary>
		public string strUserRePlay
		{
			get
			{
				if (!string.IsNullOrEmpty(_UserRePlay))
				{
					return CEnc.Decrypt("_UserRePlay", _UserRePlay, true);
				}
				else
				{
					return "0";
				}
			}
			// The setter stores only ciphertext; every encrypt and decrypt call for this field
			// passes the key name "_UserRePlay", so renaming it in one place alone would hand CEnc
			// different key names for the same stored data.
			set
			{
				_UserRePlay = CEnc.Encrypt("_UserRePlay", value, true);
			}
		}
		/// <summary>
		/// Int view over the same field as strUserRePlay: an unset or empty field gives 0 without
		/// calling CEnc, otherwise the decrypted text goes through int.Parse, so a value set
		/// through strUserRePlay that is not an integer (for example "abc") makes this getter throw
		/// FormatException.
		/// </summary>
		public int iUserRePlay
		{
			get
			{
				if (!string.IsNullOrEmpty(_UserRePlay))
				{
					return int.Parse(CEnc.Decrypt("_UserRePlay", _UserRePlay, true));
				}
				else
				{
					return 0;
				}
			}
			// Passes the int straight to CEnc.Encrypt, so both setters of this pair write the same
			// backing field, and the last write through either view wins.
			set
			{
				_UserRePlay = CEnc.Encrypt("_UserRePlay", value, true);
			}
		}
	}
	/// <summary>
	/// Serializable container for one player's values; each string field below holds CEnc
	/// ciphertext written only through the matching properties, while _nDefaultBadge is a plain int
	/// used for badge defaults.
	/// </summary>
	[System.Serializable]
	public class mcd_UserInfo
	{
		/// <summary>
		/// Encrypted with the third CEnc argument set to false, as is _VerCode; every other
		/// encrypted field in this file passes true, and the getters and setters of each field must
		/// keep using the same flag.
		/// </summary>
		string deviceKey;
		string _VerCode;
        /// <summary>
        /// The only public field, so code that reads it directly gets the ciphertext, not the user
        /// number; use strUser_no or lUser_no to get the decrypted value.
        /// </summary>
        public string _User_no;
        string _Heart;
        string _Heart_unlimited;
        string _Heart_refresh;
        /// <summary>
        /// Assigned by the constructor through strHeart_refreshTIme, so it already holds ciphertext
        /// on a newly created instance.
        /// </summary>
        string _Heart_refreshTime;
        string _User_gold;
        string _User_ruby;
        string _Item_Hammer;
        string _Item_Spray;
        string _Item_Disjoint;
        string _Item_hold;
        string _Item_block;
        string _Item_time;
		string _Item_HammerTime;
		string _Item_SprayTime;
		string _Item_DisjointTime;
		string _Item_holdTime;
        /// <summary>
        /// Like _Item_block and _Item_time, an unset value here reads as "-1" / -1, not as the "0"
        /// / 0 used by the hammer, spray, disjoint and hold counts.
        /// </summary>
        string _Item_Sunder;
        string _Item_MagicCard;
        string _DrawMagicCard_Count;
        string _Event_Point;
        string _Stage_current;
        string _Stage_max;
        string _Status_bgm;
        string _Status_sound;
        string _Status_push;
        string _Status_invite;
        string _Status_heart;
        string _Status_stage;
        string _Server_Time;
        string _BossClear_Count;
		string _Imsi_Chat;
        string _Server_Version;
        string _EpisodeList;
        string _CrownGold;
        string _CrownSilver;
        string _CrownBronze;
        string _HeartTime;
        string _TicketTime;
        string _BrushTime;
        /// <summary>
        /// The three _isOnOff... fields are the only ones here, apart from _UserRePlay and the slot
        /// fields, that are tested with string.IsNullOrEmpty, so an empty string also counts as
        /// unset for them.
        /// </summary>
        string _isOnOffBrushCoolTime;
        string _isOnOffHoldCoolTime;
        string _isOnOffHammerCoolTime;
        string _HoldTime;
        string _HammerTime;
        /// <summary>
        /// These three slot fields have only int properties, and each getter returns 0 for null or
        /// empty before calling CEnc.
        /// </summary>
        string _strSlotIndex;
        string _strSlotPrice;
        string _strSlotSalePrice;
        string _isCell;
        string _Coustume_Tutorial;

        /// <summary>
        /// Read through strMyBadge and iMyBadge, which fall back to _nDefaultBadge and log an error
        /// when this field is null.
        /// </summary>
        string _MyBadge;
        /// <summary>
        /// Plain, unencrypted fallback badge number: strMyBadge returns its text ("-1") and
        /// iMyBadge returns it as -1 when _MyBadge is null, and strMyBadge's setter stores its text
        /// in place of a null value.
        /// </summary>
        int _nDefaultBadge = -1;


        /// <summary>
        /// Writes the encrypted "1800" into _Heart_refreshTime on construction, so a new object
        /// starts with a real stored value instead of depending on the getter fallback.
        /// </summary>
        public mcd_UserInfo()
		{
			strHeart_refreshTIme = "1800";
		}

		/// <summary>
		/// Unlike the other string getters, this one returns null rather than a default text when
		/// the field was never set, so callers must handle null.
		/// </summary>
		public string DeviceKey
		{
			get
			{
				if (deviceKey != null)
				{
					return CEnc.Decrypt("deviceKey", deviceKey, false);
				}

				return null;
			}
			set
			{
				// A null assignment is replaced with the text "not" before encrypting, so
				// CEnc.Encrypt is never called with null from this setter.
				if (value == null)
				{
					value = "not";
				}

				deviceKey = CEnc.Encrypt("deviceKey", value, false);
			}
		}

		/// <summary>
		/// Parses the decrypted version code; when the field was never assigned it returns the
		/// constant CEnc.VERCODE, so an unset instance reports that constant rather than 0.
		/// </summary>
		public int iVerCode
		{
			get
			{
				if (_VerCode != null)
				{
					return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
				}
				return CEnc.VERCODE;
			}
			set
			{
				_VerCode = CEnc.Encrypt("_VerCode", value, false);
			}
		}
        /// <summary>
        /// Returns "-1" when no user number has been stored; otherwise decrypts _User_no with the
        /// same key name lUser_no uses.
        /// </summary>
        public string strUser_no
        {
            get
            {
                if (this._User_no == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_User_no", this._User_no, true);
            }
            set
            {
                this._User_no = CEnc.Encrypt("_User_no", value, true);
            }
        }
        /// <summary>
        /// Read-only Int64 view of the user number: it is written only through strUser_no, returns
        /// -1 when unset, and Int64.Parse accepts numbers beyond the int range, such as 3000000000.
        /// </summary>
        public Int64 lUser_no
        {
            get
            {
                if (this._User_no == null)
                {
                    return -1;
                }
                return Int64.Parse(CEnc.Decrypt("_User_no", this._User_no, true));
            }
        }
        /// <summary>
        /// String view of the heart count: "0" when unset, otherwise the decrypted text.
        /// </summary>
        public string strHeart
        {
            get
            {
                if (this._Heart == null)
                {
                    return "0";
                }
                return CEnc.Decrypt("_Heart", this._Heart, true);
            }
            set
            {
                this._Heart = CEnc.Encrypt("_Heart", value, true);
            }
        }
        /// <summary>
        /// Int view of the same field: 0 when unset; for example, after iHeart = 5 both this getter
        /// and strHeart decode the one encrypted _Heart value.
        /// </summary>
        public int iHeart
        {
            get
            {
                if (this._Heart != null)
                {
                    return int.Parse(CEnc.Decrypt("_Heart", this._Heart, true));                   
                }
                return 0;
            }
            set
            {
                this._Heart = CEnc.Encrypt("_Heart", value, true);
            }
        }
        /// <summary>
        /// Returns "0" when unset; shares _Heart_unlimited with iHeart_unlimited.
        /// </summary>
        public string strHeart_unlimited
        {
            get
            {
                if (this._Heart_unlimited == null)
                {
                    return "0";
                }
                return CEnc.Decrypt("_Heart_unlimited", this._Heart_unlimited, true);
            }
            set
            {
                this._Heart_unlimited = CEnc.Encrypt("_Heart_unlimited", value, true);
            }
        }
        /// <summary>
        /// Returns 0 without calling CEnc when unset; otherwise parses the decrypted text with
        /// int.Parse, which throws on non-numeric text.
        /// </summary>
        public int iHeart_unlimited
        {
            get
            {
                if (this._Heart_unlimited == null)
                {
                    return 0;
                }
                return int.Parse(CEnc.Decrypt("_Heart_unlimited", this._Heart_unlimited, true));
            }
            set
            {
                this._Heart_unlimited = CEnc.Encrypt("_Heart_unlimited", value, true);
            }
        }
        /// <summary>
        /// There is no null check here, so the field is passed to CEnc.Decrypt even when it was
        /// never assigned, and the result in that case is whatever CEnc.Decrypt returns for null.
        /// </summary>
        public string strHeart_refresh
        {
            get
            {
                return CEnc.Decrypt("_Heart_refresh", this._Heart_refresh, true);
            }
            set
            {
                this._Heart_refresh = CEnc.Encrypt("_Heart_refresh", value, true);
            }
        }
        /// <summary>
        /// Parses the decryption of _Heart_refresh with int.Parse and has no default, so the field
        /// must have been set to numeric text before this is read.
        /// </summary>
        public int iHeart_refresh
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Heart_refresh", this._Heart_refresh, true));
            }
            set
            {
                this._Heart_refresh = CEnc.Encrypt("_Heart_refresh", value, true);
            }
        }
        /// <summary>
        /// The fallback "1800" is the same value the constructor writes; the odd "TIme" spelling is
        /// the name the constructor uses, so renaming this property means changing the constructor
        /// too.
        /// </summary>
        public string strHeart_refreshTIme
        {
            get
            {
                if (this._Heart_refreshTime != null)
                {
                    return CEnc.Decrypt("_Heart_refreshTime", this._Heart_refreshTime, true);
                }
                return "1800";
            }
            set
            {
                this._Heart_refreshTime = CEnc.Encrypt("_Heart_refreshTime", value, true);
            }
        }
        /// <summary>
        /// Returns 1800 when unset, matching the string view, so both views report the same number
        /// on a fresh instance.
        /// </summary>
        public int iHeart_refreshTime
        {
            get
            {
                if (this._Heart_refreshTime != null)
                {
                    return int.Parse(CEnc.Decrypt("_Heart_refreshTime", this._Heart_refreshTime, true));
                }
                return 1800;
            }
            set
            {
                this._Heart_refreshTime = CEnc.Encrypt("_Heart_refreshTime", value, true);
            }
        }
        /// <summary>
        /// Gold uses "-1" as its unset value rather than "0", so callers can tell a stored zero
        /// balance from a value that was never loaded.
        /// </summary>
        public string strUser_gold
        {
            get
            {
                if (this._User_gold == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_User_gold", this._User_gold, true);
            }
            set
            {
                this._User_gold = CEnc.Encrypt("_User_gold", value, true);
            }
        }
        /// <summary>
        /// Int64 view of gold: -1 when unset, otherwise Int64.Parse of the decrypted text, so
        /// balances above int.MaxValue (2147483647) still parse.
        /// </summary>
        public Int64 lUser_gold
        {
            get
            {
                if (this._User_gold == null)
                {
                    return -1;
                }
                return Int64.Parse(CEnc.Decrypt("_User_gold", this._User_gold, true));
            }
            set
            {
                this._User_gold = CEnc.Encrypt("_User_gold", value, true);
            }
        }
        /// <summary>
        /// Ruby follows the gold pattern: "-1" when unset, decrypted text otherwise.
        /// </summary>
        public string strUser_ruby
        {
            get
            {
                if (this._User_ruby == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_User_ruby", this._User_ruby, true);
            }
            set
            {
                this._User_ruby = CEnc.Encrypt("_User_ruby", value, true);
            }
        }
        /// <summary>
        /// Int64 view of ruby with the same -1 unset value; the setter encrypts the Int64 value
        /// directly.
        /// </summary>
        public Int64 lUser_ruby
        {
            get
            {
                if (this._User_ruby == null)
                {
                    return -1;
                }
                return Int64.Parse(CEnc.Decrypt("_User_ruby", this._User_ruby, true));
            }
            set
            {
                this._User_ruby = CEnc.Encrypt("_User_ruby", value, true);
            }
        }
        /// <summary>
        /// Item count pattern shared by hammer, spray, disjoint and hold: the string view returns
        /// "0" when unset and the int view returns 0, so a missing count reads as none owned.
        /// </summary>
        public string strItem_Hammer
        {
            get
            {
                if (this._Item_Hammer != null)
                {
                    return CEnc.Decrypt("_Item_Hammer", this._Item_Hammer, true);
                }
                return "0";
            }
            set
            {
                this._Item_Hammer = CEnc.Encrypt("_Item_Hammer", value, true);
            }
        }
        /// <summary>
        /// Returns 0 for an unset hammer count; otherwise int.Parse of the decrypted text, which
        /// throws if the stored text is not an integer.
        /// </summary>
        public int iItem_Hammer
        {
            get
            {
                if (this._Item_Hammer != null)
                {
                    return int.Parse(CEnc.Decrypt("_Item_Hammer", this._Item_Hammer, true));
                }
                return 0;
            }
            set
            {
                this._Item_Hammer = CEnc.Encrypt("_Item_Hammer", value, true);
            }
        }
        /// <summary>
        /// Same "0" unset value as the hammer count, on its own key name "_Item_Spray".
        /// </summary>
        public string strItem_Spray
        {
            get
            {
                if (this._Item_Spray != null)
                {
                    return CEnc.Decrypt("_Item_Spray", this._Item_Spray, true);
                }
                return "0";
            }
            set
            {
                this._Item_Spray = CEnc.Encrypt("_Item_Spray", value, true);
            }
        }
        public int iItem_Spray
        {
            get
            {
                if (this._Item_Spray != null)
                {
                    return int.Parse(CEnc.Decrypt("_Item_Spray", this._Item_Spray, true));
                }
                return 0;
            }
            set
            {
                this._Item_Spray = CEnc.Encrypt("_Item_Spray", value, true);
            }
        }
        /// <summary>
        /// Same pattern, keyed "_Item_Disjoint"; the int view below returns 0 when unset.
        /// </summary>
        public string strItem_Disjoint
        {
            get
            {
                if (this._Item_Disjoint != null)
                {
                    return CEnc.Decrypt("_Item_Disjoint", this._Item_Disjoint, true);
                }
                return "0";
            }
            set
            {
                this._Item_Disjoint = CEnc.Encrypt("_Item_Disjoint", value, true);
            }
        }
        public int iItem_Disjoint
        {
            get
            {
                if (this._Item_Disjoint != null)
                {
                    return int.Parse(CEnc.Decrypt("_Item_Disjoint", this._Item_Disjoint, true));
                }
                return 0;
            }
            set
            {
                this._Item_Disjoint = CEnc.Encrypt("_Item_Disjoint", value, true);
            }
        }
        /// <summary>
        /// Same pattern, keyed "_Item_hold"; unset reads as "0" / 0.
        /// </summary>
        public string strItem_hold
        {
            get
            {
                if (this._Item_hold != null)
                {
                    return CEnc.Decrypt("_Item_hold", this._Item_hold, true);
                }
                return "0";
            }
            set
            {
                this._Item_hold = CEnc.Encrypt("_Item_hold", value, true);
            }
        }
        public int iItem_hold
        {
            get
            {
                if (this._Item_hold != null)
                {
                    return int.Parse(CEnc.Decrypt("_Item_hold", this._Item_hold, true));
                }
                return 0;
            }
            set
            {
                this._Item_hold = CEnc.Encrypt("_Item_hold", value, true);
            }
        }
        /// <summary>
        /// Unlike the counts above, an unset block value reads as "-1", matching iItem_block's -1.
        /// </summary>
        public string strItem_block
        {
            get
            {
                if (this._Item_block == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_Item_block", this._Item_block,true);
            }
            set
            {
                this._Item_block = CEnc.Encrypt("_Item_block", value, true);
            }
        }
        /// <summary>
        /// Returns -1 without touching CEnc when unset; after iItem_block = 2 it returns 2 by
        /// decrypting and parsing the stored text.
        /// </summary>
        public int iItem_block
        {
            get
            {
                if (this._Item_block == null)
                {
                    return -1;
                }
                return int.Parse(CEnc.Decrypt("_Item_block", this._Item_block, true));
            }
            set
            {
                this._Item_block = CEnc.Encrypt("_Item_block", value, true);
            }
        }
        /// <summary>
        /// Unset reads as "-1"; the int view below uses the same -1.
        /// </summary>
        public string strItem_time
        {
            get
            {
                if (this._Item_time == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_Item_time", this._Item_time, true);
            }
            set
            {
                this._Item_time = CEnc.Encrypt("_Item_time", value, true);
            }
        }
        /// <summary>
        /// Returns -1 when unset, otherwise int.Parse of the decrypted _Item_time text.
        /// </summary>
        public int iItem_time
        {
            get
            {
                if (this._Item_time == null)
                {
                    return -1;
                }
                return int.Parse(CEnc.Decrypt("_Item_time", this._Item_time, true));
            }
            set
            {
                this._Item_time = CEnc.Encrypt("_Item_time", value, true);
            }
        }
		/// <summary>
		/// Unlike strItem_SprayTime, this getter and iItem_HammerTime have no null fallback and
		/// always call CEnc.Decrypt, so the field should be assigned before either is read.
		/// </summary>
		public string strItem_HammerTime
		{
			get
			{
				return CEnc.Decrypt("_Item_HammerTime", this._Item_HammerTime, true);
			}
			set
			{
				this._Item_HammerTime = CEnc.Encrypt("_Item_HammerTime", value, true);
			}
		}
		/// <summary>
		/// Reads the field with int.Parse and no default; this is a separate field from
		/// _HammerTime, which is read through strHammerTime and lHammerTime.
		/// </summary>
		public int iItem_HammerTime
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Item_HammerTime", this._Item_HammerTime, true));
			}
			set
			{
				this._Item_HammerTime = CEnc.Encrypt("_Item_HammerTime", value, true);
			}
		}
		/// <summary>
		/// The only item time pair with a null fallback: unset reads as "-1" here and -1 in
		/// iItem_SprayTime.
		/// </summary>
		public string strItem_SprayTime
		{
			get
			{
				if (this._Item_SprayTime == null)
				{
					return "-1";
				}
				return CEnc.Decrypt("_Item_SprayTime", this._Item_SprayTime, true);
			}
			set
			{
				this._Item_SprayTime = CEnc.Encrypt("_Item_SprayTime", value, true);
			}
		}
		/// <summary>
		/// Returns -1 when unset, otherwise the parsed decrypted value.
		/// </summary>
		public int iItem_SprayTime
		{
			get
			{
				if (this._Item_SprayTime == null)
				{
					return -1;
				}
				return int.Parse(CEnc.Decrypt("_Item_SprayTime", this._Item_SprayTime, true));
			}
			set
			{
				this._Item_SprayTime = CEnc.Encrypt("_Item_SprayTime", value, true);
			}
		}
		/// <summary>
		/// No null fallback, like the hammer item time pair; reads always go through CEnc.Decrypt.
		/// </summary>
		public string strItem_DisjointTime
		{
			get
			{
				return CEnc.Decrypt("_Item_DisjointTime", this._Item_DisjointTime, true);
			}
			set
			{
				this._Item_DisjointTime = CEnc.Encrypt("_Item_DisjointTime", value, true);
			}
		}
		/// <summary>
		/// int.Parse of the decrypted _Item_DisjointTime text, with no default value.
		/// </summary>
		public int iItem_DisjointTime
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Item_DisjointTime", this._Item_DisjointTime, true));
			}
			set
			{
				this._Item_DisjointTime = CEnc.Encrypt("_Item_DisjointTime", value, true);
			}
		}
		/// <summary>
		/// No null fallback; the hold item time pair works the same way as the disjoint one.
		/// </summary>
		public string strItem_holdTime
		{
			get
			{
				return CEnc.Decrypt("_Item_holdTime", this._Item_holdTime, true);
			}
			set
			{
				this._Item_holdTime = CEnc.Encrypt("_Item_holdTime", value, true);
			}
		}
		/// <summary>
		/// int.Parse of the decrypted _Item_holdTime text, with no default.
		/// </summary>
		public int iItem_holdTime
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Item_holdTime", this._Item_holdTime, true));
			}
			set
			{
				this._Item_holdTime = CEnc.Encrypt("_Item_holdTime", value, true);
			}
		}
		/// <summary>
		/// Unset reads as "-1", like block and time, not "0" like the other item counts.
		/// </summary>
		public string strItem_Sunder
        {
            get
            {
                if (this._Item_Sunder == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_Item_Sunder", this._Item_Sunder, true);
            }
            set
            {
                this._Item_Sunder = CEnc.Encrypt("_Item_Sunder", value, true);
            }
        }
        /// <summary>
        /// Returns -1 when unset; otherwise parses the decrypted text.
        /// </summary>
        public int iItem_Sunder
        {
            get
            {
                if (this._Item_Sunder == null)
                {
                    return -1;
                }
                return int.Parse(CEnc.Decrypt("_Item_Sunder", this._Item_Sunder, true));
            }
            set
            {
                this._Item_Sunder = CEnc.Encrypt("_Item_Sunder", value, true);
            }
        }
        /// <summary>
        /// The getter logs "devlog : null Value" through Debug.LogError and returns "0" when the
        /// field was never set, so an unset read appears in the log instead of passing silently.
        /// </summary>
        public string strItem_MagicCard
        {
            get
            {
                if (this._Item_MagicCard != null)
                {
                    return CEnc.Decrypt("_Item_MagicCard", this._Item_MagicCard, true);
                }
                Debug.LogError("devlog : null Value");
                return "0";
            }
            set
            {
                // A null string is logged and replaced with "0" before encrypting, so this setter
                // never passes null to CEnc.Encrypt and a later read returns a count rather than
                // falling into the null branch again.
                if (value == null)
                {
                    Debug.LogError("devlog : null Value");
                    value = "0";
                }
                this._Item_MagicCard = CEnc.Encrypt("_Item_MagicCard", value, true);
            }
        }
        /// <summary>
        /// The int view logs the same error and returns 0 when unset; its setter needs no null
        /// check because an int cannot be null.
        /// </summary>
        public int iItem_MagicCard
        {
            get
            {
                if (this._Item_MagicCard != null)
                {
                    return int.Parse(CEnc.Decrypt("_Item_MagicCard", this._Item_MagicCard, true));
                }
                Debug.LogError("devlog : null Value");
                return 0;
            }
            set
            {
                this._Item_MagicCard = CEnc.Encrypt("_Item_MagicCard", value, true);
            }
        }
        /// <summary>
        /// Same logging pattern as the magic card pair: an unset read logs an error and returns
        /// "0", and a null write is logged and stored as "0".
        /// </summary>
        public string strDrawMagicCard_Count
        {
            get
            {
                if (this._DrawMagicCard_Count != null)
                {
                    return CEnc.Decrypt("_DrawMagicCard_Count", this._DrawMagicCard_Count, true);
                }
                Debug.LogError("devlog : null Value");
                return "0";
            }
            set
            {
                if (value == null)
                {
                    Debug.LogError("devlog : null Value");
                    value = "0";
                }
                this._DrawMagicCard_Count = CEnc.Encrypt("_DrawMagicCard_Count", value, true);
            }
        }
        /// <summary>
        /// Returns 0 and logs when unset, otherwise int.Parse of the decrypted count.
        /// </summary>
        public int iDrawMagicCard_Count
        {
            get
            {
                if (this._DrawMagicCard_Count != null)
                {
                    return int.Parse(CEnc.Decrypt("_DrawMagicCard_Count", this._DrawMagicCard_Count, true));
                }
                Debug.LogError("devlog : null Value");
                return 0;
            }
            set
            {
                this._DrawMagicCard_Count = CEnc.Encrypt("_DrawMagicCard_Count", value, true);
            }
        }
        /// <summary>
        /// No null fallback; the event point field goes straight to CEnc.Decrypt.
        /// </summary>
        public string strEvent_Point
        {
            get
            {
                return CEnc.Decrypt("_Event_Point", this._Event_Point, true);
            }
            set
            {
                this._Event_Point = CEnc.Encrypt("_Event_Point", value, true);
            }
        }
        /// <summary>
        /// Parses the decrypted event points with int.Parse; there is no default for an unset
        /// field.
        /// </summary>
        public int iEvent_Point
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Event_Point", this._Event_Point, true));
            }
            set
            {
                this._Event_Point = CEnc.Encrypt("_Event_Point", value, true);
            }
        }
        /// <summary>
        /// Unset current stage reads as "-1", and iStage_current returns -1, so a stage index
        /// starting at 0 is not confused with no stage.
        /// </summary>
        public string strStage_current
        {
            get
            {
                if (this._Stage_current == null)
                {
                    return "-1";
                }
                return CEnc.Decrypt("_Stage_current", this._Stage_current, true);
            }
            set
            {
                this._Stage_current = CEnc.Encrypt("_Stage_current", value, true);
            }
        }
        /// <summary>
        /// Returns -1 when unset, otherwise the parsed decrypted stage number.
        /// </summary>
        public int iStage_current
        {
            get
            {
                if (this._Stage_current == null)
                {
                    return -1;
                }
                return int.Parse(CEnc.Decrypt("_Stage_current", this._Stage_current, true));
            }
            set
            {
                this._Stage_current = CEnc.Encrypt("_Stage_current", value, true);
            }
        }
        /// <summary>
        /// No null fallback, unlike the current stage pair directly above.
        /// </summary>
        public string strStage_max
        {
            get
            {
                return CEnc.Decrypt("_Stage_max", this._Stage_max, true);
            }
            set
            {
                this._Stage_max = CEnc.Encrypt("_Stage_max", value, true);
            }
        }
        /// <summary>
        /// int.Parse of the decrypted maximum stage, with no default.
        /// </summary>
        public int iStage_max
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Stage_max", this._Stage_max, true));
            }
            set
            {
                this._Stage_max = CEnc.Encrypt("_Stage_max", value, true);
            }
        }
        /// <summary>
        /// The six status pairs (bgm, sound, push, invite, heart, stage) share one shape: a string
        /// and an int view over one field, no null fallback, and a key name equal to the field
        /// name.
        /// </summary>
        public string strStatus_bgm
        {
            get
            {
                return CEnc.Decrypt("_Status_bgm", this._Status_bgm, true);
            }
            set
            {
                this._Status_bgm = CEnc.Encrypt("_Status_bgm", value, true);
            }
        }
        /// <summary>
        /// Parses the decrypted bgm status with int.Parse, so the stored text must be an integer.
        /// </summary>
        public int iStatus_bgm
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_bgm", this._Status_bgm, true));
            }
            set
            {
                this._Status_bgm = CEnc.Encrypt("_Status_bgm", value, true);
            }
        }
        public string strStatus_sound
        {
            get
            {
                return CEnc.Decrypt("_Status_sound", this._Status_sound, true);
            }
            set
            {
                this._Status_sound = CEnc.Encrypt("_Status_sound", value, true);
            }
        }
        /// <summary>
        /// Parses the decrypted sound status; it throws if the field holds non-numeric text.
        /// </summary>
        public int iStatus_sound
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_sound", this._Status_sound, true));
            }
            set
            {
                this._Status_sound = CEnc.Encrypt("_Status_sound", value, true);
            }
        }
        public string strStatus_push
        {
            get
            {
                return CEnc.Decrypt("_Status_push", this._Status_push, true);
            }
            set
            {
                this._Status_push = CEnc.Encrypt("_Status_push", value, true);
            }
        }
        /// <summary>
        /// Same int.Parse view as the other status pairs, for the push status.
        /// </summary>
        public int iStatus_push
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_push", this._Status_push, true));
            }
            set
            {
                this._Status_push = CEnc.Encrypt("_Status_push", value, true);
            }
        }
        public string strStatus_invite
        {
            get
            {
                return CEnc.Decrypt("_Status_invite", this._Status_invite, true);
            }
            set
            {
                this._Status_invite = CEnc.Encrypt("_Status_invite", value, true);
            }
        }
        /// <summary>
        /// int.Parse view over _Status_invite, with no default.
        /// </summary>
        public int iStatus_invite
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_invite", this._Status_invite, true));
            }
            set
            {
                this._Status_invite = CEnc.Encrypt("_Status_invite", value, true);
            }
        }
        public string strStatus_heart
        {
            get
            {
                return CEnc.Decrypt("_Status_heart", this._Status_heart, true);
            }
            set
            {
                this._Status_heart = CEnc.Encrypt("_Status_heart", value, true);
            }
        }
        /// <summary>
        /// int.Parse view over _Status_heart, with no default.
        /// </summary>
        public int iStatus_heart
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_heart", this._Status_heart, true));
            }
            set
            {
                this._Status_heart = CEnc.Encrypt("_Status_heart", value, true);
            }
        }
        public string strStatus_stage
        {
            get
            {
                return CEnc.Decrypt("_Status_stage", this._Status_stage, true);
            }
            set
            {
                this._Status_stage = CEnc.Encrypt("_Status_stage", value, true);
            }
        }
        /// <summary>
        /// int.Parse view over _Status_stage, with no default.
        /// </summary>
        public int iStatus_stage
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Status_stage", this._Status_stage, true));
            }
            set
            {
                this._Status_stage = CEnc.Encrypt("_Status_stage", value, true);
            }
        }
        /// <summary>
        /// Decrypted server time text, with no null fallback.
        /// </summary>
        public string strServer_Time
        {
            get
            {
                return CEnc.Decrypt("_Server_Time", this._Server_Time, true);
            }
            set
            {
                this._Server_Time = CEnc.Encrypt("_Server_Time", value, true);
            }
        }
        /// <summary>
        /// Parses into a 32-bit int, unlike the Int64 time views below, so a stored value above
        /// 2147483647 makes int.Parse throw OverflowException.
        /// </summary>
        public int iServer_Time
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Server_Time", this._Server_Time, true));
            }
            set
            {
                this._Server_Time = CEnc.Encrypt("_Server_Time", value, true);
            }
        }
        public string strBossClear_Count
        {
            get
            {
                return CEnc.Decrypt("_BossClear_Count", this._BossClear_Count, true);
            }
            set
            {
                this._BossClear_Count = CEnc.Encrypt("_BossClear_Count", value, true);
            }
        }
        /// <summary>
        /// Parses the decrypted boss clear count with int.Parse; there is no default for an unset
        /// field.
        /// </summary>
        public int iBossClear_Count
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_BossClear_Count", this._BossClear_Count, true));
            }
            set
            {
                this._BossClear_Count = CEnc.Encrypt("_BossClear_Count", value, true);
            }
        }
        public string strImsi_Chat
        {
            get
            {
                return CEnc.Decrypt("_Imsi_Chat", this._Imsi_Chat, true);
            }
            set
            {
                this._Imsi_Chat = CEnc.Encrypt("_Imsi_Chat", value, true);
            }
        }
        /// <summary>
        /// Int view of _Imsi_Chat, parsed from the decrypted text with no default.
        /// </summary>
        public int iImsi_Chat
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_Imsi_Chat", this._Imsi_Chat, true));
            }
            set
            {
                this._Imsi_Chat = CEnc.Encrypt("_Imsi_Chat", value, true);
            }
        }
        /// <summary>
        /// String view only, with no numeric counterpart, so no parsing is applied and any text can
        /// be stored and read back.
        /// </summary>
        public string strServer_Version
        {
            get
            {
                return CEnc.Decrypt("_Server_Version", this._Server_Version, true);
            }
            set
            {
                this._Server_Version = CEnc.Encrypt("_Server_Version", value, true);
            }
        }
        /// <summary>
        /// String view only: whatever text is assigned is encrypted as a whole under
        /// "_EpisodeList", and reads return the decrypted text without parsing.
        /// </summary>
        public string strEpisodeList
        {
            get
            {
                return CEnc.Decrypt("_EpisodeList", this._EpisodeList, true);
            }
            set
            {
                this._EpisodeList = CEnc.Encrypt("_EpisodeList", value, true);
            }
        }
        /// <summary>
        /// The three crown pairs (gold, silver, bronze) have no null fallback and use int for the
        /// numeric view.
        /// </summary>
        public string strCrownGold
        {
            get
            {
                return CEnc.Decrypt("_CrownGold", this._CrownGold, true);
            }
            set
            {
                this._CrownGold = CEnc.Encrypt("_CrownGold", value, true);
            }
        }

        /// <summary>
        /// int.Parse of the decrypted gold crown count.
        /// </summary>
        public int iCrownGold
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownGold", this._CrownGold, true));
            }
            set
            {
                this._CrownGold = CEnc.Encrypt("_CrownGold", value, true);
            }
        }

        public string strCrownSilver
        {
            get
            {
                return CEnc.Decrypt("_CrownSilver", this._CrownSilver, true);
            }
            set
            {
                this._CrownSilver = CEnc.Encrypt("_CrownSilver", value, true);
            }
        }
        /// <summary>
        /// int.Parse of the decrypted silver crown count.
        /// </summary>
        public int iCrownSilver
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownSilver", this._CrownSilver, true));
            }
            set
            {
                this._CrownSilver = CEnc.Encrypt("_CrownSilver", value, true);
            }
        }
        public string strCrownBronze
        {
            get
            {
                return CEnc.Decrypt("_CrownBronze", this._CrownBronze, true);
            }
            set
            {
                this._CrownBronze = CEnc.Encrypt("_CrownBronze", value, true);
            }
        }
        /// <summary>
        /// int.Parse of the decrypted bronze crown count.
        /// </summary>
        public int iCrownBronze
        {
            get
            {
                return int.Parse(CEnc.Decrypt("_CrownBronze", this._CrownBronze, true));
            }
            set
            {
                this._CrownBronze = CEnc.Encrypt("_CrownBronze", value, true);
            }
        }
        /// <summary>
        /// Unset reads as "0"; the numeric view is Int64, so stored values larger than int.MaxValue
        /// parse without overflow.
        /// </summary>
        public string strHeartTime
        {
            get
            {
                if (this._HeartTime != null)
                {
                    return CEnc.Decrypt("_HeartTime", this._HeartTime, true);
                }
                return "0";
            }
            set
            {
                this._HeartTime = CEnc.Encrypt("_HeartTime", value, true);
            }
        }
        /// <summary>
        /// Returns 0 when unset, otherwise Int64.Parse of the decrypted text.
        /// </summary>
        public Int64 lHeartTime
        {
            get
            {
                if (this._HeartTime != null)
                {
                    return Int64.Parse(CEnc.Decrypt("_HeartTime", this._HeartTime, true));
                }
                return 0;
            }
            // Encrypts the Int64 value directly under the same key name the getters use.
            set {
                this._HeartTime = CEnc.Encrypt("_HeartTime", value, true);
            }
        }
        /// <summary>
        /// Same shape as the heart time pair: "0" when unset, Int64 numeric view.
        /// </summary>
        public string strTicketTime
        {
            get
            {
                if (this._TicketTime != null)
                {
                    return CEnc.Decrypt("_TicketTime", this._TicketTime, true);
                }
                return "0";
            }
            set
            {
                this._TicketTime = CEnc.Encrypt("_TicketTime", value, true);
            }
        }
        /// <summary>
        /// Returns 0 when unset, otherwise Int64.Parse of the decrypted ticket time.
        /// </summary>
        public Int64 lTicketTime
        {
            get
            {
                if (this._TicketTime != null)
                {
                    return Int64.Parse(CEnc.Decrypt("_TicketTime", this._TicketTime, true));
                }
                return 0;
            }
            set
            {
                this._TicketTime = CEnc.Encrypt("_TicketTime", value, true);
            }
        }
        /// <summary>
        /// Unset reads as "86400"; lBrushTime repeats the same literal, so changing the default
        /// means editing both getters or the two views will disagree on an unset field.
        /// </summary>
        public string strBrushTime
        {
            get
            {
                if (this._BrushTime != null)
                {
                    return CEnc.Decrypt("_BrushTime", this._BrushTime, true);
                }
                return "86400";
            }
            set
            {
                this._BrushTime = CEnc.Encrypt("_BrushTime", value, true);
            }
        }
        /// <summary>
        /// Returns 86400 when unset, otherwise Int64.Parse of the decrypted text.
        /// </summary>
        public Int64 lBrushTime
        {
            get
            {
                if (this._BrushTime != null)
                {
                    return Int64.Parse(CEnc.Decrypt("_BrushTime", this._BrushTime, true));
                }
                return 86400;
            }
            set
            {
                this._BrushTime = CEnc.Encrypt("_BrushTime", value, true);
            }
        }
        /// <summary>
        /// The three on/off cool time pairs treat null and empty alike and return "0" / 0, so
        /// clearing the field to "" reads the same as never setting it.
        /// </summary>
        public string strOnOffBrushCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffBrushCoolTime))
                {
                    return CEnc.Decrypt("_isOnOffBrushCoolTime", this._isOnOffBrushCoolTime, true);
                }
                return "0";
            }
            set
            {
                this._isOnOffBrushCoolTime = CEnc.Encrypt("_isOnOffBrushCoolTime", value, true);
            }
        }
        /// <summary>
        /// Returns 0 for null or empty, otherwise int.Parse of the decrypted brush cool time flag.
        /// </summary>
        public int iOnOffBrushCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffBrushCoolTime))
                {
                    return int.Parse(CEnc.Decrypt("_isOnOffBrushCoolTime", this._isOnOffBrushCoolTime, true));
                }
                return 0;
            }
            set
            {
                this._isOnOffBrushCoolTime = CEnc.Encrypt("_isOnOffBrushCoolTime", value, true);
            }
        }
        /// <summary>
        /// Same null-or-empty handling as the brush pair, on the key name "_isOnOffHoldCoolTime".
        /// </summary>
        public string strOnOffHoldCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffHoldCoolTime))
                {
                    return CEnc.Decrypt("_isOnOffHoldCoolTime", this._isOnOffHoldCoolTime, true);
                }
                return "0";
            }
            set
            {
                this._isOnOffHoldCoolTime = CEnc.Encrypt("_isOnOffHoldCoolTime", value, true);
            }
        }
        /// <summary>
        /// Returns 0 for null or empty, otherwise the parsed decrypted value.
        /// </summary>
        public int iOnOffHoldCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffHoldCoolTime))
                {
                    return int.Parse(CEnc.Decrypt("_isOnOffHoldCoolTime", this._isOnOffHoldCoolTime, true));
                }
                return 0;
            }
            set
            {
                this._isOnOffHoldCoolTime = CEnc.Encrypt("_isOnOffHoldCoolTime", value, true);
            }
        }
        /// <summary>
        /// Same null-or-empty handling, on the key name "_isOnOffHammerCoolTime".
        /// </summary>
        public string strOnOffHammerCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffHammerCoolTime))
                {
                    return CEnc.Decrypt("_isOnOffHammerCoolTime", this._isOnOffHammerCoolTime, true);
                }
                return "0";
            }
            set
            {
                this._isOnOffHammerCoolTime = CEnc.Encrypt("_isOnOffHammerCoolTime", value, true);
            }
        }
        /// <summary>
        /// Returns 0 for null or empty, otherwise the parsed decrypted value.
        /// </summary>
        public int iOnOffHammerCoolTime
        {
            get
            {
                if (!string.IsNullOrEmpty(this._isOnOffHammerCoolTime))
                {
                    return int.Parse(CEnc.Decrypt("_isOnOffHammerCoolTime", this._isOnOffHammerCoolTime, true));
                }
                return 0;
            }
            set
            {
                this._isOnOffHammerCoolTime = CEnc.Encrypt("_isOnOffHammerCoolTime", value, true);
            }
        }
        /// <summary>
        /// Unset reads as "21600"; lHoldTime uses the same literal, so the two must change
        /// together.
        /// </summary>
        public string strHoldTime
        {
            get
            {
                if (this._HoldTime != null)
                {
                    return CEnc.Decrypt("_HoldTime", this._HoldTime, true);
                }
                return "21600";
            }
            set
            {
                this._HoldTime = CEnc.Encrypt("_HoldTime", value, true);
            }
        }
        /// <summary>
        /// Returns 21600 when unset, otherwise Int64.Parse of the decrypted hold time.
        /// </summary>
        public Int64 lHoldTime
        {
            get
            {
                if (this._HoldTime != null)
                {
                    return Int64.Parse(CEnc.Decrypt("_HoldTime", this._HoldTime, true));
                }
                return 21600;
            }
            set
            {
                this._HoldTime = CEnc.Encrypt("_HoldTime", value, true);
            }
        }
        /// <summary>
        /// Unset reads as "43200"; this pair uses _HammerTime, not the _Item_HammerTime field
        /// behind iItem_HammerTime.
        /// </summary>
        public string strHammerTime
        {
            get
            {
                if (this._HammerTime != null)
                {
                    return CEnc.Decrypt("_HammerTime", this._HammerTime, true);
                }
                return "43200";
            }
            set
            {
                this._HammerTime = CEnc.Encrypt("_HammerTime", value, true);
            }
        }
        /// <summary>
        /// Returns 43200 when unset, otherwise Int64.Parse of the decrypted text.
        /// </summary>
        public Int64 lHammerTime
        {
            get
            {
                if (this._HammerTime != null)
                {
                    return Int64.Parse(CEnc.Decrypt("_HammerTime", this._HammerTime, true));
                }
                return 43200;
            }
            set
            {
                this._HammerTime = CEnc.Encrypt("_HammerTime", value, true);
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty field; otherwise it decrypts and parses the stored index.
        /// </summary>
        public int iSlotIndex
        {
            get
            {
                if (string.IsNullOrEmpty(_strSlotIndex))
                {
                    return 0;
                }
                // Logs the stored ciphertext, not the index, on every non-empty read, before
                // decryption.
                Debug.Log("_strSlotIndex : " + _strSlotIndex);
                return int.Parse(CEnc.Decrypt("_strSlotIndex", _strSlotIndex, true));
            }
            set
            {
                _strSlotIndex = CEnc.Encrypt("_strSlotIndex", value, true);
            }
        }

        /// <summary>
        /// Computed rather than stored: it reads IsCostumeUnlock from the MyInfo singleton on every
        /// access and returns 1002 when that is true and -1 otherwise, so it has no setter and is
        /// not part of the encrypted state.
        /// </summary>
        public int iCostumeUnlockIndex
        {
            get
            {
                if (Singleton<MyInfo>.Instance.IsCostumeUnlock)
                {
                    return 1002;
                }
                return -1;
            }
        }

        /// <summary>
        /// Int only: returns 0 for a null or empty field, otherwise the parsed decrypted slot
        /// price.
        /// </summary>
        public int iSlotPrice
        {
            get
            {
                if (string.IsNullOrEmpty(_strSlotPrice))
                {
                    return 0;
                }
                return int.Parse(CEnc.Decrypt("_strSlotPrice", _strSlotPrice, true));
            }
            set
            {
                _strSlotPrice = CEnc.Encrypt("_strSlotPrice", value, true);
            }
        }
        /// <summary>
        /// Same handling as iSlotPrice, on its own field and key name.
        /// </summary>
        public int iSlotSalePrice
        {
            get
            {
                if (string.IsNullOrEmpty(_strSlotSalePrice))
                {
                    return 0;
                }
                return int.Parse(CEnc.Decrypt("_strSlotSalePrice", _strSlotSalePrice, true));
            }
            set
            {
                _strSlotSalePrice = CEnc.Encrypt("_strSlotSalePrice", value, true);
            }
        }
        /// <summary>
        /// Follows the logging pattern: an unset read logs an error and returns "0", and a null
        /// write is logged and stored as "0".
        /// </summary>
        public string strIsCell
        {
            get
            {
                if (_isCell != null)
                {
                    return CEnc.Decrypt("_isCell", _isCell, true);
                }
                Debug.LogError("devlog : null Value");
                return "0";
            }
            set
            {
                if (value == null)
                {
                    Debug.LogError("devlog : null Value");
                    value = "0";
                }
                _isCell = CEnc.Encrypt("_isCell", value, true);
            }
        }
        /// <summary>
        /// Returns 0 and logs when unset, otherwise int.Parse of the decrypted text.
        /// </summary>
        public int iIsCell
        {
            get
            {
                if (_isCell != null)
                {
                    return int.Parse(CEnc.Decrypt("_isCell", _isCell, true));
                }
                Debug.LogError("devlog : null Value");
                return 0;
            }
            set
            {
                _isCell = CEnc.Encrypt("_isCell", value, true);
            }
        }
        /// <summary>
        /// Returns "1" when no value was ever stored; otherwise the decrypted text.
        /// </summary>
        public string strCoustume_Tutorial
        {
            get
            {
                if (_Coustume_Tutorial == null)
                {
                    return "1";
                }
                return CEnc.Decrypt("_Coustume_Tutorial", _Coustume_Tutorial, true);
            }
            set
            {
                _Coustume_Tutorial = CEnc.Encrypt("_Coustume_Tutorial", value, true);
            }
        }
        /// <summary>
        /// Returns 0 when no value was ever stored, otherwise int.Parse of the decrypted text under
        /// the same key name as the string view.
        /// </summary>
        public int iCoustume_Tutorial
        {
            get
            {
                if (_Coustume_Tutorial == null)
                {
                    return 0;
                }
                return int.Parse(CEnc.Decrypt("_Coustume_Tutorial", _Coustume_Tutorial, true));
            }
            set
            {
                _Coustume_Tutorial = CEnc.Encrypt("_Coustume_Tutorial", value, true);
            }
        }


        /// <summary>
        /// Returns the decrypted badge text, or logs an error and returns the text of
        /// _nDefaultBadge ("-1") when unset; a null write is logged and replaced with the same
        /// "-1".
        /// </summary>
        public string strMyBadge
        {
            get
            {
                if (_MyBadge != null)
                {
                    return CEnc.Decrypt("_MyBadge", _MyBadge, true);
                }
                Debug.LogError("devlog : null Value");
                return _nDefaultBadge.ToString();
            }
            set
            {
                if (value == null)
                {
                    Debug.LogError("devlog : null Value");
                    value = _nDefaultBadge.ToString();
                }
                _MyBadge = CEnc.Encrypt("_MyBadge", value, true);
            }
        }
        /// <summary>
        /// Returns _nDefaultBadge (-1) and logs when unset; otherwise parses the decrypted badge
        /// number, so a value written as strMyBadge = "7" reads back here as 7.
        /// </summary>
        public int iMyBadge
        {
            get
            {
                if (_MyBadge != null)
                {
                    return int.Parse(CEnc.Decrypt("_MyBadge", _MyBadge, true));
                }
                Debug.LogError("devlog : null Value");
                return _nDefaultBadge;
            }
            set
            {
                _MyBadge = CEnc.Encrypt("_MyBadge", value, true);
            }
        }
    }
}
