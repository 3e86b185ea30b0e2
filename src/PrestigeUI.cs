/*
 * Fills the prestige tab with the level, bonuses, battle distance and the next victory item the
 * player can claim. Values come from the game and item managers each time the tab refreshes;
 * SetButtons simply redraws. When no next item exists, the item area shows placeholder text and
 * the claim button stays disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeUI : UITab
{
    public UICharacterIcon characterIcon;
    public Text victoryCount;
    public Text goldBonus;
    public Text dpsBonus;
    public Text levelText;
    public Text battleDistance;

    public Image itemIcon;
    public Text itemName;
    public Text itemDesc;
    public Text itemRarity;
    public Text itemType;

    public Button itemButton;
    public Button resetButton;

    public override void SetButtons()
    {
        UpdatePanel();
    }

    public override void UpdatePanel()
    {
        // The reset button is disabled only while the battle distance is exactly 300.
        if (GetGameManager().GetBattleDistance()==300)
        {
            resetButton.interactable = false;
        }
        else
        {
            resetButton.interactable = true;
        }

        battleDistance.text = GetGameManager().GetBattleDistance().ToString("N0") + " <size=30>steps</size>";

        levelText.text = "<size=40>lvl</size> " + GetGameManager().GetPrestigelevel().ToString("N0");

        // The gold bonus is stored as a multiplier (1.25 shows "+25%"), while the DPS bonus is
        // stored as a fraction (0.4 shows "+40%").
        goldBonus.text ="+" + ((GetGameManager().GetPrestigeGoldBonus()*100d)-100d).ToString("N0")+"%";
        dpsBonus.text = "+" + (GetGameManager().GetPrestigeDPSBonus()*100d).ToString("N0") + "%";

        characterIcon.SetImage(GetEntityManager().GetFirstPlayerSkeleton(InVillainMode()));

        Item nextItem = GetItemManager().GetNextPrestigeItem();

        // The button is disabled by default and enabled only when a next item exists and its
        // reward can be afforded.
        itemButton.interactable = false;
        if (nextItem!=null)
        {
            // Shows victories against the reward's cost, for example "12/20".
            victoryCount.text = GetGameManager().GetVictoryCount(InVillainMode()).ToString("N0") + "/" + GetItemManager().FindRewardById(nextItem.itemID).GetCost();

            itemIcon.sprite = nextItem.itemIcon;
            itemName.text = nextItem.itemName;
            itemDesc.text = nextItem.GetDesc();
            itemButton.interactable = GetItemManager().FindRewardById(nextItem.itemID).CanAfford();
            itemRarity.text = nextItem.GetRarityText();
            itemType.text = nextItem.GetActiveText();
        }
        else
        {
            itemIcon.sprite = GetUIManager().questionMark;
            itemName.text = "Coming Soon...";
            itemDesc.text = "You've unlocked all victory items for now...";
            victoryCount.text = GetGameManager().GetVictoryCount(InVillainMode()).ToString("N0");
            itemRarity.text = "All unlocked";
            itemType.text = string.Empty;
        }
    }
}
