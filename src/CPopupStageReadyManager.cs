/// <summary>
/// Label numbers and text ids for the stage-ready popup.
/// </summary>
public enum emCPopupStageReadyManagerLabel
{
    BlockItemCount = 117,
    SunderItemCount = 118,
    StageNum = 119,
    MissionCount = 120,
    MissionText = 121,
    ButtonRunnerText = 122,
    ButtonPlayText = 123,
    ButtonExpertText = 124,
    ButtonMasterText = 125,
    ButtonFBSeroText = 126,
    ButtonFBGaroText = 127,
    ButtonInviteSeroText = 128,
    ButtonInviteGaroText = 129,
    GaroFBGiftText = 130,
    SeroFBGiftText = 131,
    GaroFBGiftCount = 132,
    SeroFBGiftCount = 133,
    BuyCardMoney = 134,
    CardDraw = 135,
    OfflineH = 394,
    OfflineW = 395,
    PrevOffline = 396,
    No1Garo = 401,
    MeGaro = 402,
    No1Sero = 403,
    MeSero = 404,
    WorldGaro = 436,
    /// <summary>
    /// FriendGaro, WorldSero and FriendSero reuse 402, 403 and 404, which makes them aliases of
    /// MeGaro, No1Sero and MeSero: a switch cannot list both names, and ToString on such a value
    /// may print either one.
    /// </summary>
    FriendGaro = 402,
    WorldSero = 403,
    FriendSero = 404,
}

public enum emCPopupStageReadyManagerTextData
{
    Connect = 42,
    Play = 126,
    Invite = 131,
    FirstFacebook = 225,
    MagicCardDraw = 308,
    ExpertChallenge = 344,
    MasterChallenge = 345,
    Level = 420,
    OffLineH = 441,
    OffLineW = 442,
    PrevOffline = 443,
    No1 = 448,
    Me = 449,
    World = 481,
    Friend = 482,
}
