/// <summary>
/// Label and text-id numbers for the general text message popup; the text ids are declared in
/// ascending order from 1 to 290.
/// </summary>
public enum emCPopupTextMessageLabel
{
    /// <summary>
    /// Title, Text and ButtonText take the consecutive numbers 6 to 8.
    /// </summary>
    Title = 6,
    Text = 7,
    ButtonText = 8,
}

public enum emCPopupTextMessageTextData
{
    ConnectFailTitle = 1,
    EnoughGold = 17,
    EnoughRuby = 18,
    EnoughHeart = 19,
    FinishBuyItem = 21,
    UsedItem = 23,
    NotAvailableItem = 50,
    fullHeartTitle = 53,
    fullHeart = 54,
    GetRuby = 57,
    CancelBuyRuby = 58,
    DontGoStage = 62,
    FinishSendMessage = 63,
    Ok = 120,
    Shop = 124,
    ThisStageTreasure = 189,
    Ruby = 206,
    FirstFacebook = 226,
    ALERT = 232,
    Message = 259,
    FacebookNetworkTimeOut = 283,
    DontLoginGameCenter = 285,
    BuyItem = 286,
    AlreadyFacebookPaid = 290,
}
