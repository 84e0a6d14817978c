/// <summary>
/// Label numbers for the shop popup, 375 to 384, paired with the text ids 427 to 433 below.
/// </summary>
public enum emCPopupShopManagerLabel
{
    Title = 375,
    ButtonLifeC = 376,
    ButtonLifeB = 377,
    ButtonGoldC = 378,
    ButtonGoldB = 379,
    ButtonRubyC = 380,
    ButtonRubyB = 381,
    BarLife = 382,
    BarGold = 383,
    BarRuby = 384,
}

public enum emCPopupShopManagerTextData
{
    Shop = 427,
    ButtonLIFE = 428,
    ButtonGOLD = 429,
    ButtonRUBY = 430,
    BarLIFE = 431,
    BarGOLD = 432,
    BarRUBY = 433,
}
