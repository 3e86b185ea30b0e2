/// <summary>
/// None is 0 and means no seasonal event is running (GameManager.IsSeasonalEventActive).
/// </summary>
public enum SeasonalEvent
{
    None,
    Halloween,
    Christmas,
    Easter,
    Summer
}
