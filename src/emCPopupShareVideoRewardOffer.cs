/// <summary>
/// One label number for the share-video reward offer popup.
/// </summary>
public enum emCPopupShareVideoRewardOffer
{
    Rewarded = 274,
}
