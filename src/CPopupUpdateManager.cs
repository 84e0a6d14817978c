/*
 * Labels the update popup. After a frame, Start passes Notice to the title and Confirm and Cancel
 * to the yes and no buttons, finding each as a child named QDefine.strLabel plus its label number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implicit values run Title 215, Text 216, ButtonOk 217, ButtonYes 218 and ButtonNo 219.
/// </summary>
public enum emCPopupUpdateManagerLabel
{
	Title = 215,
	Text,
	ButtonOk,
	ButtonYes,
	ButtonNo
}

public enum emCPopupUpdateManagerTextData
{
	Confirm = 157,
    Cancel = 173,
    UPDATE = 288,
	Notice = 304,
	UPDATEButton = 347
}

public class CPopupUpdateManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCPopupUpdateManagerTextData.Notice, transform.Find(QDefine.strLabel + (int)emCPopupUpdateManagerLabel.Title).GetComponent<Text>());
		GetText((int)emCPopupUpdateManagerTextData.Confirm, transform.Find(QDefine.strLabel + (int)emCPopupUpdateManagerLabel.ButtonYes).Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupUpdateManagerTextData.Cancel, transform.Find(QDefine.strLabel + (int)emCPopupUpdateManagerLabel.ButtonNo).Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
