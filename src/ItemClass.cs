/// <summary>
/// Item kinds: None is 0 and the default, Potion is 1 and Trinket is 2.
/// </summary>
public enum ItemClass
{
    None,
    Potion,
    Trinket
}
