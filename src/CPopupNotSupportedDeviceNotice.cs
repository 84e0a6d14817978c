/*
 * Labels the not-supported-device notice: one frame after starting, Start passes text id 488 to
 * GetText together with whatever GetLabel returns for label 443.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCPopupNotSupportedDeviceNoticeLabel
{
    NotSupportedDevice = 443
}

public enum emCPopupNotSupportedDeviceNoticeTextData
{
    NotSupportedDevice = 488,
}

public class CPopupNotSupportedDeviceNotice : CTextManager
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
	{
        yield return null;

        GetText((int)emCPopupNotSupportedDeviceNoticeTextData.NotSupportedDevice, GetLabel((int)emCPopupNotSupportedDeviceNoticeLabel.NotSupportedDevice));

        yield break;
	}
    #endregion
}
