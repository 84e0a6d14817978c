/*
 * Sets the text of a stage ranking list row: after a frame, Start passes text id 97 (SendLive) to
 * GetText with the Text on the child named QDefine.strLabel plus 158.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCStageRankListItemManagerLabel
{
	UserName = 157,
	UserScore = 158,
	UserMapRank = 159//사용 안함
}
public enum emCStageRankListItemManagerTextData
{
    SendLive = 97
}
public class CStageRankListItemManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCStageRankListItemManagerTextData.SendLive, transform.Find(QDefine.strLabel + (int)emCStageRankListItemManagerLabel.UserScore).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
