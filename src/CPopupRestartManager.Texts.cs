/*
 * Labels the yes and no buttons of the restart popup as part of the partial CPopupRestartManager.
 * Start waits a frame, finds each button by QDefine.strLabel plus its label number (214 for Yes,
 * 213 for No), and passes its strButtonText child to GetText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CTextManager;

public enum emCPopupRestartManagerLabel
{
	Text = 212,
	No = 213,
	Yes = 214
}

public enum emCPopupRestartManagerTextData
{
    Confirm = 156,
    Cancel = 172
}

public partial class CPopupRestartManager
{

	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCPopupRestartManagerTextData.Confirm, transform.Find(QDefine.strLabel + (int)emCPopupRestartManagerLabel.Yes).Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupRestartManagerTextData.Cancel, transform.Find(QDefine.strLabel + (int)emCPopupRestartManagerLabel.No).Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
