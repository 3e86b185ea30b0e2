/// <summary>
/// Three kinds of item; Active is 0, so an unset type reads Active.
/// </summary>
public enum ItemType
{
    Active,
    Consumable,
    Passive
}
