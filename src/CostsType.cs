/// <summary>
/// Cost kinds numbered implicitly, from None as 0 through ChestCount as 9.
/// </summary>
public enum CostsType
{
    None,
    Gold,
    Gems,
    BossPoints,
    Wins,
    Steps,
    EventTokens,
    SeasonalCurrency,
    Chests,
    ChestCount,
}
