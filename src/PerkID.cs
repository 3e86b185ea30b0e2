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
    PerkMascot,
    PerkMidasTouch,
    PerkBossTapDamage,
    PerkDashLength,
    PerkDoomLength,
    PerkOfflineGold,
    PerkSnowZone,
    PerkWinnerBattlePoints,

    // Good
    PerkGoodArcherDamage,
    PerkGoodFireball,
    PerkGoodThunderbolt,
    PerkGoodPotioneerDamage,
    PerkGoodCatapulteerDamage,
    PerkGoodDamageToOrcs,

    // Evil
    PerkEvilGoblinDamage,
    PerkEvilSoulSplit,
    PerkEvilFrenzyLength,
    PerkEvilPoisonDamage,
    PerkEvilChanceOfSheep,
    PerkEvilDamageToFarmers
}
