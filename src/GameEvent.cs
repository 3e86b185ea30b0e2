/// <summary>
/// An enemy slot that is an event rather than a fight, such as the quest giver.
/// </summary>
public class GameEvent : EnemyEntity
{
    public override bool IsGameEvent()
    {
        return true;
    }
}
