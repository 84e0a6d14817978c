/*
 * Defines the record types nested in CFileManger for player info, boast rewards, AI values, stage
 * gold settings, one game's result and achievements. Each record keeps a value as a string and
 * exposes it through a string property and often a numeric one, and both read and write that same
 * string. In the AI, stage-gold, game-result and achievement records, setters pass the value
 * through CEnc.Encrypt with the field's name as the first argument, and getters pass the stored
 * text through CEnc.Decrypt before returning or parsing it. The exceptions are the achievement
 * title and description, which are stored as plain text. Whatever is written through a string view
 * must therefore be numeric text before the matching numeric view is read. Many getters return a
 * fixed literal such as "0", "-9", "/0" or "-1" for an unset field instead of decrypting or
 * parsing, while getters without that check hand the stored text straight to the parser.
 */
using UnityEngine;


public partial class CFileManger : SingletonNotCreate<CFileManger>
{


    public partial class mcd_FacebookUserInfo
    {
        /// <summary>
        /// String view of Possible_RequestKey. A null or empty field reads as "0", which matches
        /// the 0 that iPossible_RequestKey returns for the same case, but the setter stores
        /// whatever it is given, including null.
        /// </summary>
        public string strPossible_RequestKey 
        {
            get
            {
                if(string.IsNullOrEmpty(Possible_RequestKey)) return "0";
                return Possible_RequestKey;
            }
            set
            {
                Possible_RequestKey = value;
            }
        }
        /// <summary>
        /// Numeric view of the same Possible_RequestKey field, so writing 7 here makes
        /// strPossible_RequestKey read "7". A non-empty value that is not an integer, such as
        /// "abc", makes int.Parse throw a FormatException.
        /// </summary>
        public int iPossible_RequestKey 
        {
            get
            {
                if(string.IsNullOrEmpty(Possible_RequestKey)) return 0 ;
                return int.Parse(Possible_RequestKey);
            }
            set
            {
               Possible_RequestKey = System.Convert.ToString(value);
            }
        }

        /// <summary>
        /// Same pairing as the request-key properties, over Possible_Boast. An empty or null field
        /// reads as "0" here and as 0 in iPossible_Boast.
        /// </summary>
        public string strPossible_Boast 
        {
            get
            {
                if(string.IsNullOrEmpty(Possible_Boast)) return "0";
                return Possible_Boast;
            }
            set
            {
                Possible_Boast = value;
            }
        }
        public int iPossible_Boast 
        {
            get
            {
                if(string.IsNullOrEmpty(Possible_Boast)) return 0 ;
				return int.Parse(Possible_Boast);
            }
            set
            {
                Possible_Boast = System.Convert.ToString(value);
            }
        }
        /// <summary>
        /// Unlike the properties above, the login-day views have no empty check. A null
        /// Current_LoginDay is returned here as null, and iCurrent_LoginDay passes it to int.Parse,
        /// which throws ArgumentNullException.
        /// </summary>
        public string strCurrent_LoginDay
        {
            get
            {
                return Current_LoginDay;
            }
            set
            {
                Current_LoginDay = value;
            }
        }
        public int iCurrent_LoginDay
        {
            get
            {
                return int.Parse(Current_LoginDay) ;
            }
            set
            {
                Current_LoginDay = System.Convert.ToString(value);
            }
        }

        /// <summary>
        /// Plain pass-through with no default. iFriend_State parses this same field, so the text
        /// written here must be an integer before iFriend_State is read.
        /// </summary>
        public string strFriend_State
        {
            get
            {
                return Friend_State;
            }
            set
            {
                Friend_State = value;
            }
        }
        public int iFriend_State
        {
            get
            {
                return int.Parse(Friend_State) ;
            }
            set
            {
                Friend_State = System.Convert.ToString(value);
            }
        }

        public string strFriend_StateTime
        {
            get
            {
                return Friend_StateTime;
            }
            set
            {
                Friend_StateTime = value;
            }
        }
        /// <summary>
        /// Convert.ToString and float.Parse both use the current culture, so 1.5 may be stored as
        /// "1,5" under a comma-decimal culture. The value reads back correctly only while the
        /// culture matches the one used when it was written.
        /// </summary>
        public float fFriend_StateTime
        {
            get
            {
                return float.Parse(Friend_StateTime) ;
            }
            set
            {
                Friend_StateTime = System.Convert.ToString(value);
            }
        }
       
        /// <summary>
        /// An unset pause time falls back to "-1" rather than "0", and nFriend_PauseTime returns -1
        /// for the same null or empty case, so both views report -1 for a missing pause time.
        /// </summary>
        public string strFriend_PauseTime 
        {
            get
            {
                if(string.IsNullOrEmpty(Friend_PauseTime)) return "-1";
                return Friend_PauseTime;
            }
            set
            {
                Friend_PauseTime = value;
            }
        }
        public int nFriend_PauseTime 
        {
            get
            {
                if(string.IsNullOrEmpty(Friend_PauseTime)) return -1 ;
				return int.Parse(Friend_PauseTime);
            }
            set
            {
                Friend_PauseTime = System.Convert.ToString(value);
            }
        }

        /// <summary>
        /// The level, score, ranking and league values have only numeric views and no empty check,
        /// so each getter throws if its field is null or is not a number.
        /// </summary>
        public int nInfinite_Level
        {
            get
            {
                return int.Parse(Infinite_Level) ;
            }
            set
            {
                Infinite_Level = System.Convert.ToString(value);
            }
        }

        public int nInfinite_Score
        {
            get
            {
                return int.Parse(Infinite_Score) ;
            }
            set
            {
                Infinite_Score = System.Convert.ToString(value);
            }
        }

        /// <summary>
        /// Rank and score parse as long, so stored text up to 9223372036854775807 is accepted here.
        /// The int properties throw OverflowException for anything above 2147483647.
        /// </summary>
        public long lAllRanking_Rank
        {
            get
            {
                return long.Parse(AllRanking_Rank) ;
            }
            set
            {
                AllRanking_Rank = System.Convert.ToString(value);
            }
        }

        public long lAllRanking_Score
        {
            get
            {
                return long.Parse(AllRanking_Score) ;
            }
            set
            {
                AllRanking_Score = System.Convert.ToString(value);
            }
        }

        public int nUser_League
        {
            get
            {
                return int.Parse(User_League) ;
            }
            set
            {
                User_League = System.Convert.ToString(value);
            }
        }
    }

	/// <summary>
	/// Reward record of three private strings, each with a string view and an int view. Unlike the
	/// records below, these fields are kept as plain text and never passed through CEnc.
	/// </summary>
	[System.Serializable]
	public class mcd_BoastRewardInfo
	{
		string RewardType	;
		public string strRewardType 
		{
			get
			{
				// Only null triggers the fallback: a never-set RewardType reads as "43011", and
				// iRewardType returns 43011. An empty string is returned as it is, and iRewardType
				// then throws on it.
				if(RewardType == null) return "43011";
				return RewardType  	;
			}
			set
			{
				RewardType  	= value;
			}
		}
		public int iRewardType 
		{
			get
			{
				if(RewardType == null) return 43011 ;
				return int.Parse(RewardType)  	;
			}
			set
			{
				RewardType  = System.Convert.ToString(value);
			}
		}

		string ItemCode	;
		public string strItemCode 
		{
			get
			{
				// ItemCode falls back to "503", and iItemCode to 503, when null. The two literals
				// of each pair are separate, so they have to be changed together to keep the views
				// in step.
				if(ItemCode == null) return "503";
				return ItemCode 	;
			}
			set
			{
				ItemCode 	= value;
			}
		}
		public int iItemCode 
		{
			get
			{
				if(ItemCode == null) return 503 ;
				return int.Parse(ItemCode) 	;
			}
			set
			{
				ItemCode  = System.Convert.ToString(value);
			}
		}

		string ItemCount;
		public string strItemCount 
		{
			get
			{
				// The item count falls back to zero in both views, and as with the other two
				// fields only null is caught, not an empty string.
				if(ItemCount == null) return "0";
				return ItemCount 	;
			}
			set
			{
				ItemCount 	= value;
			}
		}
		public int iItemCount 
		{
			get
			{
				if(ItemCount == null) return 0 ;
				return int.Parse(ItemCount) 	;
			}
			set
			{
				ItemCount  = System.Convert.ToString(value);
			}
		}
	}


    /// <summary>
    /// Two values kept only as encrypted text. Each string/int pair reads and writes one backing
    /// field through CEnc, passing that field's name as the first argument and true as the third.
    /// </summary>
    [System.Serializable]
    public class CDataAI
    {
        /// <summary>
        /// Public, unlike _strUserStress, so the encrypted text can be read or assigned directly. A
        /// direct assignment skips Encrypt, so the getters will decrypt whatever text is placed
        /// here.
        /// </summary>
        public string _strStageProbabilityAI;
        public string m_strStageProbabilityAI 
        {
            get
            {
                // No null check comes before the decrypt, so reading before any assignment hands a
                // null field to CEnc.Decrypt.
                return CEnc.Decrypt(
                    "_strStageProbabilityAI",
                    _strStageProbabilityAI,
                    true
                );
            }
            set
            {
                _strStageProbabilityAI = 
                CEnc.Encrypt(
                    "_strStageProbabilityAI",
                    value,
                    true
                );
            }
        }

        /// <summary>
        /// The setter passes the int straight to CEnc.Encrypt, and the getter decrypts and then
        /// calls int.Parse. Text written through m_strStageProbabilityAI must be numeric for this
        /// getter to succeed.
        /// </summary>
        public int m_nStageProbabilityAI 
        {
            get
            {
                return int.Parse(CEnc.Decrypt(
                    "_strStageProbabilityAI",
                    _strStageProbabilityAI,
                    true
                ));
            }
            set
            {
                _strStageProbabilityAI = 
                CEnc.Encrypt(
                    "_strStageProbabilityAI",
                    value,
                    true
                );
            }
        }


        /// <summary>
        /// Private encrypted backing field shared by m_strUserStress and m_nUserStress. Writing 3
        /// through the int view makes the string view return "3".
        /// </summary>
        string _strUserStress;
        public string m_strUserStress 
        {
            get
            {
                return CEnc.Decrypt(
                    "_strUserStress",
                    _strUserStress,
                    true
                );
            }
            set
            {
                _strUserStress = 
                CEnc.Encrypt(
                    "_strUserStress",
                    value,
                    true
                );
            }
        }

        public int m_nUserStress
        {
            get
            {
                return int.Parse(CEnc.Decrypt(
                    "_strUserStress",
                    _strUserStress,
                    true
                ));
            }
            set
            {
                _strUserStress = 
                CEnc.Encrypt(
                    "_strUserStress",
                    value,
                    true
                );
            }
        }
    }
   

    /// <summary>
    /// Stage gold settings: a per-stage gold amount and three JSON array strings. Each is encrypted
    /// on write, and each falls back to a public default value when its backing field is null or
    /// empty.
    /// </summary>
    [System.Serializable]
    public class CDataGameInfo_StagePerGold
    {		
		string _strStagePerGold;
		/// <summary>
		/// Name passed as CEnc's first argument by both the getter and the setter, so a field is
		/// encrypted and decrypted under the same name.
		/// </summary>
		string _strStagePerGoldDebugName = "_strStagePerGold";
		/// <summary>
		/// The string and int defaults are separate public fields. m_strStagePerGold returns the
		/// first and m_nStagePerGold the second, so changing one without the other makes the two
		/// views disagree for an unset value.
		/// </summary>
		public string _strStagePerGoldDefaultValue = "500";
		public int _nStagePerGoldDefaultValue = 500;
		public string m_strStagePerGold 
		{
			get
			{
				// The check is on the encrypted backing field, not on the decrypted value, so an
				// unset field returns the default without calling Decrypt.
				if (!string.IsNullOrEmpty (_strStagePerGold)) {
					return CEnc.Decrypt (
						_strStagePerGoldDebugName,
						_strStagePerGold,
						true
					);
				} else {
					return _strStagePerGoldDefaultValue;
				}
			}
			set
			{
				// Only null is replaced by the default here. An empty string is encrypted as it is
				// given.
				if (value == null) {
					value = _strStagePerGoldDefaultValue;
				}
				_strStagePerGold = 
					CEnc.Encrypt(
						_strStagePerGoldDebugName,
						value,
						true
					);
			}
		}

		/// <summary>
		/// Read-only. The amount is written through m_strStagePerGold, and this view parses the
		/// same decrypted text, so setting m_strStagePerGold to "750" makes this return 750.
		/// </summary>
		public int m_nStagePerGold
		{
			get
			{
				if (!string.IsNullOrEmpty (_strStagePerGold)) {
					return int.Parse (CEnc.Decrypt (
						_strStagePerGoldDebugName,
						_strStagePerGold,
						true
					));
				} else {
					return _nStagePerGoldDefaultValue;
				}
			}
		}


		string _strJsonArrayBossBonusScore;
		string _strJsonArrayBossBonusScoreDebugName = "_strJsonArrayBossBonusScore";
		/// <summary>
		/// Ten entries, rising by 200000 from 500000 to 2300000.
		/// </summary>
		public string _strJsonArrayBossBonusScoreDefaultValue = "[500000,700000,900000,1100000,1300000,1500000,1700000,1900000,2100000,2300000]";
		public string m_strJsonArrayBossBonusScore 
		{
			get
			{
				if (!string.IsNullOrEmpty (_strJsonArrayBossBonusScore)) {
					return CEnc.Decrypt (
						_strJsonArrayBossBonusScoreDebugName,
						_strJsonArrayBossBonusScore,
						true
					);
				} else {
					return _strJsonArrayBossBonusScoreDefaultValue;
				}
			}
			set
			{
				// Unlike the other three setters, this one also replaces an empty string with the
				// default, so assigning "" stores the default array.
				if (string.IsNullOrEmpty(value)) {
					value = _strJsonArrayBossBonusScoreDefaultValue;
				}
				_strJsonArrayBossBonusScore = 
					CEnc.Encrypt (
						_strJsonArrayBossBonusScoreDebugName,
						value,
						true
					);
			}
		}

		string _strJsonArrayStagePerGoldNormal;
		string _strJsonArrayStagePerGoldNormalDebugName = "_strJsonArrayStagePerGoldNormal";
		/// <summary>
		/// Six-entry default. The hard-mode default below has the same length with every entry
		/// larger, for example 50 here against 75 there.
		/// </summary>
		public string _strJsonArrayStagePerGoldNormalDefaultValue = "[50,150,300,100,250,150]";
		public string m_strJsonArrayStagePerGoldNormal 
		{
			get
			{
				if (!string.IsNullOrEmpty (_strJsonArrayStagePerGoldNormal)) {
					return CEnc.Decrypt (
						_strJsonArrayStagePerGoldNormalDebugName,
						_strJsonArrayStagePerGoldNormal,
						true
					);
				} else {
					return _strJsonArrayStagePerGoldNormalDefaultValue;
				}
			}
			set
			{
				// Only null is swapped for the default, as in the stage-gold and hard-array
				// setters.
				if (value == null) {
					value = _strJsonArrayStagePerGoldNormalDefaultValue;
				}
				_strJsonArrayStagePerGoldNormal = 
					CEnc.Encrypt (
						_strJsonArrayStagePerGoldNormalDebugName,
						value,
						true
					);
			}
		}

		string _strJsonArrayStagePerGoldHard;
		string _strJsonArrayStagePerGoldHardDebugName = "_strJsonArrayStagePerGoldHard";
		public string _strJsonArrayStagePerGoldHardDefaultValue = "[75,225,500,150,400,275]";
		public string m_strJsonArrayStagePerGoldHard 
		{
			get
			{
				if (!string.IsNullOrEmpty (_strJsonArrayStagePerGoldHard)) {
					return CEnc.Decrypt (
						_strJsonArrayStagePerGoldHardDebugName,
						_strJsonArrayStagePerGoldHard,
						true
					);
				} else {
					return _strJsonArrayStagePerGoldHardDefaultValue;
				}
			}
			set
			{
				if (value == null) {
					value = _strJsonArrayStagePerGoldHardDefaultValue;
				}
				_strJsonArrayStagePerGoldHard = 
					CEnc.Encrypt (
						_strJsonArrayStagePerGoldHardDebugName,
						value,
						true
					);
			}
		}
    }
    
    /// <summary>
    /// Result record for one play, with every field stored encrypted by CEnc under its own name.
    /// The string and int views of a field share one backing string, and an unset field returns a
    /// fixed default instead of being decrypted.
    /// </summary>
    [System.Serializable]
    public class mcd_newGameResult
    {
        string deviceKey;
        public string DeviceKey 
        {
            get
            {
                // DeviceKey and _VerCode pass false as CEnc's third argument, while every other
                // field of this record passes true. Each field's getter and setter use the same
                // flag.
                if(deviceKey != null)
                    return CEnc.Decrypt("deviceKey",deviceKey,false);
                return null;
            }
            set
            {
                // A null device key is stored as "not", so once the setter has run, DeviceKey
                // never returns null. It reads null only before any assignment.
                if(value == null)
                    value = "not";
                deviceKey = CEnc.Encrypt("deviceKey",value,false);
			}
        }

        string _VerCode;
        public int iVerCode 
        {
            get
            {
                if(_VerCode != null)
				    return int.Parse(CEnc.Decrypt("_VerCode",_VerCode,false));
                // An unset version code reads as CEnc.VERCODE rather than as a sentinel such as
                // -9.
                return CEnc.VERCODE;
            }
            set
            {
                _VerCode = CEnc.Encrypt("_VerCode",value,false);
            }
        }

        string _Start_time;
        public string strStart_time 
        {
            get
            {
                if(_Start_time != null)
                    return CEnc.Decrypt("_Start_time",_Start_time,true);
                return "-9";
            }
            // There is no null substitution here. Unlike DeviceKey, a null start time is handed to
            // CEnc.Encrypt as it is, and the same holds for the other setters of this record.
            set
            {			
                    _Start_time = CEnc.Encrypt("_Start_time",value,true);
            }
        }

        string _End_time;
        public string strEnd_time 
        {
            get
            {
                if(_End_time != null)
                    return CEnc.Decrypt("_End_time",_End_time,true);
                    
                return "-9";
            }
            set
            {
                _End_time = CEnc.Encrypt("_End_time",value,true);
            }
        }

        /// <summary>
        /// Each getter in this record has its own fallback literal, and the string and int views of
        /// one field use matching values, such as "-9" and -9 for the stage number.
        /// </summary>
        string _Stage_no;
        public string strStage_no 
        {
            get
            {
                if(_Stage_no != null)
                    return CEnc.Decrypt("_Stage_no",_Stage_no,true);
                return "-9";
            }
            set
            {
                _Stage_no = CEnc.Encrypt("_Stage_no",value,true);
            }
        }
        /// <summary>
        /// Shares _Stage_no with strStage_no. Setting strStage_no to "12" makes this return 12,
        /// while text such as "12-3" makes int.Parse throw.
        /// </summary>
        public int iStage_no
        {
            get
            {
                if(_Stage_no != null)
                    return int.Parse(CEnc.Decrypt("_Stage_no",_Stage_no,true));
                return -9;
            }
            set
            {
                _Stage_no = CEnc.Encrypt("_Stage_no",value,true);
            }
        }

        string _Stage_Subno;
        public string strStage_Subno 
        {
            get
            {
                if(_Stage_Subno != null)
                    return CEnc.Decrypt("_Stage_Subno",_Stage_Subno,true);
                return "-9";
            }
            set
            {
                _Stage_Subno = CEnc.Encrypt("_Stage_Subno",value,true);
            }
        }

        public int iStage_Subno
        {
            get
            {
                if(_Stage_Subno != null)
                    return int.Parse(CEnc.Decrypt("_Stage_Subno",_Stage_Subno,true));
                return -9;
            }
            set
            {
                _Stage_Subno = CEnc.Encrypt("_Stage_Subno",value,true);
            }
        }

        /// <summary>
        /// Counts and scores fall back to "0" and 0 rather than -9.
        /// </summary>
        string _PlayCount;
        public string strPlayCount 
        {
            get
            {
                if(_PlayCount != null)
                    return CEnc.Decrypt("_PlayCount",_PlayCount,true);
                return "0";
            }
            set
            {
                _PlayCount = CEnc.Encrypt("_PlayCount",value,true);
            }
        }

        public int iPlayCount
        {
            get
            {
                if(_PlayCount != null)
                    return int.Parse(CEnc.Decrypt("_PlayCount",_PlayCount,true));
                return 0;
            }
            set
            {
                _PlayCount = CEnc.Encrypt("_PlayCount",value,true);
            }
        }

        string _ItemIdx;
        public string strItemIdx 
        {
            get
            {
                if(_ItemIdx != null)
                    return CEnc.Decrypt("_ItemIdx",_ItemIdx,true);

                return "-9";
            }
            set
            {
                _ItemIdx = CEnc.Encrypt("_ItemIdx",value,true);
            }
        }

        string _UseItem;
        public string strUseItem 
        {
            get
            {
                if(_UseItem != null)
                    return CEnc.Decrypt("_UseItem",_UseItem,true);
                return "-9";
            }
            set
            {
                _UseItem = CEnc.Encrypt("_UseItem",value,true);
            }
        }

        string _Play_score;
        public string strPlay_score 
        {
            get
            {
                if(_Play_score != null)
                    return CEnc.Decrypt("_Play_score",_Play_score,true);
                return "0";
            }
            set
            {
                _Play_score = CEnc.Encrypt("_Play_score",value,true);
            }
        }

        public int iPlay_score 
        {
            get
            {
                if(_Play_score != null)
                    return int.Parse(CEnc.Decrypt("_Play_score",_Play_score,true));
                return 0;
            }
            set
            {
                _Play_score = CEnc.Encrypt("_Play_score",value,true);
            }
        }

        /// <summary>
        /// The log fields have only a string view, so their fallback "/0" is returned as literal
        /// text and never parsed.
        /// </summary>
        string _Play_scoreLog;
        public string strPlay_scoreLog 
        {
            get
            {
                if(_Play_scoreLog != null)
                    return CEnc.Decrypt("_Play_scoreLog",_Play_scoreLog,true);
                return "/0";
            }
            set
            {
                _Play_scoreLog = CEnc.Encrypt("_Play_scoreLog",value,true);
            }
        }

        string _Play_time;
        public string strPlay_time 
        {
            get
            {
                if(_Play_time != null)
                    return CEnc.Decrypt("_Play_time",_Play_time,true);
                return "0";
            }
            set
            {
                _Play_time = CEnc.Encrypt("_Play_time",value,true);
            }
        }

        public int iPlay_time 
        {
            get
            {
                if(_Play_time != null)
                    return int.Parse(CEnc.Decrypt("_Play_time",_Play_time,true));
                return 0;
            }
            set
            {
                _Play_time = CEnc.Encrypt("_Play_time",value,true);
            }
        }

        string _Play_timeLog;
        public string strPlay_timeLog 
        {
            get
            {
                if(_Play_timeLog != null)
                    return CEnc.Decrypt("_Play_timeLog",_Play_timeLog,true);
                return "/0";
            }
            set
            {
                _Play_timeLog = CEnc.Encrypt("_Play_timeLog",value,true);
            }
        }

        string _Stage_clean;
        public string strStage_clean 
        {
            get
            {
                if(_Stage_clean != null)
                    return CEnc.Decrypt("_Stage_clean",_Stage_clean,true);
                return "0";
            }
            set
            {
                _Stage_clean = CEnc.Encrypt("_Stage_clean",value,true);
            }
        }

        public int iStage_clean 
        {
            get
            {
                if(_Stage_clean != null)
                    return int.Parse(CEnc.Decrypt("_Stage_clean",_Stage_clean,true));
                return 0;
            }
            set
            {
                _Stage_clean = CEnc.Encrypt("_Stage_clean",value,true);
            }
        }

        /// <summary>
        /// The block logs fall back to "-9", unlike the "/0" used by the score, time and gold logs.
        /// </summary>
        string _Left_blockLog;
        public string strLeft_blockLog 
        {
            get
            {
                if(_Left_blockLog != null)
                    return CEnc.Decrypt("_Left_blockLog",_Left_blockLog,true);
                return "-9";
            }
            set
            {
                _Left_blockLog = CEnc.Encrypt("_Left_blockLog",value,true);
			}
        }

        string _Use_blockLog;
        public string strUse_blockLog 
        {
            get
            {
                if(_Use_blockLog != null)
                    return CEnc.Decrypt("_Use_blockLog",_Use_blockLog,true);
                return "-9";
            }
            set
            {
                _Use_blockLog = CEnc.Encrypt("_Use_blockLog",value,true);
			}
        }

        string _isHigh_score;
        public string strIsHigh_score 
        {
            get
            {
                if(_isHigh_score != null)
                    return CEnc.Decrypt("_isHigh_score",_isHigh_score,true);
                return "0";
            }
            set
            {
                _isHigh_score = CEnc.Encrypt("_isHigh_score",value,true);
			}
        }

        public int iIsHigh_score
        {
            get
            {
                if(_isHigh_score != null)
                    return int.Parse(CEnc.Decrypt("_isHigh_score",_isHigh_score,true));
                return 0;
            }
            set
            {
                _isHigh_score = CEnc.Encrypt("_isHigh_score",value,true);
            }
        }
        
        string _Continue_status;
        public string strContinue_status 
        {
            get
            {
                if(_Continue_status != null)
                    return CEnc.Decrypt("_Continue_status",_Continue_status,true);
                return "0";
            }
            set
            {
                _Continue_status = CEnc.Encrypt("_Continue_status",value,true);
            }
        }

        public int iContinue_status 
        {
            get
            {
                if(_Continue_status != null)
                    return int.Parse(CEnc.Decrypt("_Continue_status",_Continue_status,true));
                return 0;
            }
            set
            {
                _Continue_status = CEnc.Encrypt("_Continue_status",value,true);
            }
        }

        string _Continue_Count;
        public string strContinue_Count 
        {
            get
            {
                if(_Continue_Count != null)
                    return CEnc.Decrypt("_Continue_Count",_Continue_Count,true);
                return "0";
            }
            set
            {
                _Continue_Count = CEnc.Encrypt("_Continue_Count",value,true);
            }
        }

        public int iContinue_Count 
        {
            get
            {
                if(_Continue_Count != null)
                    return int.Parse(CEnc.Decrypt("_Continue_Count",_Continue_Count,true));
                return 0;
            }
            set
            {
                _Continue_Count = CEnc.Encrypt("_Continue_Count",value,true);
            }
        }

        /// <summary>
        /// Unlike the score and time logs, this continue-count log falls back to "0".
        /// </summary>
        string _Continue_CountLog;
        public string strContinue_CountLog 
        {
            get
            {
                if(_Continue_CountLog != null)
                    return CEnc.Decrypt("_Continue_CountLog",_Continue_CountLog,true);
                return "0";
            }
            set
            {
                _Continue_CountLog = CEnc.Encrypt("_Continue_CountLog",value,true);
            }
        }

        string _Continue_time;
        public string strContinue_time 
        {
            get
            {
                if(_Continue_time != null)
                    return CEnc.Decrypt("_Continue_time",_Continue_time,true);
                return "-9";
            }
            set
            {
                _Continue_time = CEnc.Encrypt("_Continue_time",value,true);
            }
        }

        public int iContinue_time 
        {
            get
            {
                if(_Continue_time != null)
                    return int.Parse(CEnc.Decrypt("_Continue_time",_Continue_time,true));
                return -9;
            }
            set
            {
                _Continue_time = CEnc.Encrypt("_Continue_time",value,true);
            }
        }

        string _Continue_item;
        public string strContinue_item 
        {
            get
            {
                if(_Continue_item != null)
                    return CEnc.Decrypt("_Continue_item",_Continue_item,true);
                return "-9";
            }
            set
            {
                _Continue_item = CEnc.Encrypt("_Continue_item",value,true);
            }
        }

        string _OneStageContinue_item;
        public string strOneStageContinue_item 
        {
            get
            {
                if(_OneStageContinue_item != null)
                    return CEnc.Decrypt("_OneStageContinue_item",_OneStageContinue_item,true);
                return "-9";
            }
            set
            {
                _OneStageContinue_item = CEnc.Encrypt("_OneStageContinue_item",value,true);
            }
        }

        string _DropBlockLine;
        public string strDropBlockLine 
        {
            get
            {
                if(_DropBlockLine != null)
                    return CEnc.Decrypt("_DropBlockLine",_DropBlockLine,true);
                return "-9";
            }
            set
            {
                _DropBlockLine = CEnc.Encrypt("_DropBlockLine",value,true);
            }
        }

        string _DropBlockLineOk;
        public string strDropBlockLineOk 
        {
            get
            {
                if(_DropBlockLineOk != null)
                    return CEnc.Decrypt("_DropBlockLineOk",_DropBlockLineOk,true);
                return "-9";
            }
            set
            {
                _DropBlockLineOk = CEnc.Encrypt("_DropBlockLineOk",value,true);
            }
        }
        
        string _GetStar;
        public string strGetStar 
        {
            get
            {
                if(_GetStar != null)
                    return CEnc.Decrypt("_GetStar",_GetStar,true);
                return "0";
            }
            set
            {
                _GetStar = CEnc.Encrypt("_GetStar",value,true);
            }
        }

        public int iGetStar 
        {
            get
            {
                if(_GetStar != null)
                    return int.Parse(CEnc.Decrypt("_GetStar",_GetStar,true));
                return 0;
            }
            set
            {
                _GetStar = CEnc.Encrypt("_GetStar",value,true);
            }
        }
        
              
        /// <summary>
        /// The star log falls back to "0", while the gold log below falls back to "/0".
        /// </summary>
        string _GetStarLog;
        public string strGetStarLog 
        {
            get
            {
                if(_GetStarLog != null)
                    return CEnc.Decrypt("_GetStarLog",_GetStarLog,true);
                return "0";
            }
            set
            {
                _GetStarLog = CEnc.Encrypt("_GetStarLog",value,true);
            }
        }

        string _GetGold;
        public string strGetGold 
        {
            get
            {
                if(_GetGold != null)
                    return CEnc.Decrypt("_GetGold",_GetGold,true);
                return "0";
            }
            set
            {
                _GetGold = CEnc.Encrypt("_GetGold",value,true);
            }
        }

        public int iGetGold 
        {
            get
            {
                if(_GetGold != null)
                    return int.Parse(CEnc.Decrypt("_GetGold",_GetGold,true));
                return 0;
            }
            set
            {
                _GetGold = CEnc.Encrypt("_GetGold",value,true);
            }
        }

        string _GetGoldLog;
        public string strGetGoldLog 
        {
            get
            {
                if(_GetGoldLog != null)
                    return CEnc.Decrypt("_GetGoldLog",_GetGoldLog,true);
                return "/0";
            }
            set
            {
                _GetGoldLog = CEnc.Encrypt("_GetGoldLog",value,true);
            }
        }

        /// <summary>
        /// Same "-9" and -9 pairing as the stage number, sharing one backing field between the two
        /// views.
        /// </summary>
        string _StageRank;
        public string strStageRank 
        {
            get
            {
                if(_StageRank != null)
                    return CEnc.Decrypt("_StageRank",_StageRank,true);
                return "-9";
            }
            set
            {
                _StageRank = CEnc.Encrypt("_StageRank",value,true);
            }
        }

        public int iStageRank
        {
            get
            {
                if(_StageRank != null)
                    return int.Parse(CEnc.Decrypt("_StageRank",_StageRank,true));
                return -9;
            }
            set
            {
                _StageRank = CEnc.Encrypt("_StageRank",value,true);
            }
        }

        string _PlayKey;
        public string strPlayKey 
        {
            get
            {
                if(_PlayKey != null)
                    return CEnc.Decrypt("_PlayKey",_PlayKey,true);
                return "-9";
            }
            set
            {                
                _PlayKey = CEnc.Encrypt("_PlayKey",value,true);
            }
        }

        string _BuyItem;
        public string strBuyItem 
        {
            get
            {
                if(_BuyItem != null)
                    return CEnc.Decrypt("_BuyItem",_BuyItem,true);
                return "-9";
            }
            set
            {                
                _BuyItem = CEnc.Encrypt("_BuyItem",value,true);
            }
        }

        string _MapNext;
        public string strMapNext 
        {
            get
            {
                if(_MapNext != null)
                    return CEnc.Decrypt("_MapNext",_MapNext,true);
                return "0";
            }
            set
            {                
                _MapNext = CEnc.Encrypt("_MapNext",value,true);
            }
        }

        string _EndStatus;
        public string strEndStatus 
        {
            get
            {
                if(_EndStatus != null)
                    return CEnc.Decrypt("_EndStatus",_EndStatus,true);

                return "/0";
            }
            set
            {
                _EndStatus = CEnc.Encrypt("_EndStatus",value,true);
            }
        }
        
        string _Bonus_score;
        public string strBonus_score 
        {
            get
            {
                if(_Bonus_score != null)
                    return CEnc.Decrypt("_Bonus_score",_Bonus_score,true);

                return "0";
            }
            set
            {
                _Bonus_score = CEnc.Encrypt("_Bonus_score",value,true);
            }
        }

        public int iBonus_score 
        {
            get
            {
                if(_Bonus_score != null)
                    return int.Parse(CEnc.Decrypt("_Bonus_score",_Bonus_score,true));
                return 0;
            }
            set
            {
                _Bonus_score = CEnc.Encrypt("_Bonus_score",value,true);
            }
        }
        
        /// <summary>
        /// The three help values have only int views, and each falls back to -1 when never set,
        /// rather than to -9 or 0.
        /// </summary>
        string _Helpstart;
        public int iHelpstart 
        {
            get
            {
                if(_Helpstart != null)
                    return int.Parse(CEnc.Decrypt("_Helpstart",_Helpstart,true));

                return -1;
            }
            set
            {
                _Helpstart = CEnc.Encrypt("_Helpstart",value,true);
            }
        }

        string _HelpItemDiscount;
        public int iHelpItemDiscount 
        {
            get
            {
                if(_HelpItemDiscount != null)
                    return int.Parse(CEnc.Decrypt("_HelpItemDiscount",_HelpItemDiscount,true));

                return -1;
            }
            set
            {
                _HelpItemDiscount = CEnc.Encrypt("_HelpItemDiscount",value,true);
            }
        }

        string _HelpTurnAdd;
        public int iHelpTurnAdd 
        {
            get
            {
                if(_HelpTurnAdd != null)
                    return int.Parse(CEnc.Decrypt("_HelpTurnAdd",_HelpTurnAdd,true));

                return -1;
            }
            set
            {
                _HelpTurnAdd = CEnc.Encrypt("_HelpTurnAdd",value,true);
            }
        }

        /// <summary>
        /// The start-item and butterfly-count fields have only string views and fall back to "/0".
        /// </summary>
        string _StartItem;
        public string strStartItem 
        {
            get
            {
                if(_StartItem != null)
                    return CEnc.Decrypt("_StartItem",_StartItem,true);

                return "/0";
            }
            set
            {
                _StartItem = CEnc.Encrypt("_StartItem",value,true);
            }
        }

        string _ButterflyCount;
        public string strButterflyCount 
        {
            get
            {
                if(_ButterflyCount != null)
                    return CEnc.Decrypt("_ButterflyCount",_ButterflyCount,true);

                return "/0";
            }
            set
            {
                _ButterflyCount = CEnc.Encrypt("_ButterflyCount",value,true);
            }
        }

        /// <summary>
        /// The mission type and used turns fall back to "0" and have no numeric view.
        /// </summary>
        string _MissionType;
        public string strMissionType
        {
            get
            {
                if(_MissionType != null)
                    return CEnc.Decrypt("_MissionType",_MissionType,true);

                return "0";
            }
            set
            {
                _MissionType = CEnc.Encrypt("_MissionType",value,true);
            }
        }

        string _UseTurn;
        public string strUseTurn
        {
            get
            {
                if(_UseTurn != null)
                    return CEnc.Decrypt("_UseTurn",_UseTurn,true);

                return "0";
            }
            set
            {
                _UseTurn = CEnc.Encrypt("_UseTurn",value,true);
            }
        }
    }


	/// <summary>
	/// Achievement entry whose code, counts, status and reward item are stored encrypted, while the
	/// title and description are kept as plain text.
	/// </summary>
	[System.Serializable]
	public class mcd_KakaoAchievement
	{
		string _Achi_Code;
		public string strAchi_Code 
		{
			get
			{
				// The empty check is on the encrypted field, so an unset or empty code returns
				// "0", and 0 from nAchi_Code, without decrypting.
				if(string.IsNullOrEmpty(_Achi_Code)) return "0";
				return CEnc.Decrypt("_Achi_Code",_Achi_Code,true) ;
			}
			set
			{
				_Achi_Code = CEnc.Encrypt("_Achi_Code",value,true);
			}
		}

		public int nAchi_Code
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_Code)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_Code",_Achi_Code,true)) ;
			}
			set
			{
				_Achi_Code = CEnc.Encrypt("_Achi_Code",value,true);
			}
		}

		/// <summary>
		/// The title and description are stored and returned unchanged with no default, so an unset
		/// value reads as null.
		/// </summary>
		string _Achi_Title;
		public string strAchi_Title
		{
			get
			{
				return _Achi_Title;
			}
			set
			{
				_Achi_Title = value;
			}
		}

		string _Achi_Desc;
		public string strAchi_Desc
		{
			get
			{
				return _Achi_Desc;
			}
			set
			{
				_Achi_Desc = value;
			}
		}

		string _Achi_NowCount;
		public string strAchi_NowCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_NowCount)) return "0";
				return CEnc.Decrypt("_Achi_NowCount",_Achi_NowCount,true) ;
			}
			set
			{
				_Achi_NowCount = CEnc.Encrypt("_Achi_NowCount",value,true);
			}
		}
		/// <summary>
		/// Shares _Achi_NowCount with strAchi_NowCount. Storing "3" here and "10" in
		/// strAchi_MaxCount makes nAchi_NowCount return 3 and nAchi_MaxCount return 10.
		/// </summary>
		public int nAchi_NowCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_NowCount)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_NowCount",_Achi_NowCount,true)) ;
			}
			set
			{               
				_Achi_NowCount = CEnc.Encrypt("_Achi_NowCount",value,true);
			}
		}

		string _Achi_MaxCount;
		public string strAchi_MaxCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_MaxCount)) return "0";
				return CEnc.Decrypt("_Achi_MaxCount",_Achi_MaxCount,true) ;
			}
			set
			{
				_Achi_MaxCount = CEnc.Encrypt("_Achi_MaxCount",value,true);
			}
		}
		public int nAchi_MaxCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_MaxCount)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_MaxCount",_Achi_MaxCount,true)) ;
			}
			set
			{               
				_Achi_MaxCount = CEnc.Encrypt("_Achi_MaxCount",value,true);
			}
		}

		string _Achi_Status;
		public string strAchi_Status 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_Status)) return "0";
				return CEnc.Decrypt("_Achi_Status",_Achi_Status,true) ;
			}
			set
			{
				_Achi_Status = CEnc.Encrypt("_Achi_Status",value,true);
			}
		}
		/// <summary>
		/// Same encrypted pairing for the status, reading 0 when the field is empty.
		/// </summary>
		public int nAchi_Status 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_Status)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_Status",_Achi_Status,true)) ;
			}
			set
			{               
				_Achi_Status = CEnc.Encrypt("_Achi_Status",value,true);
			}
		}

		string _Achi_ItemCode;
		public string strAchi_ItemCode 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_ItemCode)) return "0";
				return CEnc.Decrypt("_Achi_ItemCode",_Achi_ItemCode,true) ;
			}
			set
			{
				_Achi_ItemCode = CEnc.Encrypt("_Achi_ItemCode",value,true);
			}
		}
		/// <summary>
		/// The reward item code and count follow the same pattern: "0" and 0 when unset, and
		/// otherwise the decrypted text or its parsed value.
		/// </summary>
		public int nAchi_ItemCode 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_ItemCode)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_ItemCode",_Achi_ItemCode,true)) ;
			}
			set
			{               
				_Achi_ItemCode = CEnc.Encrypt("_Achi_ItemCode",value,true);
			}
		}

		string _Achi_ItemCount;
		public string strAchi_ItemCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_ItemCount)) return "0";
				return CEnc.Decrypt("_Achi_ItemCount",_Achi_ItemCount,true) ;
			}
			set
			{					
				_Achi_ItemCount = CEnc.Encrypt("_Achi_ItemCount",value,true);
			}
		}
		public int nAchi_ItemCount 
		{
			get
			{
				if(string.IsNullOrEmpty(_Achi_ItemCount)) return 0 ;
				return int.Parse(CEnc.Decrypt("_Achi_ItemCount",_Achi_ItemCount,true)) ;
			}
			set
			{
				_Achi_ItemCount = CEnc.Encrypt("_Achi_ItemCount",value,true);
			}
		}
	}	

	[System.Serializable]
	public partial class mcd_KakaoBonusAchievement
	{	
		/// <summary>
		/// Three private string fields with no properties declared beside them in this class body.
		/// </summary>
		string _Bonus_Status;
		
		string _Bonus_Item;		
		
		string _Bonus_Count;

	}
	
								
}
