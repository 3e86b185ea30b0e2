/// <summary>
/// None is 0, the default, so a confirm panel that has not been given a notification reads as None.
/// </summary>
public enum NotificationType
{
    None,
    Battle,
    BeatenByBoss,
    ClaimCode,
    ClaimReward,
    Credits,
    DPSBoost,
    DoubleOfflineGold,
    DuplicateCode,
    EventTokenAd,
    GoldBoost,
    ItemInformation,
    NoCodes,
    NotEnoughCurrency,
    OfflineGold,
    Quest,
    QuestRecap,
    RankHistory,
    RankLevel,
    RefreshBattleDistance,
    RefreshItemShop,
    RefreshPerks,
    ResearchActive,
    SpeedUpResearch,
    SwapArmies,
    UnlockHero,
    ViewIAP,
    ViewReward
}
