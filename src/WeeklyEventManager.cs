/*
 * Runs a rotating weekly event whose state lives in save data: the active event type, the week it
 * started, progress, a partial sub amount and a claimed-reward counter. Initialize calls
 * CheckToStartNewEvent. When the current UTC week number differs from the saved one, that selects
 * weeklyEvents[week % count], zeroes all progress and raises the panel flag. UpdateEvent collects
 * sub amounts and turns a crossed threshold into whole event currency through
 * IncreaseWeeklyEventAmount. GetActiveWeeklyEvent returns null when the saved type matches no
 * configured event.
 */
using System;
using System.Globalization;
using UnityEngine;

public class WeeklyEventManager : GameClass
{
    public WeeklyEvent[] weeklyEvents;

    /// <summary>
    /// Initialize and CreateNewEvent set this flag, ShowEventPanel clears it, and
    /// ShouldShowEventPanel reports it.
    /// </summary>
    bool shownEventPanel = false;

    public bool ShouldShowEventPanel()
    {
        return shownEventPanel;
    }

    public void ShowEventPanel()
    {
        shownEventPanel = false;
    }

    public Sprite GetWeeklyEventCurrencyIcon()
    {
        return GetActiveWeeklyEvent().eventCurrencyIcon;
    }

    public Sprite GetWeeklyEventButton()
    {
        return GetActiveWeeklyEvent().eventButton;
    }

    public WeeklyEvent GetActiveWeeklyEvent()
    {
        // The saved type is read on every iteration, and the first event whose type matches it is
        // returned.
        for (int x = 0; x < weeklyEvents.Length; x++)
        {
            if (GetSaveManager().GetSaveData("StoredWeeklyEvent") == (int)weeklyEvents[x].weeklyEventType)
            {
                return weeklyEvents[x];
            }
        }

        return null;
    }

    public void SaveSubAmount(double amount)
    {
        GetSaveManager().SaveDataDouble("WeeklyEventSub", amount);
    }

    public double GetSubAmount()
    {
        return GetSaveManager().GetSaveDataDouble("WeeklyEventSub");
    }

    public void SaveWeeklyEventAmount(int amount)
    {
        GetSaveManager().SaveData("WeeklyEventCurrent", amount);
    }

    public int GetWeeklyEventAmount()
    {
        return GetSaveManager().GetSaveData("WeeklyEventCurrent");
    }

    public void SaveWeeklyEventReward(int amount)
    {
        GetSaveManager().SaveData("WeeklyEventReward", amount);
    }

    public int GetWeeklyEventReward()
    {
        return GetSaveManager().GetSaveData("WeeklyEventReward");
    }



    public void BuyWeeklyEventPackage()
    {
        GetActiveWeeklyEvent().iapItem.ClaimReward();
    }

    public void UpdateEvent(double subAmount, int amount, WeeklyEventType eventTypeToCheck)
    {
        // This path also requires CanPlayerPlayEvents; IncreaseWeeklyEventAmount does not check
        // it.
        if (GetActiveWeeklyEvent() != null && GetGameManager().CanPlayerPlayEvents())
        {
            if (eventTypeToCheck == GetActiveWeeklyEvent().weeklyEventType)
            {
                // For example, with a threshold of 100, a saved 80 plus 30 gives 110. That resets
                // the sub amount to 0 and adds amount once, so the 10 of excess is dropped. One
                // call never adds amount more than once.
                SaveSubAmount(subAmount + GetSubAmount());

                var weeklyEvent = GetActiveWeeklyEvent();

                if (GetSubAmount() >= weeklyEvent.subAmountToCheck)
                {
                    SaveSubAmount(0);
                    IncreaseWeeklyEventAmount(amount, eventTypeToCheck);
                }
            }
        }
    }

    public void IncreaseWeeklyEventAmount(int amount, WeeklyEventType eventTypeToCheck)
    {
        if (GetActiveWeeklyEvent() != null)
        {
            if (eventTypeToCheck == GetActiveWeeklyEvent().weeklyEventType)
            {
                SaveWeeklyEventAmount(GetWeeklyEventAmount() + amount);
                GetGameManager().UpdateCurrency();
            }
        }
    }

    /// <summary>
    /// Skips the active-event and type checks and does not call UpdateCurrency.
    /// </summary>
    public void IncreaseWeeklyEventNoCheck(int amount)
    {
        SaveWeeklyEventAmount(GetWeeklyEventAmount() + amount);
    }

    public bool IsEventRewardClaimed(int number)
    {
        // Reward number n counts as claimed once the counter exceeds it. With a counter of 2,
        // rewards 0 and 1 are claimed.
        if (GetWeeklyEventReward() > number)
            return true;
        return false;
    }

    public void ClaimReward()
    {
        // The counter doubles as the index of the next unclaimed reward. Past the last reward, the
        // lookup returns null.
        var reward = GetActiveWeeklyEvent().GetEventRewardByNumber(GetWeeklyEventReward());

        if (reward)
        {
            // Only shows the notification; this method does not advance the claimed counter.
            GetUIManager().ShowNotification(NotificationType.ClaimReward, reward);

        }
            

    }

    public void Initialize()
    {
        CheckToStartNewEvent();

        shownEventPanel = true;
    }

    public void CheckToStartNewEvent()
    {
        var doStartNewEvent = CheckForNewEvent();

        if (doStartNewEvent)
            CreateNewEvent();
    }

    public bool CheckForNewEvent()
    {
        // first time event play, start
        if (GetSaveManager().GetSaveData("LastWeeklyEvent") != GetWeekNum())
            return true;

        return false;
    }

    public void CreateNewEvent()
    {
        // Load New Event
        int newEventNumber = GetWeekNum() % weeklyEvents.Length;

        // Save as new current event
        GetSaveManager().SaveData("StoredWeeklyEvent", (int)weeklyEvents[newEventNumber].weeklyEventType);

        // Save that you had updated to this weeks event.
        GetSaveManager().SaveData("LastWeeklyEvent", GetWeekNum());
        
        // Progress is zeroed so that nothing carries over from the previous event.
        SaveWeeklyEventReward(0);
        SaveWeeklyEventAmount(0);

        SaveSubAmount(0);

        shownEventPanel = true;
    }

    private int GetWeekNum()
    {
        Calendar myCal = CultureInfo.InvariantCulture.Calendar;

        DateTime myDT = DateTime.UtcNow;

        // Uses FirstFullWeek with Wednesday as the first day, so the number changes each Wednesday
        // (UTC). Days before the year's first full week count as the previous year's last week.
        // With four events, week 10 selects index 2.
        return myCal.GetWeekOfYear(myDT, CalendarWeekRule.FirstFullWeek, DayOfWeek.Wednesday);
    }

    private DateTime DateOfNextUpdate()
    {
        int dayOfWeek = (int)DateTime.UtcNow.DayOfWeek;
        int targetDay = (int)DayOfWeek.Wednesday;

        // On a Wednesday the next update is a full week away. From Monday (1) it is 2 days away;
        // from Thursday (4) it is 3 + 7 − 4 = 6 days away.
        if (targetDay <= dayOfWeek)
            targetDay += 7;

        return DateTime.UtcNow.Date.AddDays(targetDay - dayOfWeek);
    }

    public TimeSpan TimeToNextUpdate()
    {
        var time = DateOfNextUpdate();

        // The target is midnight UTC of that Wednesday, at least one day after today's date, so
        // the span is positive.
        return time - DateTime.UtcNow;
    }
}
