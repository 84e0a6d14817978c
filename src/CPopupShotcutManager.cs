/// <summary>
/// A single label number and text id for the Shotcut popup.
/// </summary>
public enum emCPopupShotcutManagerLabel
{
    Text = 281,
}

public enum emCPopupShotcutManagerTextData
{
    ShotcutPopup = 305,
}
