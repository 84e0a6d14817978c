/*
 * Sets the title screen's download labels as part of the partial CTitleManager. Start_TextData
 * waits a frame, then writes the GameUpdate text for the language column chosen by
 * Global._instance.NationKind, followed by ": 100%". It empties the count and percent labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCTitleManagerLabel
{
	DownLoadText = 327,
	DownLoadCountText = 328,
	PersentText = 329,
	PlayText = 370,
	ConnectText = 371
}

public enum emCTitleManagerTextData
{
	GameUpdate = 364,
	DataCheck = 365,
	GUESTPLAY  = 422,
	CONNECT = 423
}

public partial class CTitleManager {
	#region Methods
	#region Callbacks
    #endregion

    // 텍스트 표를 채운다 (CTitleManager.Start 가 부른다)
    IEnumerator Start_TextData()
    {
        yield return null;

        // For example, with NationKind casting to 2 the string read is mData[2] of row 364, and
        // the int 100 joins the string as text, giving a label ending in ": 100%".
        transform.Find(QDefine.strLabel + ((int)(emCTitleManagerLabel.DownLoadText))).GetComponent<Text>().text = (CTextMgr.Instance.mTextTableLoad.itemlist[(int)(emCTitleManagerTextData.GameUpdate)].mData[(int)Global._instance.NationKind] + ": " + 100 + "%");
        transform.Find(QDefine.strLabel + ((int)(emCTitleManagerLabel.DownLoadCountText))).GetComponent<Text>().text = "";
		transform.Find(QDefine.strLabel + ((int)(emCTitleManagerLabel.PersentText))).GetComponent<Text>().text = "";

		yield break;
	}
	#endregion
}
