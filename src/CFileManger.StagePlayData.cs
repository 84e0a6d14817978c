/*
 * Defines the save-data records nested in CFileManger: stage map entries, stage play layouts,
 * store purchases, episode state, fail rewards and asset-bundle versions. Almost every value is
 * held in a private string field only in encrypted form. Each setter passes the value to
 * CEnc.Encrypt with a key name, and each getter calls CEnc.Decrypt with that same key name, so no
 * plain copy is cached and every read decrypts again. Most values have a string view and an int
 * view that share one backing field, and the int view runs int.Parse on the decrypted text. Some
 * getters return a default ("[]", "0", "-1" or CEnc.VERCODE) when the field is unset, while the
 * rest hand the stored field straight to Decrypt. Device key, version code and some bundle fields
 * pass an extra false argument, and they must pass it on both the encrypt and the decrypt side.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

#region CFileManger
public partial class CFileManger : SingletonNotCreate<CFileManger>
{
	#region 1. MapInfo

	public partial class mcd_StageMapInfo
	{
		//정보 종류
		//[1] string strBoss_Type;  // 보스 테이터 Boss_Type
		//[2] string strStage_Score;      // 일반 스테이지 테이터 Stage_type 
		public string strBoss_Type
		{
			// The key name "_Boss_Type" must be spelled the same here, in the setter and in both
			// iBoss_Type accessors, because all four read or write the same encrypted field.
			get
			{
				return CEnc.Decrypt("_Boss_Type", _Boss_Type);
			}
			set
			{
				_Boss_Type = CEnc.Encrypt("_Boss_Type", value);
			}
		}
		/// <summary>
		/// Integer view of the field behind strBoss_Type. int.Parse throws a FormatException if the
		/// decrypted text is not a whole number, so read this only once the field holds a numeric
		/// value.
		/// </summary>
		public int iBoss_Type
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Boss_Type", _Boss_Type));
			}
			set
			{
				// Passes the int to a separate Encrypt overload, but the result lands in the same
				// field the string setter writes, so whichever setter ran last decides what both
				// views read.
				_Boss_Type = CEnc.Encrypt("_Boss_Type", value);
			}
		}
		//홀수면 중간보스
		public bool IsMiddleBoss
		{
			get
			{
				// Odd boss types count as middle bosses: 1 and 3 give true, while 0, 2 and 4 give
				// false. For a negative type such as -1 the C# remainder is -1, not 1, so it also
				// yields false.
				return iBoss_Type % 2 == 1;
			}
		}

		//[3] string strStage_type;        // 스테이지 타입 : 레벨 상수 ( 10 ~ 30 ~ 50 )
		public string strStage_type
		{
			get
			{
				return CEnc.Decrypt("_Stage_type", _Stage_type);
			}
			set
			{
				_Stage_type = CEnc.Encrypt("_Stage_type", value);
			}
		}
		public int iStage_type
		{
			get
			{
				// Same shared-field rule as the boss type: the int view parses whatever
				// strStage_type last stored, so non-numeric text set through the string view makes
				// this getter throw.
				return int.Parse(CEnc.Decrypt("_Stage_type", _Stage_type));
			}
			set
			{
				_Stage_type = CEnc.Encrypt("_Stage_type", value);
			}
		}

		//[4] string strButton_PosX;     // 버튼 XZ 축 상의 위치
		public string strButton_PosX
		{
			get
			{
				return CEnc.Decrypt("_Button_PosX", _Button_PosX);
			}
			set
			{
				_Button_PosX = CEnc.Encrypt("_Button_PosX", value);
			}
		}
		/// <summary>
		/// Button X position is kept as a whole number, so the int view cannot carry fractional
		/// coordinates; a decimal string set through strButton_PosX would fail to parse here.
		/// </summary>
		public int iButton_PosX
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Button_PosX", _Button_PosX));
			}
			set
			{
				_Button_PosX = CEnc.Encrypt("_Button_PosX", value);
			}
		}

		//[5] string strButton_PosY;     // 버튼 Y 축 상의 위치, 지형 변화에 따라 버튼이 없어짐
		public string strButton_PosY
		{
			get
			{
				return CEnc.Decrypt("_Button_PosY", _Button_PosY);
			}
			set
			{
				_Button_PosY = CEnc.Encrypt("_Button_PosY", value);
			}
		}
		public int iButton_PosY
		{
			get
			{
				// Parsed on every read, so code that reads the position each frame repeats the
				// decryption and the parse each time.
				return int.Parse(CEnc.Decrypt("_Button_PosY", _Button_PosY));
			}
			set
			{
				_Button_PosY = CEnc.Encrypt("_Button_PosY", value);
			}
		}

		//[6] string strStage_ClearCount ; // 해당도전을 클리어 한 횟수
		public string strStage_ClearCount
		{
			get
			{
				return CEnc.Decrypt("_Stage_ClearCount", _Stage_ClearCount);
			}
			set
			{
				_Stage_ClearCount = CEnc.Encrypt("_Stage_ClearCount", value);
			}
		}
		public int iStage_ClearCount
		{
			get
			{
				// Clear count has no default when unset; reading either view before any assignment
				// hands the unset field to Decrypt.
				return int.Parse(CEnc.Decrypt("_Stage_ClearCount", _Stage_ClearCount));
			}
			set
			{
				_Stage_ClearCount = CEnc.Encrypt("_Stage_ClearCount", value);
			}
		}

		//[7] string strStage_score;     // 스테이지에서 가장 높게 획득한 점수
		public string strStage_score
		{
			get
			{
				return CEnc.Decrypt("_Stage_score", _Stage_score);
			}
			set
			{
				_Stage_score = CEnc.Encrypt("_Stage_score", value);
			}
		}
		public int iStage_score
		{
			get
			{
				// Best score is parsed as an int, so it is limited to the int range of about 2.1
				// billion.
				return int.Parse(CEnc.Decrypt("_Stage_score", _Stage_score));
			}
			set
			{
				_Stage_score = CEnc.Encrypt("_Stage_score", value);
			}
		}

		//[8] string strStage_star;      // 스테이지를 클리어 후 별점 계산, 0개 ~ 3개
		public string strStage_star
		{
			get
			{
				return CEnc.Decrypt("_Stage_star", _Stage_star);
			}
			set
			{
				_Stage_star = CEnc.Encrypt("_Stage_star", value);
			}
		}
		public int iStage_star
		{
			get
			{
				// Nothing here clamps the parsed star count, so any stored integer comes back
				// unchanged, even one outside the range the note above gives.
				return int.Parse(CEnc.Decrypt("_Stage_star", _Stage_star));
			}
			set
			{
				_Stage_star = CEnc.Encrypt("_Stage_star", value);
			}
		}

		//[9] string strStage_Rank;      // 확정된 랭크
		public string strStage_Rank
		{
			get
			{
				return CEnc.Decrypt("_Stage_Rank", _Stage_Rank);
			}
			set
			{
				_Stage_Rank = CEnc.Encrypt("_Stage_Rank", value);
			}
		}
		public int iStage_Rank
		{
			get
			{
				// Rank is held as an encrypted string like the others and parsed on each read.
				return int.Parse(CEnc.Decrypt("_Stage_Rank", _Stage_Rank));
			}
			set
			{
				_Stage_Rank = CEnc.Encrypt("_Stage_Rank", value);
			}
		}
		
		//[10] string strStageMode;       // 해당 스테이지 Mode { 0:null, 1:ScoreMode, 2:MaxCountTimer, 3:BlockCounter, 4:AverageCounter, 5:CounterPuzzle, 6:TimerPuzzle }
		public string strOpenMode
		{
			// Despite its name, this property reads and writes the field keyed "_StageMode". It
			// and nOpenMode are the two views of that single value.
			get
			{
				return CEnc.Decrypt("_StageMode", _StageMode);
			}
			set
			{
				_StageMode = CEnc.Encrypt("_StageMode", value);
			}
		}
		public int nOpenMode
		{
			get
			{
				// Only this int view guards against an unset field: a null _StageMode reads as 0,
				// the first entry in the mode list above. strOpenMode passes the null field
				// straight to Decrypt.
				if(_StageMode != null)
					return int.Parse(CEnc.Decrypt("_StageMode", _StageMode));
				else
					return 0;
			}
			set
			{
				_StageMode = CEnc.Encrypt("_StageMode", value);
			}
		}

		//[11] "0","1" 전체 클리어 체크
		public string strStage_AllClear
		{
			get
			{
				return CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear);
			}
			set
			{
				_Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value);
			}
		}
		public int iStage_AllClear
		{
			get
			{
				// Parses the "0"/"1" flag. Any other integer text passes through unchanged, and
				// non-numeric text throws.
				return int.Parse(CEnc.Decrypt("_Stage_AllClear", _Stage_AllClear));
			}
			set
			{
				_Stage_AllClear = CEnc.Encrypt("_Stage_AllClear", value);
			}
		}

		//[12] 해당 스테이지 오픈 "0","1"
		//[12.1] MiddleBoss1 (듀라한)오픈--> ‘해제' 버튼
		//[12.2] BigBoss (칼세오)오픈 ‘해제’ 버튼
		public string strStage_Open
		{
			get
			{
				return CEnc.Decrypt("_Stage_Open", _Stage_Open);
			}
			set
			{
				_Stage_Open = CEnc.Encrypt("_Stage_Open", value);
			}
		}
		public int iStage_Open
		{
			get
			{
				// Open flag with no unset default, so it must be assigned before it is read.
				return int.Parse(CEnc.Decrypt("_Stage_Open", _Stage_Open));
			}
			set
			{
				_Stage_Open = CEnc.Encrypt("_Stage_Open", value);
			}
		}

		//[13] 해당 스테이지 지로 열기 "0","1"
		public int iStage_ShortCutOpen
		{
			get {
				// Unlike the earlier values, the shortcut flag and its condition count have only
				// an int view, with no string accessor for the decrypted text.
				return int.Parse(CEnc.Decrypt("_Stage_ShortCutOpen", _Stage_ShortCutOpen));
			}
			set
			{
				_Stage_ShortCutOpen = CEnc.Encrypt("_Stage_ShortCutOpen", value);
			}
		}

		//[14] 해당 스테이지 지로 열기 조건 갯 수
		public int nShortCutNum
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_ShortCutNum", _ShortCutNum));
			}
			set
			{
				_ShortCutNum = CEnc.Encrypt("_ShortCutNum", value);
			}
		}
	}
	#endregion

	#region 2. StagePlayInfo

	/// <summary>
	/// Stage play record. Each layout property below stores array text encrypted under its own key,
	/// and when unset it reads as "[]", so callers can parse an empty array without checking for
	/// null.
	/// </summary>
	[Serializable]
	public class mcd_StagePlay
	{
		/// <summary>
		/// Holds the encrypted device key; it stays null until the setter has run.
		/// </summary>
		private string deviceKey;
		public string DeviceKey
		{
			get
			{
				// Uses the Decrypt overload without a key name, matching the setter here. The
				// DeviceKey of the other records passes "deviceKey" as a key name instead, so each
				// class must keep its own pairing.
				if(deviceKey != null)
					return CEnc.Decrypt(deviceKey, false);
				else
					return null;
			}
			set
			{
				// A null input is stored as the text "not". Once the setter has run, the getter no
				// longer returns null; only a key that was never assigned reads as null.
				if(value == null)
				{
					value = "not";
				}

				deviceKey = CEnc.Encrypt(value, false);
			}
		}

		private string _VerCode;
		public int iVerCode
		{
			get
			{
				// An unset version field reads as the current CEnc.VERCODE, so a record that never
				// stored a version reports the current code.
				if(_VerCode != null)
					return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
				else
					return CEnc.VERCODE;
			}
			set
			{
				_VerCode = CEnc.Encrypt("_VerCode", value, false);
			}
		}

		private string _PlayMode;
		public string strPlayMode
		{
			get
			{
				// Play mode has no unset default, unlike the layout properties further down.
				return CEnc.Decrypt("_PlayMode", _PlayMode);
			}
			set
			{
				_PlayMode = CEnc.Encrypt("_PlayMode", value);
			}
		}
		public int iPlayMode
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_PlayMode", _PlayMode));
			}
			set
			{
				_PlayMode = CEnc.Encrypt("_PlayMode", value);
			}
		}

		private string _Syncstageinfo;
		public string strSyncstageinfo
		{
			get
			{
				// strSyncstageinfo has no empty-value fallback, so reading it before assignment
				// hands the unset field to Decrypt.
				return CEnc.Decrypt("_Syncstageinfo", _Syncstageinfo);
			}
			set
			{
				_Syncstageinfo = CEnc.Encrypt("_Syncstageinfo", value);
			}
		}
		private string _Syncstageblock;
		public string strSyncstageblock
		{
			get
			{
				// An unset or empty field reads as "[]", the text of an empty array.
				if (string.IsNullOrEmpty(_Syncstageblock))
				{
					return "[]";
				}

				return CEnc.Decrypt("_Syncstageblock", _Syncstageblock);
			}
			set
			{
				// 비어 있으면 null 로 둔다.
				if (string.IsNullOrEmpty(value))
				{
					// Storing null instead of encrypting the empty string lets the getter's "[]"
					// default take over, so setting "" and reading it back gives "[]".
					_Syncstageblock = null;
				}
				else
				{
					_Syncstageblock = CEnc.Encrypt("_Syncstageblock", value);
				}
			}
		}
		private string _SyncstageblockSlideType;
		public string strSyncstageblockSlideType
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageblockSlideType))
				{
					return "[]";
				}

				return CEnc.Decrypt("_SyncstageblockSlideType", _SyncstageblockSlideType);
			}
			set
			{
				// Same rule as strSyncstageblock: empty input clears the field, and the getter
				// then falls back to "[]".
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageblockSlideType = null;
				}
				else
				{
					_SyncstageblockSlideType = CEnc.Encrypt("_SyncstageblockSlideType", value);
				}
			}
		}
		private string _SyncstageblockSlide;
		public string strSyncstageblockSlide
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageblockSlide))
				{
					return "[]";
				}

				return CEnc.Decrypt("_SyncstageblockSlide", _SyncstageblockSlide);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageblockSlide = null;
				}
				else
				{
					_SyncstageblockSlide = CEnc.Encrypt("_SyncstageblockSlide", value);
				}
			}
		}

		/// <summary>
		/// The background slide and the three background layer properties below follow the same
		/// empty-array default and the same null-on-empty setter.
		/// </summary>
		private string _SyncstageblockBgSlide;
		public string strSyncstageblockBgSlide
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageblockBgSlide))
				{
					return "[]";
				}
				return CEnc.Decrypt("_SyncstageblockBgSlide", _SyncstageblockBgSlide);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageblockBgSlide = null;
				}
				else
				{
					_SyncstageblockBgSlide = CEnc.Encrypt("_SyncstageblockBgSlide", value);
				}
			}
		}

		private string _SyncstageBgLayer1;
		public string strSyncstageBgLayer1
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageBgLayer1))
				{
					return "[]";
				}

				return CEnc.Decrypt("_SyncstageBgLayer1", _SyncstageBgLayer1);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageBgLayer1 = null;
				}
				else
				{
					_SyncstageBgLayer1 = CEnc.Encrypt("_SyncstageBgLayer1", value);
				}
			}
		}
		private string _SyncstageBgLayer2;
		public string strSyncstageBgLayer2
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageBgLayer2))
				{
					return "[]";
				}

				return CEnc.Decrypt("_SyncstageBgLayer2", _SyncstageBgLayer2);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageBgLayer2 = null;
				}
				else
				{
					_SyncstageBgLayer2 = CEnc.Encrypt("_SyncstageBgLayer2", value);
				}
			}
		}
		private string _SyncstageBgLayer3;
		public string strSyncstageBgLayer3
		{
			get
			{
				if (string.IsNullOrEmpty(_SyncstageBgLayer3))
				{
					return "[]";
				}

				return CEnc.Decrypt("_SyncstageBgLayer3", _SyncstageBgLayer3);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_SyncstageBgLayer3 = null;
				}
				else
				{
					_SyncstageBgLayer3 = CEnc.Encrypt("_SyncstageBgLayer3", value);
				}
			}
		}

		//라인 3 세팅
		private string _line3Setting;
		public string strline3Setting
		{
			get
			{
				// Same empty-to-"[]" round trip as the sync layout properties, under the key
				// "_line3Setting".
				if (string.IsNullOrEmpty(_line3Setting))
				{
					return "[]";
				}

				return CEnc.Decrypt("_line3Setting", _line3Setting);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_line3Setting = null;
				}
				else
				{
					_line3Setting = CEnc.Encrypt("_line3Setting", value);
				}
			}
		}
		//라인3 레이어 블럭
		private string _line3Block;
		public string strline3Block
		{
			get
			{
				if (string.IsNullOrEmpty(_line3Block))
				{
					return "[]";
				}

				return CEnc.Decrypt("_line3Block", _line3Block);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_line3Block = null;
				}
				else
				{
					_line3Block = CEnc.Encrypt("_line3Block", value);
				}
			}
		}

		private string _dropBlockType;
		public string strDropBlockType
		{
			get
			{
				// Drop block type and color use separate keys but the same "[]" default, so an
				// unset pair reads as two empty arrays.
				if (string.IsNullOrEmpty(_dropBlockType))
				{
					return "[]";
				}

				return CEnc.Decrypt("_dropBlockType", _dropBlockType);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_dropBlockType = null;
				}
				else
				{
					_dropBlockType = CEnc.Encrypt("_dropBlockType", value);
				}
			}
		}

		private string _dropBlockColor;
		public string strDropBlockColor
		{
			get
			{
				if (string.IsNullOrEmpty(_dropBlockColor))
				{
					return "[]";
				}

				return CEnc.Decrypt("_dropBlockColor", _dropBlockColor);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_dropBlockColor = null;
				}
				else
				{
					_dropBlockColor = CEnc.Encrypt("_dropBlockColor", value);
				}
			}
		}

		private string _UseHelp;
		public string strUseHelp
		{
			get
			{
				// Help usage has no unset default. Both views hand the field to Decrypt even
				// before any assignment.
				return CEnc.Decrypt("_UseHelp", _UseHelp);
			}
			set
			{
				_UseHelp = CEnc.Encrypt("_UseHelp", value);
			}
		}
		public int iUseHelp
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_UseHelp", _UseHelp));
			}
			set
			{
				_UseHelp = CEnc.Encrypt("_UseHelp", value);
			}
		}
				
		private string _strMissionJsonArray;
		public string m_strMissionJsonArray
		{
			get
			{
				// The mission list follows the layout rule: an unset or empty field reads as "[]",
				// and an empty assignment clears the field.
				if (string.IsNullOrEmpty(_strMissionJsonArray))
				{
					return "[]";
				}

				return CEnc.Decrypt("_strMissionJsonArray", _strMissionJsonArray);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_strMissionJsonArray = null;
				}
				else
				{
					_strMissionJsonArray = CEnc.Encrypt("_strMissionJsonArray", value);
				}
			}
		}

		private string _multiModeSetting;
		public string strmultiModeSetting
		{
			get
			{
				if (string.IsNullOrEmpty(_multiModeSetting))
				{
					return "[]";
				}

				return CEnc.Decrypt("_multiModeSetting", _multiModeSetting);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					// Unlike the sibling properties, empty input does not clear the field. It
					// stores the output of the two-argument Encrypt call on "[]", so the getter's
					// empty-field shortcut no longer applies and Decrypt with the
					// "_multiModeSetting" key runs on that stored value.
					_multiModeSetting = CEnc.Encrypt("[]", false);
				}
				else
				{
					_multiModeSetting = CEnc.Encrypt("_multiModeSetting", value);
				}
			}
		}
		// 스테이지 서브 버전은 숫자로 관리하자. -1 처음접속
		private string _StageSubVer;
		public string strStageSubVer
		{
			get
			{
				// An empty field reads as "-1", matching the note above. iStageSubVer returns -1
				// through its own check, so both views agree before any version is stored.
				if (string.IsNullOrEmpty(_StageSubVer))
				{
					return "-1";
				}
				return CEnc.Decrypt("_StageSubVer", _StageSubVer);
			}
			set
			{
				_StageSubVer = CEnc.Encrypt("_StageSubVer", value);
			}
		}
		public int iStageSubVer
		{
			get
			{
				// Checks for emptiness before parsing, so an unset sub version never reaches
				// int.Parse.
				if (string.IsNullOrEmpty(_StageSubVer))
				{
					return -1;
				}
				else
				{
					return int.Parse(CEnc.Decrypt("_StageSubVer", _StageSubVer));
				}
			}
			set
			{
				_StageSubVer = CEnc.Encrypt("_StageSubVer", value);
			}
		}
	}

	#endregion
	
	#region 4. StoreInfo

	/// <summary>
	/// Store purchase record. Each value, including the player's ruby, gold and heart balances, is
	/// encrypted under its own key name.
	/// </summary>
	[Serializable]
	public class mcd_StoreData
	{
		private string deviceKey;
		public string DeviceKey
		{
			get
			{
				// Unlike mcd_StagePlay, this record passes "deviceKey" as the key name and false
				// as the extra argument, on both the encrypt and the decrypt side.
				if(deviceKey != null)
					return CEnc.Decrypt("deviceKey", deviceKey, false);
				else
					return null;
			}
			set
			{
				// Null becomes "not", so after any assignment the getter returns text rather than
				// null.
				if(value == null)
				{
					value = "not";
				}

				deviceKey = CEnc.Encrypt("deviceKey", value, false);
			}
		}

		private string _VerCode;

		public int iVerCode
		{
			get
			{
				// An unset version reads as CEnc.VERCODE, as in the stage play record.
				if(_VerCode != null)
					return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
				else
					return CEnc.VERCODE;
			}
			set
			{
				_VerCode = CEnc.Encrypt("_VerCode", value, false);
			}
		}
		private string _Time;
		public string strTime
		{
			get
			{
				// Time is kept only as text with no int view, and it has no unset default.
				return CEnc.Decrypt("_Time", _Time);
			}
			set
			{
				_Time = CEnc.Encrypt("_Time", value);
			}
		}
		private string _No;
		public string strNo
		{
			get
			{
				return CEnc.Decrypt("_No", _No);
			}
			set
			{
				_No = CEnc.Encrypt("_No", value);
			}
		}
		public int iNo
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_No", _No));
			}
			set
			{
				_No = CEnc.Encrypt("_No", value);
			}
		}

		private string _BuyStage;
		public string strBuyStage
		{
			get
			{
				// An unset purchase stage reads as "0", and iBuyStage returns 0. The other store
				// values have no such default and are decrypted directly.
				if(String.IsNullOrEmpty(_BuyStage) == true)
				{
					return "0";
				}
				return CEnc.Decrypt("_BuyStage", _BuyStage);
			}
			set
			{
				_BuyStage = CEnc.Encrypt("_BuyStage", value);
			}
		}
		public int iBuyStage
		{
			get
			{
				if(String.IsNullOrEmpty(_BuyStage) == true)
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_BuyStage", _BuyStage));
			}
			set
			{
				_BuyStage = CEnc.Encrypt("_BuyStage", value);
			}
		}

		private string _Price;
		public string strPrice
		{
			get
			{
				return CEnc.Decrypt("_Price", _Price);
			}
			set
			{
				_Price = CEnc.Encrypt("_Price", value);
			}
		}
		public int iPrice
		{
			get
			{
				// Price must hold integer text; a decimal price such as "1.5" set through strPrice
				// would make this getter throw.
				return int.Parse(CEnc.Decrypt("_Price", _Price));
			}
			set
			{
				_Price = CEnc.Encrypt("_Price", value);
			}
		}

		private string _Unit;
		public string strUnit
		{
			get
			{
				return CEnc.Decrypt("_Unit", _Unit);
			}
			set
			{
				_Unit = CEnc.Encrypt("_Unit", value);
			}
		}
		public int iUnit
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Unit", _Unit));
			}
			set
			{
				_Unit = CEnc.Encrypt("_Unit", value);
			}
		}

		private string _Count;
		public string strCount
		{
			get
			{
				return CEnc.Decrypt("_Count", _Count);
			}
			set
			{
				_Count = CEnc.Encrypt("_Count", value);
			}
		}
		public int iCount
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Count", _Count));
			}
			set
			{
				_Count = CEnc.Encrypt("_Count", value);
			}
		}

		private string _MyRuby;
		public string strMyRuby
		{
			get
			{
				return CEnc.Decrypt("_MyRuby", _MyRuby);
			}
			set
			{
				_MyRuby = CEnc.Encrypt("_MyRuby", value);
			}
		}
		public int iMyRuby
		{
			get
			{
				// Balances are parsed on every read. To change one, read the int view, compute the
				// new total, and assign it back, which re-encrypts the whole value.
				return int.Parse(CEnc.Decrypt("_MyRuby", _MyRuby));
			}
			set
			{
				_MyRuby = CEnc.Encrypt("_MyRuby", value);
			}
		}

		private string _MyGold;
		public string strMyGold
		{
			get
			{
				return CEnc.Decrypt("_MyGold", _MyGold);
			}
			set
			{
				_MyGold = CEnc.Encrypt("_MyGold", value);
			}
		}
		public int iMyGold
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_MyGold", _MyGold));
			}
			set
			{
				_MyGold = CEnc.Encrypt("_MyGold", value);
			}
		}

		private string _MyHeart;
		public string strMyHeart
		{
			get
			{
				return CEnc.Decrypt("_MyHeart", _MyHeart);
			}
			set
			{
				_MyHeart = CEnc.Encrypt("_MyHeart", value);
			}
		}
		public int iMyHeart
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_MyHeart", _MyHeart));
			}
			set
			{
				_MyHeart = CEnc.Encrypt("_MyHeart", value);
			}
		}
	}

	#endregion

	#region EpInfo

	/// <summary>
	/// Episode record. Besides device key and version, it keeps the episode number, status, opening
	/// condition, ruby cost, opening time, progress marker and three ticket values.
	/// </summary>
	[Serializable]
	public class mcd_EpData
	{
		private string deviceKey;
		public string DeviceKey
		{
			get
			{
				// Same key name and extra false argument as the store record's device key.
				if(deviceKey != null)
					return CEnc.Decrypt("deviceKey", deviceKey, false);
				else
					return null;
			}
			set
			{
				if(value == null)
				{
					value = "not";
				}

				deviceKey = CEnc.Encrypt("deviceKey", value, false);
			}
		}

		private string _VerCode;

		public int iVerCode
		{
			get
			{
				if(_VerCode != null)
					return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
				else
					return CEnc.VERCODE;
			}
			set
			{
				_VerCode = CEnc.Encrypt("_VerCode", value, false);
			}
		}
		//Epi 번호
		private string _No;
		public string strNo
		{
			get
			{
				return CEnc.Decrypt("_No", _No);
			}
			set
			{
				_No = CEnc.Encrypt("_No", value);
			}
		}
		public int iNo
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_No", _No));
			}
			set
			{
				_No = CEnc.Encrypt("_No", value);
			}
		}
		//Epi 상태
		private string _Status;
		public string strStatus
		{
			get
			{
				return CEnc.Decrypt("_Status", _Status);
			}
			set
			{
				_Status = CEnc.Encrypt("_Status", value);
			}
		}
		public int iStatus
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Status", _Status));
			}
			set
			{
				_Status = CEnc.Encrypt("_Status", value);
			}
		}
		//Epi 오픈 조건
		private string _Method;
		public string strMethod
		{
			get
			{
				return CEnc.Decrypt("_Method", _Method);
			}
			set
			{
				_Method = CEnc.Encrypt("_Method", value);
			}
		}
		public int iMethod
		{
			get
			{
				// The opening condition is stored as an integer code with no unset default.
				return int.Parse(CEnc.Decrypt("_Method", _Method));
			}
			set
			{
				_Method = CEnc.Encrypt("_Method", value);
			}
		}
		//소비 루비
		private string _Ruby;
		public string strRuby
		{
			get
			{
				return CEnc.Decrypt("_Ruby", _Ruby);
			}
			set
			{
				_Ruby = CEnc.Encrypt("_Ruby", value);
			}
		}
		public int iRuby
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Ruby", _Ruby));
			}
			set
			{
				_Ruby = CEnc.Encrypt("_Ruby", value);
			}
		}

		//오픈 시간
		private string _OpenTime;
		public string strOpenTime
		{
			get
			{
				// Opening time is text only and has no unset default.
				return CEnc.Decrypt("_OpenTime", _OpenTime);
			}
			set
			{
				_OpenTime = CEnc.Encrypt("_OpenTime", value);
			}
		}
		//에피 진행 에피 정보 저장
		private string _MapNext;
		public string strMapNext
		{
			get
			{
				// Only null counts as unset here, so an empty string still goes to Decrypt. The
				// ticket properties below treat both null and empty as unset.
				if(_MapNext == null)
				{
					return "-1";
				}
				return CEnc.Decrypt("_MapNext", _MapNext);
			}
			set
			{
				_MapNext = CEnc.Encrypt("_MapNext", value);
			}
		}
		public int iMapNext
		{
			get
			{
				if(_MapNext == null)
				{
					// Returns -1 for a null field, matching the "-1" that strMapNext returns.
					return -1;
				}
				return int.Parse(CEnc.Decrypt("_MapNext", _MapNext));
			}
			set
			{
				_MapNext = CEnc.Encrypt("_MapNext", value);
			}
		}

		private string _Ticket1;
		public string strTicket1
		{
			get
			{
				// Each ticket reads as "-1", and its int view as -1, while the field is null or
				// empty. The three tickets use the separate keys "_Ticket1", "_Ticket2" and
				// "_Ticket3".
				if(string.IsNullOrEmpty(_Ticket1))
				{
					return "-1";
				}
				return CEnc.Decrypt("_Ticket1", _Ticket1);
			}
			set
			{
				// Ticket setters have no empty guard, unlike their getters.
				_Ticket1 = CEnc.Encrypt("_Ticket1", value);
			}
		}
		public int iTicket1
		{
			get
			{
				if(string.IsNullOrEmpty(_Ticket1))
				{
					return -1;
				}
				return int.Parse(CEnc.Decrypt("_Ticket1", _Ticket1));
			}
			set
			{
				_Ticket1 = CEnc.Encrypt("_Ticket1", value);
			}
		}

		private string _Ticket2;
		public string strTicket2
		{
			get
			{
				if(string.IsNullOrEmpty(_Ticket2))
				{
					return "-1";
				}
				return CEnc.Decrypt("_Ticket2", _Ticket2);
			}
			set
			{
				_Ticket2 = CEnc.Encrypt("_Ticket2", value);
			}
		}
		public int iTicket2
		{
			get
			{
				if(string.IsNullOrEmpty(_Ticket2))
				{
					return -1;
				}
				return int.Parse(CEnc.Decrypt("_Ticket2", _Ticket2));
			}
			set
			{
				_Ticket2 = CEnc.Encrypt("_Ticket2", value);
			}
		}
		private string _Ticket3;
		public string strTicket3
		{
			get
			{
				if(string.IsNullOrEmpty(_Ticket3))
				{
					return "-1";
				}
				return CEnc.Decrypt("_Ticket3", _Ticket3);
			}
			set
			{
				_Ticket3 = CEnc.Encrypt("_Ticket3", value);
			}
		}
		public int iTicket3
		{
			get
			{
				if(string.IsNullOrEmpty(_Ticket3))
				{
					return -1;
				}
				return int.Parse(CEnc.Decrypt("_Ticket3", _Ticket3));
			}
			set
			{
				_Ticket3 = CEnc.Encrypt("_Ticket3", value);
			}
		}
	}

	#endregion

	#region FailRewardInfo
	/// <summary>
	/// Every numeric field defaults to 0 when unset.
	/// </summary>
	[System.Serializable]
	public class mcd_FailRewardInfo
	{
		/// <summary>
		/// Device key for this record; it is null until first assigned.
		/// </summary>
		private string deviceKey;
		public string DeviceKey
		{
			get
			{
				if(deviceKey != null)
					return CEnc.Decrypt("deviceKey", deviceKey, false);
				else
					return null;
			}
			set
			{
				if(value == null)
				{
					value = "not";
				}

				deviceKey = CEnc.Encrypt("deviceKey", value, false);
			}
		}
		
		private string _VerCode;

		public int iVerCode
		{
			get
			{
				if(_VerCode != null)
					return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, false));
				else
					return CEnc.VERCODE;
			}
			set
			{
				_VerCode = CEnc.Encrypt("_VerCode", value, false);
			}
		}

		//Json UseMapNo 사용 맵 번호
		private string _UseMapNo;
		public string strUseMapNo
		{
			get
			{
				// A null field reads as "0", while an empty but non-null field still goes to
				// Decrypt.
				if(_UseMapNo != null)
				{
					return CEnc.Decrypt("_UseMapNo", _UseMapNo);
				}
				else
				{
					return "0";
				}
			}
			set
			{
				if(value == null)
				{
					// A null input is replaced by "0" before encryption, so the field is always
					// set after an assignment.
					value = "0";
				}

				_UseMapNo = CEnc.Encrypt("_UseMapNo", value);
			}
		}
		public int iUseMapNo
		{
			get
			{
				if(_UseMapNo != null)
				{
					// int.Parse runs whenever the field is non-null, so non-numeric text assigned
					// through strUseMapNo makes this getter throw.
					return int.Parse(CEnc.Decrypt("_UseMapNo", _UseMapNo));
				}
				return 0;
			}
			set
			{
				_UseMapNo = CEnc.Encrypt("_UseMapNo", value);
			}
		}

		//Json UseGold 사용 골드
		private string _UseGold;
		public string strUseGold
		{
			get
			{
				if(_UseGold != null)
				{
					return CEnc.Decrypt("_UseGold", _UseGold);
				}
				else
				{
					return "0";
				}
			}
			set
			{
				if(value == null)
				{
					value = "0";
				}

				_UseGold = CEnc.Encrypt("_UseGold", value);
			}
		}
		public int iUseGold
		{
			get
			{
				if(_UseGold != null)
				{
					// Returns 0 only when the field is null; a stored value is parsed as usual.
					return int.Parse(CEnc.Decrypt("_UseGold", _UseGold));
				}
				return 0;
			}
			set
			{
				_UseGold = CEnc.Encrypt("_UseGold", value);
			}
		}

		//Json RewardItem 보상 아이템
		private string _RewardItem;
		public string strRewardItem
		{
			get
			{
				if(_RewardItem != null)
				{
					return CEnc.Decrypt("_RewardItem", _RewardItem);
				}
				else
				{
					return "0";
				}
			}
			set
			{
				if(value == null)
				{
					value = "0";
				}

				_RewardItem = CEnc.Encrypt("_RewardItem", value);
			}
		}
		public int iRewardItem
		{
			get
			{
				if(_RewardItem != null)
				{
					return int.Parse(CEnc.Decrypt("_RewardItem", _RewardItem));
				}
				return 0;
			}
			set
			{
				_RewardItem = CEnc.Encrypt("_RewardItem", value);
			}
		}

		//Json RewardCount 보상 카운트
		private string _RewardCount;
		public string strRewardCount
		{
			get
			{
				// Same null-to-"0" pattern as the other fail-reward values, under the key
				// "_RewardCount".
				if(_RewardCount != null)
				{
					return CEnc.Decrypt("_RewardCount", _RewardCount);
				}
				else
				{
					return "0";
				}
			}
			set
			{
				if(value == null)
				{
					value = "0";
				}

				_RewardCount = CEnc.Encrypt("_RewardCount", value);
			}
		}
		public int iRewardCount
		{
			get
			{
				if(_RewardCount != null)
				{
					return int.Parse(CEnc.Decrypt("_RewardCount", _RewardCount));
				}
				return 0;
			}
			set
			{
				_RewardCount = CEnc.Encrypt("_RewardCount", value);
			}
		}
	}
	#endregion

	#region StoryBundle

	/// <summary>
	/// Story bundle entry kept as plain public ints with no encryption; all three start at 0.
	/// </summary>
	[Serializable]
	public class mcd_StoryBundle
	{
		//에셋 번들 번호
		public int iIndex = 0;
		//에셋 번들의 버전
		public int iVer = 0;
		//에셋 번들 다운로드 여부
		public int iDownLoad = 0;
	}

	#endregion

	#region ThemeBundle

	/// <summary>
	/// Theme bundle entry. Index and version go through CEnc with the extra false argument and
	/// download state goes without it, so each accessor must keep its own form for reads to match
	/// writes.
	/// </summary>
	[Serializable]
	public class mcd_ThemeBundle
	{
		//에셋 번들 번호
		private string _Index;
		//에셋 번들 번호 프로퍼티
		public string strIndex
		{
			get
			{
				// Index has no unset default; reading it before assignment hands the unset field
				// to Decrypt.
				return CEnc.Decrypt("_Index", _Index, false);
			}
			set
			{
				_Index = CEnc.Encrypt("_Index", value, false);
			}
		}
		public int iIndex
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Index", _Index, false));
			}
			set
			{
				_Index = CEnc.Encrypt("_Index", value, false);
			}
		}

		//에셋 번들의 버전
		private string _Ver;
		//에셋 번들의 버전 프로퍼티
		public string strVer
		{
			get
			{
				// An unset version reads as "0", and iVer as 0, so a bundle that was never
				// versioned compares as version 0.
				if(string.IsNullOrEmpty(_Ver))
				{
					return "0";
				}
				return CEnc.Decrypt("_Ver", _Ver, false);

			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}
		public int iVer
		{
			get
			{
				if(string.IsNullOrEmpty(_Ver))
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_Ver", _Ver, false));
			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}

		private string _DownLoad;
		//에셋 번들 다운로드 여부 프로퍼티
		public int iDownLoad
		{
			get
			{
				// Download state reads as 0 when unset, and is encrypted with a key name but
				// without the false argument.
				if(string.IsNullOrEmpty(_DownLoad))
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_DownLoad", _DownLoad));
			}
			set
			{
				_DownLoad = CEnc.Encrypt("_DownLoad", value);
			}
		}
	}

	#endregion

	#region BossFaceBundle

	/// <summary>
	/// Same layout, key names and defaults as mcd_ThemeBundle.
	/// </summary>
	[Serializable]
	public class mcd_BossFaceBundle
	{
		//에셋 번들 번호
		private string _Index;
		//에셋 번들 번호 프로퍼티
		public string strIndex
		{
			get
			{
				return CEnc.Decrypt("_Index", _Index, false);
			}
			set
			{
				_Index = CEnc.Encrypt("_Index", value, false);
			}
		}
		public int iIndex
		{
			get
			{
				return int.Parse(CEnc.Decrypt("_Index", _Index, false));
			}
			set
			{
				_Index = CEnc.Encrypt("_Index", value, false);
			}
		}

		//에셋 번들의 버전
		private string _Ver;
		//에셋 번들의 버전 프로퍼티
		public string strVer
		{
			get
			{
				if(string.IsNullOrEmpty(_Ver))
				{
					return "0";
				}
				return CEnc.Decrypt("_Ver", _Ver, false);

			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}
		public int iVer
		{
			get
			{
				if(string.IsNullOrEmpty(_Ver))
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_Ver", _Ver, false));
			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}

		private string _DownLoad;
		//에셋 번들 다운로드 여부 프로퍼티
		public int iDownLoad
		{
			get
			{
				if(string.IsNullOrEmpty(_DownLoad))
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_DownLoad", _DownLoad));
			}
			set
			{
				_DownLoad = CEnc.Encrypt("_DownLoad", value);
			}
		}
	}

	#endregion

	#region TitleBundle

	[Serializable]
	public partial class mcd_TitleBundle
	{
		//에셋 번들의 버전
		private string _Ver;
		//에셋 번들의 버전 프로퍼티
		public string strVer
		{
			// Title bundle version: unset reads as "0", and iVer as 0. It is encrypted with the
			// extra false argument like the other bundle versions.
			get
			{
				if(string.IsNullOrEmpty(_Ver))
				{
					return "0";
				}
				return CEnc.Decrypt("_Ver", _Ver, false);

			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}
		public int iVer
		{
			get
			{
				if(string.IsNullOrEmpty(_Ver))
				{
					return 0;
				}
				return int.Parse(CEnc.Decrypt("_Ver", _Ver, false));
			}
			set
			{
				_Ver = CEnc.Encrypt("_Ver", value, false);
			}
		}

		private string _DownLoad;
	}

	#endregion
}
#endregion
