/*
 * Fills one shop slot from the item manager's reward of the day and lets the player claim it.
 * Initialize picks the reward, chooses between a cost panel and a Bought or Owned label, fills the
 * icon and texts, and shows or hides the slot. UpdateButton, which Initialize also calls, only
 * rewrites the Good, Evil or Both tag, so it can be run again when the mode changes. PressButton
 * passes the stored reward to the claim notification, so it depends on Initialize having run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : GameClass
{
  /// <summary>
  /// Set only by Initialize; it is null when the item manager has no reward, and in that case the
  /// slot is hidden.
  /// </summary>
  public Reward activeReward;
  public Image spellIcon;
  public Text itemName;
  public Text itemDesc;
  public Text itemRarity;
  public Text itemActiveText;
  public Text itemCost;
  public Transform costHolder;
  public Text boughtText;

  public void PressButton()
  {
    GetUIManager().ShowNotification(NotificationType.ClaimReward, activeReward);
  }

  public void UpdateButton()
  {
    if (activeReward != null)
    {
      Item displayItem = activeReward.rewardItem;
      if (displayItem != null)
      {
        // An item that affects both modes says so; otherwise the tag follows the current mode, not
        // anything on the item.
        if (displayItem.affectsBoth)
        {
          itemActiveText.text = "Both";
        }
        else if (InVillainMode())
        {
          itemActiveText.text = "Evil";
        }
        else
        {
          itemActiveText.text = "Good";
        }
      }
    }
  }

  public void Initialize(bool potion)
  {
    activeReward = GetItemManager().GetRewardOfTheDay(potion);
    if (activeReward != null)
    {
      Item displayItem = activeReward.rewardItem;
      if (displayItem != null)
      {
        // Potions ask the manager with true and other items with false, so each kind keeps its own
        // bought state.
        if (displayItem.itemClass == ItemClass.Potion)
        {
          if (GetItemManager().ItemOfTheDayBought(true))
          {
            costHolder.gameObject.SetActive(false);
            boughtText.gameObject.SetActive(true);
          }
          else
          {
            costHolder.gameObject.SetActive(true);
            boughtText.gameObject.SetActive(false);
          }
        }
        else
        {
          if (GetItemManager().ItemOfTheDayBought(false))
          {
            costHolder.gameObject.SetActive(false);
            boughtText.text = "Bought";
            boughtText.gameObject.SetActive(true);
          }
          else if (displayItem.IsUnlocked(InVillainMode()))
          {
            costHolder.gameObject.SetActive(false);
            boughtText.gameObject.SetActive(true);
            boughtText.text = "Owned";
          }
          else
          {
            costHolder.gameObject.SetActive(true);
            boughtText.gameObject.SetActive(false);
          }
        }

        spellIcon.sprite = displayItem.itemIcon;
        itemName.text = displayItem.itemName;
        itemDesc.text = displayItem.GetDesc();
        itemRarity.text = displayItem.GetRarityText();
        UpdateButton();
        gameObject.SetActive(true);
        itemCost.text = ConvertNumberToNiceNumber(activeReward.GetCost());
      }
    }
    else
    {
      gameObject.SetActive(false);
    }
  }
}
