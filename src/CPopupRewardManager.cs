/*
 * Labels the reward popup: after one frame, Start gives text id 118 (Ok) to GetText with the Text
 * on the strButtonText child directly under this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCPopupRewardManagerLabel
{
	ItemCount1 = 181,
	ItemCount2,
	ButtonText,
	Text,
	Title = 351
}

public enum emCPopupRewardManagerTextData
{
    Ok = 118,
    ConnectReward = 233,
	Title = 387
}

public class CPopupRewardManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCPopupRewardManagerTextData.Ok, transform.Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
