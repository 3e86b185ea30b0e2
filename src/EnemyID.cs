/// <summary>
/// Enemy identifiers in numbered blocks: None is 0, GoodBasic1 to GoodBasic15 are 1 to 15,
/// EvilBasic1 to EvilBasic15 are 51 to 65, and QuestGiver and Tower are 101 and 102, leaving gaps
/// where a block can grow without shifting the others.
/// </summary>
public enum EnemyID
{
    None,

    // Good
    GoodBasic1,
    GoodBasic2,
    GoodBasic3,
    GoodBasic4,
    GoodBasic5,
    GoodBasic6,
    GoodBasic7,
    GoodBasic8,
    GoodBasic9,
    GoodBasic10,
    GoodBasic11,
    GoodBasic12,
    GoodBasic13,
    GoodBasic14,
    GoodBasic15,

    // Evil
    EvilBasic1 = 51,
    EvilBasic2,
    EvilBasic3,
    EvilBasic4,
    EvilBasic5,
    EvilBasic6,
    EvilBasic7,
    EvilBasic8,
    EvilBasic9,
    EvilBasic10,
    EvilBasic11,
    EvilBasic12,
    EvilBasic13,
    EvilBasic14,
    EvilBasic15,

    QuestGiver = 101,
    Tower,
}
