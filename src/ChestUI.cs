/*
 * Shows the active chest's price as owned over cost, the number held, its icon and its reward
 * icons. The tab is named after the chest, or "Chest" when none is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestUI : UITab
{
    public RewardIcon[] rewardIcons;

    public Image costIcon;
    public Text costAmount;

    public Text chestAmount;

    public Image chestIcon;

    public override string GetTabName()
    {
        if (GetChestManager().GetActiveChest() != null)
        {
            return GetChestManager().GetActiveChest().chestName;
        }

        return "Chest";
    }

    public override void UpdatePanel()
    {
        Chest chest = GetChestManager().GetActiveChest();

        // With no active chest the panel keeps its previous contents.
        if (chest == null)
        {
            return;
        }

        costIcon.sprite = GetUIManager().GetCostIcon(chest.costType);
        costAmount.text = chest.GetCostAsText();

        chestAmount.text = ConvertNumberToNiceNumber(chest.GetChestAmount());

        chestIcon.sprite = chest.chestIcon;

        if(chest != null)
        {
            // The chest needs at least as many rewards as there are icons.
            for (int i = 0; i < rewardIcons.Length; i++)
            {
                rewardIcons[i].UpdateRewardIcon(chest.rewards[i]);
            }
        }

    }
}
