/// <summary>
/// WeeklyEventManager saves the active event as this value, and an empty save reads as 0, the
/// first member.
/// </summary>
public enum WeeklyEventType
{
    Battles,
    BossKills,
    Distance
}
