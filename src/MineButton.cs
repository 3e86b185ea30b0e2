/*
 * Drives one mine button, the gem mine or the gold mine depending on gemMine. Pressing it collects
 * that mine's shipment, and the button shows either a countdown or "Collect". The description
 * shows the shipment interval, which halves once the EvilPitsMineSpeed research is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
public class MineButton : GameClass
{
    public bool gemMine;
    public Text mineDesc;
    public Text mineTime;
    public Text mineQuantity;
    public Button mineButton;
    /// <summary>
    /// Collects from the selected mine, then refreshes the open panel so the button state and timer
    /// update.
    /// </summary>
    public void PressButton()
    {
        if (gemMine)
        {
            GetResearchManager().CollectGemMine();
        }
        else
        {
            GetResearchManager().CollectGoldMine();
        }
        GetUIManager().coreUI.UpdatePanel();
    }
    /// <summary>
    /// Skips the update while the button is inactive; a time of zero or less shows "Collect".
    /// </summary>
    public void UpdateTime()
    {
        if(isActiveAndEnabled)
        {
            if (gemMine)
            {
                if (GetResearchManager().GetGemMineTime() <= 0)
                {
                    mineTime.text ="Collect";
                }
                else
                {
                    mineTime.text = GetGameManager().ConvertIntToTime(GetResearchManager().GetGemMineTime(),20);
                }
            }
            else
            {
                if (GetResearchManager().GetGoldMineTime() <= 0)
                {
                    mineTime.text = "Collect";
                }
                else
                {
                    mineTime.text = GetGameManager().ConvertIntToTime(GetResearchManager().GetGoldMineTime(),20);
                }
            }
        }
    }
    /// <summary>
    /// The button is interactable only once the mine's timer is at or below zero. The interval text
    /// is 24h or 12h for gems and 12h or 6h for gold, with the same research halving both. The size
    /// tag renders the "h" smaller. Gem quantity is fixed text "10"; gold quantity comes from
    /// GetGoldForMine.
    /// </summary>
    public void UpdateButton()
    {
        if (gemMine)
        {
            string timeString = "24<size=25>h</size>";
            if(GetResearchManager().FindResearchByID(ResearchID.EvilPitsMineSpeed).IsUnlocked())
            {
                timeString = "12<size=25>h</size>";
            }
            mineDesc.text = "Gain a gem shipment every "+timeString+".";
            if (GetResearchManager().GetGemMineTime() <= 0)
            {
                mineButton.interactable = true;
            }
            else
            {
                mineButton.interactable = false;
            }
            mineQuantity.text = "10";
        }
        else
        {
            string timeString = "12<size=25>h</size>";
            if (GetResearchManager().FindResearchByID(ResearchID.EvilPitsMineSpeed).IsUnlocked())
            {
                timeString = "6<size=25>h</size>";
            }
            mineDesc.text = "Gain a gold shipment every " + timeString + ".";
            if (GetResearchManager().GetGoldMineTime() <= 0)
            {
                mineButton.interactable = true;
            }
            else
            {
                mineButton.interactable = false;
            }
            mineQuantity.text = ConvertNumberToNiceNumber(GetGameManager().GetGoldForMine());
        }
    }
    /// <summary>
    /// Sets which mine this button represents, then rebuilds its text and interactable state.
    /// </summary>
    public void Initialize(bool state)
    {
        gemMine = state;
        UpdateButton();
    }
}
