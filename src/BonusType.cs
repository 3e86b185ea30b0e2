/// <summary>
/// Chooses between the good army, the evil army or both armies.
/// </summary>
public enum BonusType
{
    GoodArmy,
    EvilArmy,
    BothArmies
}
