/// <summary>
/// None is 0, the default, so a reward left unset reads as None.
/// </summary>
public enum RewardType
{
    None,
    Gem,
    Gold,
    Heart,
    Skull,
    Skin,
    NewCharacter,
    Item,
    EventTokens,
    Chest
}
