using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weekly event tab: the week's event, the tokens earned, the progress toward the next reward tier,
/// every tier with its token cost, and the time left until the next event. The claim button calls
/// WeeklyEventManager.ClaimReward and the video button AdvertManager.ShowVidForEventToken.
/// </summary>
public class EventUI : UITab
{
    public Text eventTitle;
    public Text eventDesc;
    public Text eventAmountForAction;
    public Text eventAmount;
    public Image eventCurrencyIcon;

    public ProgressBar progressBar;
    public Text progressText;

    public Text timeToNextEvent;
    public Text allPrizesClaimed;

    public Button claimButton;
    public Button videoButton;

    public RewardIcon[] rewardIcons;

    /// <summary>
    /// The tab is titled after the week's event, or tabName when no event is active.
    /// </summary>
    public override string GetTabName()
    {
        if (GetWeeklyEventManager().GetActiveWeeklyEvent() != null)
        {
            return GetWeeklyEventManager().GetActiveWeeklyEvent().eventTitle;
        }

        return tabName;
    }

    public override int GetMaxPageNumber()
    {
        return 0;
    }

    public override void UpdateTime()
    {
        timeToNextEvent.text = GetGameManager().ConvertIntToTime((int)GetWeeklyEventManager().TimeToNextUpdate().TotalSeconds, 20, false);
    }

    public override void UpdatePanel()
    {
        WeeklyEvent weeklyEvent = GetWeeklyEventManager().GetActiveWeeklyEvent();

        // With no active event the fields keep whatever they last showed.
        if (weeklyEvent == null)
        {
            return;
        }

        int tokens = GetWeeklyEventManager().GetWeeklyEventAmount();

        eventTitle.text = weeklyEvent.eventTitle;
        eventDesc.text = weeklyEvent.eventDesc;
        eventAmountForAction.text = weeklyEvent.eventAmountForAction;
        eventAmount.text = ConvertNumberToNiceNumber(tokens);
        eventCurrencyIcon.sprite = weeklyEvent.eventCurrencyIcon;

        // Icons beyond the tier count are hidden. Each icon's rewardNumber is its tier.
        for (int i = 0; i < rewardIcons.Length; i++)
        {
            Reward reward = weeklyEvent.GetEventRewardByNumber(i);
            if (reward != null)
            {
                rewardIcons[i].gameObject.SetActive(true);
                rewardIcons[i].UpdateRewardIcon(reward);
            }
            else
            {
                rewardIcons[i].gameObject.SetActive(false);
            }
        }

        // Tiers are claimed one after another, so the progress is toward the first unclaimed tier.
        if (weeklyEvent.AllPrizesClaimed())
        {
            allPrizesClaimed.gameObject.SetActive(true);
            claimButton.gameObject.SetActive(false);
            progressText.gameObject.SetActive(false);
            progressBar.UpdateProgressBar(1, 1);
        }
        else
        {
            Reward nextReward = weeklyEvent.GetEventRewardByNumber(GetWeeklyEventManager().GetWeeklyEventReward());

            allPrizesClaimed.gameObject.SetActive(false);
            claimButton.gameObject.SetActive(true);
            claimButton.interactable = nextReward.CanAfford();
            progressText.gameObject.SetActive(true);
            progressText.text = ConvertNumberToNiceNumber(tokens) + "/" + ConvertNumberToNiceNumber(nextReward.GetCost());
            progressBar.UpdateProgressBar(tokens, nextReward.GetCost());
        }

        videoButton.interactable = GetAdvertManager().IsAdReady();

        UpdateTime();
    }
}
