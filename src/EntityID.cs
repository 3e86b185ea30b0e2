/*
 * Entity identifiers in two blocks: None is 0, the good entities run from GoodMain at 1 to
 * GoodBard at 17, and the evil ones restart at 50.
 */
using UnityEngine;

public enum EntityID
{
    None,

    // Good
    GoodMain,
    GoodAdventurer,
    GoodKnight,
    GoodRanger,
    GoodWitch,
    GoodCrossbow,
    GoodAmazon,
    GoodCleric,
    GoodAssassin,
    GoodWizard,
    GoodSummoner,
    GoodNinja,
    GoodMerchant,
    GoodDruid,
    GoodJester,
    GoodSorceress,
    GoodBard,

    // Evil
    EvilMain = 50,
    EvilCyclops,
    EvilSkeletonArcher,
    EvilZombie,
    EvilGoblinMage,
    EvilHeadlessHorseman,
    EvilGoblinAssassin,
    EvilCaveTroll,
    EvilMummy,
    EvilOrcWizard,
    EvilDarkKnight,
    EvilMinotaur,
    EvilBanshee,
    EvilOgre,
    EvilReaper,
    EvilImp,
    EvilDemon
}
