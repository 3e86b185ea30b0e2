/// <summary>
/// Advert kinds, where None = 0 is the default when none is set.
/// </summary>
public enum AdvertID
{
    None = 0,
    Normal = 1,
    DPSBoost = 2,
    GoldBoost = 3,
    DoubleGold = 4,
    EventToken = 5,
}
