/// <summary>
/// Research of both armies: 17 Good members (spells, army, lab, home), then 15 Evil ones (spells,
/// curses, home, pits). There is no None member, so a default or unset value reads as
/// GoodSpellFireBall.
/// </summary>
public enum ResearchID
{
    // Good
    GoodSpellFireBall,
    GoodSpellFrost,
    GoodSpellThunder,
    GoodArmyArchers,
    GoodArmyPotioneers,
    GoodArmyCatapulteers,
    GoodArmyFireArrows,
    GoodLabResearch,
    GoodLabSpellCooldown,
    GoodLabBossTime,
    GoodLabTripleDamage,
    GoodHomeGreatHall,
    GoodHomeKitchens,
    GoodHomeTreasury,
    GoodHomeThroneRoom,
    GoodHomeCourtyard,
    GoodHomePortal,

    // Evil
    EvilSpellAutoTap,
    EvilSpellSoulBlast,
    EvilSpellGiant,
    EvilCursesPoison,
    EvilCursesSheep,
    EvilCursesFreeze,
    EvilHomeDungeons,
    EvilHomeCrypts,
    EvilHomeAltar,
    EvilHomeSecretChamber,
    EvilHomeSpikeTrap,
    EvilHomeBattleArena,
    EvilPitsMineGold,
    EvilPitsEnemyGold,
    EvilPitsMineSpeed
}
