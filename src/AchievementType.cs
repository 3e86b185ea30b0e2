/// <summary>
/// Names eleven achievement kinds, from battles and bosses killed to gold, research and spells.
/// </summary>
public enum AchievementType
{
    AchievementBattles,
    AchievementBossesKilled,
    AchievementCharacterLevels,
    AchievementDistance,
    AchievementEnemiesKilled,
    AchievementEvilTotal,
    AchievementGold,
    AchievementGoodTotal,
    AchievementLocation,
    AchievementResearch,
    AchievementSpell
}
