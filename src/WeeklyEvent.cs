/*
 * Configuration for one weekly event: text, icons, a purchasable item, the sub amount threshold
 * and rewards in claim order. Reward lookups are checked against the claimed-reward counter kept
 * by the weekly event manager.
 */
using UnityEngine;

public class WeeklyEvent : GameClass
{
    public WeeklyEventType weeklyEventType;

    public string eventTitle;
    public string eventDesc;
    public string eventAmountForAction;
    public Reward[] eventRewards;
    public Sprite eventCurrencyIcon;

    public Sprite eventButton;

    public int subAmountToCheck;

    public IAPItem iapItem;

    public IAPItem GetIAPItem()
    {
        return iapItem;
    }

    public Reward GetEventRewardByNumber(int number)
    {
        // An index at or past the end of eventRewards returns null.
        if (number < eventRewards.Length)
            return eventRewards[number];
        return null;
    }

    public bool AllPrizesClaimed()
    {
        // The counter holds how many rewards have been claimed. With three rewards, a counter of 3
        // means all are claimed.
        if (GetWeeklyEventManager().GetWeeklyEventReward() >= eventRewards.Length)
            return true;
        return false;
    }
}
