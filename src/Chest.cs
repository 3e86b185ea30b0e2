/*
 * A chest that can be bought and opened, whose state lives in save data under the chest ID plus
 * "Counter" (chests opened), "Amount" (chests held) and "IncreasedCost" (purchases counted for
 * rising prices). Buying checks the player's gems or seasonal currency against the current price,
 * adds one chest and may advance the price step. Opening spends one chest, picks a weighted random
 * reward from those still obtainable, grants it and advances the counter. Once the counter reaches
 * the milestone reward's cost, that reward can be claimed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Chest : GameClass 
{
    public ChestID chestID;

    // Chest Counter
    public Reward chestCounterReward;

    // Buy Chest
    public CostsType costType;
    public double costAmount;

    public bool increasedCost;
    /// <summary>
    /// Price for each purchase count, used when increasedCost is set; counts past the end reuse the
    /// last price.
    /// </summary>
    public double[] costAmountIncreased;

    // Display Info
    public string chestName;
    public string chestDesc;

    // Rewards
    public Reward[] rewards;

    public Sprite chestIcon;

    public void CheckCounterChestReward()
    {
        // The milestone reward is claimable only while it is still locked and the counter has
        // reached its cost; otherwise it is just shown.
        if (chestCounterReward.IsUnlocked() == false)
        {

            if (ChestCounterExceeded() == true)
            {
                GetUIManager().ShowNotification(NotificationType.ClaimReward, chestCounterReward);
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.ViewReward, chestCounterReward);
            }
        }
        else
        {
            GetUIManager().ShowNotification(NotificationType.ViewReward, chestCounterReward);
        }
    }

    public void ResetChest()
    {
        // Leaves the player one chest and sends rising prices back to the first step.
        SetChestAmount(1);
        SetChestIncreasedCostAmount(0);
    }

    public bool ChestCounterExceeded()
    {
        if(GetChestCounter() >= chestCounterReward.GetCost())
        {
            return true;
        }

        return false;
    }

    public int GetChestCounter()
    {
        return GetSaveManager().GetSaveData(chestID.ToString()+ "Counter");
    }

    public void SetChestCounter(int amount)
    {
        GetSaveManager().SaveData(chestID.ToString() + "Counter", amount);
    }

    public void AddChestCounter(int amount)
    {
        SetChestCounter(GetChestCounter() + amount);
    }

    public int GetChestAmount()
    {
        return GetSaveManager().GetSaveData(chestID.ToString() + "Amount");
    }

    public void SetChestAmount(int amount)
    {
        GetSaveManager().SaveData(chestID.ToString() + "Amount", amount);
    }

    public void AddChestAmount(int amount)
    {
        SetChestAmount(GetChestAmount() + amount);
    }

    public int GetChestIncreasedCostAmount()
    {
        return GetSaveManager().GetSaveData(chestID.ToString() + "IncreasedCost");
    }

    public void SetChestIncreasedCostAmount(int amount)
    {
        GetSaveManager().SaveData(chestID.ToString() + "IncreasedCost", amount);
    }

    public void OpenChest()
    {
        if (GetChestAmount() > 0)
        {
            // When no reward can be picked, no chest is spent.
            Reward newReward = GetRandomReward();
            if (newReward != null)
            {         
                AddChestAmount(-1);
                GetGameManager().OpenChest(newReward);
                newReward.GiveReward();
                AddChestCounter(1);
            }   
        }
        else
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Chests);
        }

        // Panels refresh in every case, including a failed open.
        GetUIManager().UpdatePanels();
    }

    public void BuyChest()
    {
        if (CanAfford() == false)
        {
            // Only gems and seasonal currency have a notification; other cost types return
            // silently.
            if(costType == CostsType.Gems)
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
            else if(costType == CostsType.SeasonalCurrency)
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.SeasonalCurrency);
            }

            return;
        }

        if(costType == CostsType.SeasonalCurrency)
        {
            // The double cost is truncated to an int before it is subtracted.
            GetGameManager().SetSeasonalCurrency(GetGameManager().GetSeasonalCurrency() - (int)GetCost());
        }


        // The purchase is counted after payment, so the next GetCost call returns the next price.
        if(increasedCost)
        {
            SetChestIncreasedCostAmount(GetChestIncreasedCostAmount() + 1);
        }

        AddChestAmount(1);

        GetUIManager().UpdatePanels();
    }

    public double GetCost()
    {
        if (increasedCost)
        {
            int index = GetChestIncreasedCostAmount();
            // Example: prices 10, 20 and 40 with five purchases give index 2 and a cost of 40.
            if(GetChestIncreasedCostAmount() >= costAmountIncreased.Length)
            {
                index = costAmountIncreased.Length - 1;
            }


            return costAmountIncreased[index];
        }
        else
        {
            return costAmount;
        }
    }

    public double GetCostPlayerAmount()
    {
        if(costType == CostsType.Gems)
        {
            return GetGameManager().GetGems();
        }
        else if(costType == CostsType.SeasonalCurrency)
        {
            return GetGameManager().GetSeasonalCurrency();
        }

        // Other cost types count as zero owned, so CanAfford then holds only for a cost of zero or
        // less.
        return 0;
    }

    public bool CanAfford()
    {
        if(GetCostPlayerAmount() >= GetCost())
        {
            return true;
        }

        return false;
    }

    public string GetCostAsText()
    {
        // Shown as owned over cost, such as 30/40.
        return ConvertNumberToNiceNumber(GetCostPlayerAmount()) + "/" + ConvertNumberToNiceNumber(GetCost());
    }

    public Reward GetRandomReward()
    {
        int rarityTotal = 0;
        int chosenRarity = 0;
        int rarityCheckCounter = 0;

        List<Reward> possibleRewards = new List<Reward>();
    
        /*
            Can only get items and skins if you don't have them yet
            Everything else is random

            loop through and add possible rewards
            loop through and find the total rarity value of the possible rewards
            pick out a value between 0 and rarity total
            Loop through until the value is found     
        */

        for(int i = 0; i < rewards.Length; i++)
        {
            // Items and skins already unlocked are left out so they cannot be drawn twice; all
            // other rewards stay in.
            if (rewards[i].rewardType == RewardType.Item)
            {
                if (rewards[i].rewardItem.IsUnlocked(rewards[i].IsItemSideEvil()) == false)
                {
                    possibleRewards.Add(rewards[i]);
                }
            }
            else if(rewards[i].rewardType == RewardType.Skin)
            {
                if(rewards[i].rewardPlayerEntity.IsAltSkinUnlocked(rewards[i].rewardAltSkinNumber) == false)
                {
                    possibleRewards.Add(rewards[i]);
                }
            }
            else
            {
                possibleRewards.Add(rewards[i]);
            }
        }

        for (int i = 0; i < possibleRewards.Count; i++)
        {
            rarityTotal += possibleRewards[i].rarityValue;
        }

        // Weighted pick: with rarities 70, 25 and 5 the draw is 0 to 99. A draw of 80 passes the
        // running total of 70 and stops at 95 on the second reward.
        chosenRarity = UnityEngine.Random.Range(0, rarityTotal);

        for (int i = 0; i < possibleRewards.Count; i++)
        {
            rarityCheckCounter += possibleRewards[i].rarityValue;
            if (rarityCheckCounter > chosenRarity)
            {
                return possibleRewards[i];
            }
        }
        
        // Reached when nothing is obtainable or all weights are zero, since Random.Range(0, 0)
        // returns 0 and no running total exceeds it.
        return null;
    }
}
