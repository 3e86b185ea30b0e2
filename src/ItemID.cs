/// <summary>
/// None is 0. ItemManager saves the items of the day as these values, so an empty save reads as
/// None.
/// </summary>
public enum ItemID
{
    None,

    // Both armies
    LuckyCharm,

    // Good
    GoodSword,
    GoodShield,
    GoodAmulet,
    GoodRing,
    GoodGoldPotion,
    GoodDamagePotion,
    GoodCrown,
    GoodBanner,
    GoodBossTrophy,

    // Evil
    EvilAxe,
    EvilSkullShield,
    EvilAmulet,
    EvilRing,
    EvilGoldPotion,
    EvilDamagePotion,
    EvilCrown,
    EvilBanner,
    EvilBossTrophy,

    // Both
    GoldenDevil,

    // Seasonal
    GoodLantern,
    GoodCandyBag,
    EvilCauldron,
    EvilBroom
}
