/// <summary>
/// Names chest kinds; the seasonal chest is the only one.
/// </summary>
public enum ChestID
{
    SeasonalChest
}
