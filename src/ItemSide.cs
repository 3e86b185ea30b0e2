/// <summary>
/// Which army an item is for; Good is 0, the default.
/// </summary>
public enum ItemSide
{
    Good,
    Evil,
    Both
}
