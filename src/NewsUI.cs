using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The news panel: shown at start when a new weekly event has begun, and on arriving at the event
/// location while its news is unseen. It tells the week's event and how long it runs.
/// </summary>
public class NewsUI : UIMaster
{
    public Expandable expandable;
    public Text eventTitle;
    public Text eventDesc;
    public Text eventTime;
    public Image eventIcon;

    /// <summary>
    /// The event shown is the one just started, since the event manager starts it before the news
    /// is shown.
    /// </summary>
    public override void UpdatePanel()
    {
        WeeklyEvent weeklyEvent = GetWeeklyEventManager().GetActiveWeeklyEvent();

        eventTitle.text = weeklyEvent.eventTitle;
        eventDesc.text = weeklyEvent.eventDesc;
        eventIcon.sprite = weeklyEvent.eventButton;
        eventTime.text = "Ends in " + GetGameManager().ConvertIntToTime((int)GetWeeklyEventManager().TimeToNextUpdate().TotalSeconds, 20, false);
    }

    /// <summary>
    /// Closing returns to the core UI, where the game shows any message still waiting.
    /// </summary>
    public void ReturnToGame()
    {
        GetUIManager().ShowCoreUI();
    }
}
