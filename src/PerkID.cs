/// <summary>
/// None is 0. PerkManager saves the proposed pair as these values and clears a slot with None.
/// </summary>
public enum PerkID
{
    None,

    // Shared
    PerkGold,
    PerkDPS,
    PerkTapDamage,
    PerkCriticalChance,
    PerkFlyingCoins,
    PerkFlyingBomb,

    // Good
    PerkGoodArcherDamage,
    PerkGoodFireball,

    // Evil
    PerkEvilGoblinDamage,
    PerkEvilSoulSplit
}
