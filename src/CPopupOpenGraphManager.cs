/*
 * Labels the open-graph popup by name lookup rather than a list. Start waits a frame, then finds
 * children named QDefine.strLabel followed by the label number, such as strLabel plus 263 for the
 * body text. It hands each child's Text to GetText with the matching text id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCPopupOpenGraphManagerLabel
{
	Text = 263,
	Yes = 264,
	Title = 352
}

public enum emCPopupOpenGraphManagerTextData
{
    Share = 292,
    PopupOpengraphClear = 303,
	Title = 388
}

public class CPopupOpenGraphManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCPopupOpenGraphManagerTextData.PopupOpengraphClear, transform.Find(QDefine.strLabel + (int)emCPopupOpenGraphManagerLabel.Text).GetComponent<Text>());
		GetText((int)emCPopupOpenGraphManagerTextData.Share, transform.Find(QDefine.strLabel + (int)emCPopupOpenGraphManagerLabel.Yes).Find("Button_Share").Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
