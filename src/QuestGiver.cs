/// <summary>
/// On entering range, assigns a random quest for the current side, notifies, then stops.
/// </summary>
public class QuestGiver : GameEvent
{
	public override void InRange()
	{
		this.GetQuestManager().SetRandomQuest(this.InVillainMode());
		this.GetUIManager().ShowNotification(NotificationType.Quest);
		this.Stopped();
	}
}
