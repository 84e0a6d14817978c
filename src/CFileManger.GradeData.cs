/*
 * Defines the grade table row and adds typed accessors to the ranking info record. Every value is
 * kept as a private string field, which is what BinaryFormatter writes. Each value is exposed
 * through a str property that returns the raw text and an i property that converts with
 * Int32.Parse and Convert.ToString. The int getters therefore throw when the stored text is null,
 * empty or not a whole number in Int32 range, while the string setters accept any text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public partial class CFileManger  : SingletonNotCreate<CFileManger>
{
	/// <summary>
	/// Serializable so CFileIOManager can write it with BinaryFormatter; renaming or removing a
	/// private field changes the stored form and can break reading files already saved.
	/// </summary>
	[System.Serializable]
	public class mcd_GradeInfo //등급
	{
		/// <summary>
		/// Leaves every field null, so each int getter throws until its value has been set.
		/// </summary>
		public mcd_GradeInfo()
		{
			
		}

		string Grade_Number; //계급 인덱스 넘버
		public string strGrade_Number { get { return Grade_Number; } set { Grade_Number = value; } }
		/// <summary>
		/// For example, setting iGrade_Number to 7 stores "7" and strGrade_Number then reads "7";
		/// setting strGrade_Number to "A7" makes this getter throw FormatException.
		/// </summary>
		public int    iGrade_Number   { get { return Int32.Parse(Grade_Number); } set { Grade_Number = Convert.ToString(value); } }


		string Grade_StartScore; //계급 시작 점수
		public string strGrade_StartScore { get { return Grade_StartScore; } set { Grade_StartScore = value; } }
		public int    iGrade_StartScore   { get { return Int32.Parse(Grade_StartScore); } set { Grade_StartScore = Convert.ToString(value); } }


		string Grade_EndScore; //계급 끝 점수
		public string strGrade_EndScore { get { return Grade_EndScore; } set { Grade_EndScore = value; } }
		/// <summary>
		/// Nothing here keeps the start score at or below the end score; the two are independent
		/// strings.
		/// </summary>
		public int    iGrade_EndScore   { get { return Int32.Parse(Grade_EndScore); } set { Grade_EndScore = Convert.ToString(value); } }

		string Grade_Name;//계급 이름
		public string strGrade_Name { get { return Grade_Name; } set { Grade_Name = value; } }

		
		string Grade_MinScore; //계급 점수 하락 최저치 점수 
		public string strGrade_MinScore { get { return Grade_MinScore; } set { Grade_MinScore = value; } }
		public int    iGrade_MinScore   { get { return Int32.Parse(Grade_MinScore); } set { Grade_MinScore = Convert.ToString(value); } }


		string Grade_ItemCode1; //계급 승급 보상 아이템 코드 번호
		public string strGrade_ItemCode1 { get { return Grade_ItemCode1; } set { Grade_ItemCode1 = value; } }
		public int    iGrade_ItemCode1   { get { return Int32.Parse(Grade_ItemCode1); } set { Grade_ItemCode1 = Convert.ToString(value); } }


		string Grade_ItemCode2; //계급 승급 보상 아이템 코드 번호
		public string strGrade_ItemCode2 { get { return Grade_ItemCode2; } set { Grade_ItemCode2 = value; } }
		public int    iGrade_ItemCode2   { get { return Int32.Parse(Grade_ItemCode2); } set { Grade_ItemCode2 = Convert.ToString(value); } }


		string Grade_ItemCode3; //계급 승급 보상 아이템 코드 번호
		public string strGrade_ItemCode3 { get { return Grade_ItemCode3; } set { Grade_ItemCode3 = value; } }
		public int    iGrade_ItemCode3   { get { return Int32.Parse(Grade_ItemCode3); } set { Grade_ItemCode3 = Convert.ToString(value); } }

		
		string Grade_Item1; //계급 승급 보상 아이템 (0:해당없음 , 1:배속 아이템 , 2:피니싱홀 아이템 , 3:체력 아이콘)
		public string strGrade_Item1 { get { return Grade_Item1; } set { Grade_Item1 = value; } }
		/// <summary>
		/// Returns the kind number listed in the field comment; the value is not checked against
		/// that range.
		/// </summary>
		public int    iGrade_Item1   { get { return Int32.Parse(Grade_Item1); } set { Grade_Item1 = Convert.ToString(value); } }


		string Grade_Item2; //계급 승급 보상 아이템 (0:해당없음 , 1:배속 아이템 , 2:피니싱홀 아이템 , 3:체력 아이콘)
		public string strGrade_Item2 { get { return Grade_Item2; } set { Grade_Item2 = value; } }
		public int    iGrade_Item2   { get { return Int32.Parse(Grade_Item2); } set { Grade_Item2 = Convert.ToString(value); } }


		string Grade_Item3; //계급 승급 보상 아이템 (0:해당없음 , 1:배속 아이템 , 2:피니싱홀 아이템 , 3:체력 아이콘)
		public string strGrade_Item3 { get { return Grade_Item3; } set { Grade_Item3 = value; } }
		public int    iGrade_Item3   { get { return Int32.Parse(Grade_Item3); } set { Grade_Item3 = Convert.ToString(value); } }


		string Grade_ItemCount1;// 계급 승급 보상 아이템 갯수
		/// <summary>
		/// The count and period fields have no string property, so their text can only be reached
		/// through Int32 conversion.
		/// </summary>
		public int iGrade_ItemCount1 { get { return Int32.Parse(Grade_ItemCount1); } set { Grade_ItemCount1 = Convert.ToString(value); } }


		string Grade_ItemCount2;// 계급 승급 보상 아이템 갯수
		public int iGrade_ItemCount2 { get { return Int32.Parse(Grade_ItemCount2); } set { Grade_ItemCount2 = Convert.ToString(value); } }


		string Grade_ItemCount3;// 계급 승급 보상 아이템 갯수
		public int iGrade_ItemCount3 { get { return Int32.Parse(Grade_ItemCount3); } set { Grade_ItemCount3 = Convert.ToString(value); } }


		string Grade_ItemType1;// 계급 승급 보상 아이템 기간 (일) 영구 (0)
		public int iGrade_ItemType1 { get { return Int32.Parse(Grade_ItemType1); } set { Grade_ItemType1 = Convert.ToString(value); } }


		string Grade_ItemType2;// 계급 승급 보상 아이템 기간 (일) 영구 (0)
		public int iGrade_ItemType2 { get { return Int32.Parse(Grade_ItemType2); } set { Grade_ItemType2 = Convert.ToString(value); } }


		string Grade_ItemType3;// 계급 승급 보상 아이템 기간 (일) 영구 (0)
		public int iGrade_ItemType3 { get { return Int32.Parse(Grade_ItemType3); } set { Grade_ItemType3 = Convert.ToString(value); } }
	}

	public partial class mcd_KakaoMyRankingInfo //카카오톡 안에서의 나의 점수와 순위 정보
	{
		/// <summary>
		/// Adds the same string and int accessor pattern over this class's string fields; iMap_Max
		/// has only the int form.
		/// </summary>
		public int iMap_Max { get { return Int32.Parse(Map_Max); } set { Map_Max = Convert.ToString(value); } }


		public string strAccrue_Score { get { return Accrue_Score; } set { Accrue_Score = value; } }
		public int    iAccrue_Score   { get { return Int32.Parse(Accrue_Score); } set { Accrue_Score = Convert.ToString(value); } }
	
	
		public string strFriendCurrentRank_No { get { return FriendCurrentRank_No; } set { FriendCurrentRank_No = value; } }
		public int    iFriendCurrentRank_No   { get { return Int32.Parse(FriendCurrentRank_No); } set { FriendCurrentRank_No = Convert.ToString(value); } }


		public string strFriendChangeRank_No { get { return FriendChangeRank_No; } set { FriendChangeRank_No = value; } }
		/// <summary>
		/// A negative value survives the round trip: -3 is stored as "-3" and parses back to -3.
		/// </summary>
		public int    iFriendChangeRank_No   { get { return Int32.Parse(FriendChangeRank_No); } set { FriendChangeRank_No = Convert.ToString(value); } }



		public string strGameCurrentRank_No { get { return GameCurrentRank_No; } set { GameCurrentRank_No = value; } }
		public int    iGameCurrentRank_No   { get { return Int32.Parse(GameCurrentRank_No); } set { GameCurrentRank_No = Convert.ToString(value); } }


		public string strGameChangeRank_No { get { return GameChangeRank_No; } set { GameChangeRank_No = value; } }
		public int    iGameChangeRank_No   { get { return Int32.Parse(GameChangeRank_No); } set { GameChangeRank_No = Convert.ToString(value); } }
	}
}
