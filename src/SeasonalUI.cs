/*
 * Pages through seasonalRewards two at a time, refilling both buttons when the page changes and
 * redrawing them on panel updates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SeasonalUI : UITab
{
    public Reward[] seasonalRewards;
    public SeasonalRewardButton seasonalRewardButton1;
    public SeasonalRewardButton seasonalRewardButton2;

    public override int GetMaxPageNumber()
    {
        return 2;
    }

    public override void SetButtons()
    {
        // Page p shows entries 2p and 2p+1, so page 1 shows entries 2 and 3.
        seasonalRewardButton1.Initialize(seasonalRewards[pageNumber * 2]);
        seasonalRewardButton2.Initialize(seasonalRewards[(pageNumber * 2) + 1]);
    }

    public override void UpdatePanel()
    {
        seasonalRewardButton1.UpdateButton();
        seasonalRewardButton2.UpdateButton();
    }
}
