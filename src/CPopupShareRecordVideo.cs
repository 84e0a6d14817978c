/// <summary>
/// Label and text-id numbers for the record-video sharing popup.
/// </summary>
public enum emCPopupShareRecordVideoLabel
{
    ShareVideo = 444,
    RewardGiven = 445,
}

public enum emCPopupShareRecordVideoTextData
{
    RewardGiven = 471,
    ShareVideo = 472,
    PlayHelpVideo = 486,
    Play = 487,
}
