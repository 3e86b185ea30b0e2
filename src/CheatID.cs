/// <summary>
/// Names eight cheats, such as big heads, tiny and upside down.
/// </summary>
public enum CheatID
{
    CheatBigHead,
    CheatCheekyMode,
    CheatCrown,
    CheatFurries,
    CheatSheep,
    CheatStarwars,
    CheatTiny,
    CheatUpsideDown
}
