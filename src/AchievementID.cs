/// <summary>
/// Integer identifiers for achievements, grouped into numbered blocks with unused gaps between
/// them. The blocks are: good characters 1–17, evil characters 20–36, combined level totals 40–41,
/// running counters 42–46, spells 50–55, and location bosses at 61–65 and 71–75. Every member has
/// an explicit value, so adding a member in a gap leaves the existing numbers unchanged. Changing a
/// value changes that member's integer form.
/// </summary>
public enum AchievementID
{
    /// <summary>
    /// Zero is the default for any AchievementID that has not been assigned.
    /// </summary>
    None = 0,

    //Good Side
    AchievementGoodCharacter1 = 1, 
    AchievementGoodCharacter2 = 2,
    AchievementGoodCharacter3 = 3,
    AchievementGoodCharacter4 = 4, 
    AchievementGoodCharacter5 = 5, 
    AchievementGoodCharacter6 = 6, 
    AchievementGoodCharacter7 = 7, 
    AchievementGoodCharacter8 = 8, 
    AchievementGoodCharacter9 = 9, 
    AchievementGoodCharacter10 = 10,
    AchievementGoodCharacter11 = 11,
    AchievementGoodCharacter12 = 12,
    AchievementGoodCharacter13 = 13,
    AchievementGoodCharacter14 = 14,
    AchievementGoodCharacter15 = 15,
    AchievementGoodCharacter16 = 16,
    AchievementGoodCharacter17 = 17,
    //Evil Side
    AchievementEvilCharacter1 = 20,
    /// <summary>
    /// Each evil character value is its good counterpart plus 19, for example Character2 goes from
    /// 2 to 21.
    /// </summary>
    AchievementEvilCharacter2 = 21,
    AchievementEvilCharacter3 = 22,
    AchievementEvilCharacter4 = 23,
    AchievementEvilCharacter5 = 24,
    AchievementEvilCharacter6 = 25,
    AchievementEvilCharacter7 = 26,
    AchievementEvilCharacter8 = 27,
    AchievementEvilCharacter9 = 28,
    AchievementEvilCharacter10 = 29,
    AchievementEvilCharacter11 = 30,
    AchievementEvilCharacter12 = 31,
    AchievementEvilCharacter13 = 32,
    AchievementEvilCharacter14 = 33,
    AchievementEvilCharacter15 = 34,
    AchievementEvilCharacter16 = 35,
    AchievementEvilCharacter17 = 36,
    //Combine Level
    AchievementEvilTotalLevels = 40,
    /// <summary>
    /// In this pair the evil total comes first, the reverse of the character blocks.
    /// </summary>
    AchievementGoodTotalLevels = 41,
    
    AchievementBattles = 42,
    AchievementGold = 43,
    AchievementBossesKilled = 44,
    AchievementEnemiesKilled = 45,
    AchievementDistance = 46,

    //Evil Spells
    AchievementEvilSpell1 = 50,
    AchievementEvilSpell2 = 51,
    AchievementEvilSpell3 = 52,


    //Good Spells
    AchievementGoodSpell1 = 53,
    /// <summary>
    /// The spell values are contiguous: evil spells take 50–52 and good spells 53–55, with no gap
    /// between them.
    /// </summary>
    AchievementGoodSpell2 = 54,
    AchievementGoodSpell3 = 55,


    //Evil Bosses
    AchievementEvilLocationCurses = 61,
    AchievementEvilLocationPrison = 62,
    AchievementEvilLocationPits = 63,
    AchievementEvilLocationBattlefield = 64,
    AchievementEvilLocationCastle = 65,

    /// <summary>
    /// Each good location is ten above the evil location in the same position, for example Castle
    /// goes from 65 to 75.
    /// </summary>
    AchievementGoodLocationArmy = 71,
    AchievementGoodLocationPrison = 72,
    AchievementGoodLocationLab = 73,
    AchievementGoodLocationBattlefield = 74,
    AchievementGoodLocationCastle = 75,
}
