/// <summary>
/// Three item grades; Common is 0, so an unset rarity reads Common.
/// </summary>
public enum ItemRarity
{
    Common,
    Rare,
    Epic
}
