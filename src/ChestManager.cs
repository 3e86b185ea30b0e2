/*
 * Routes chest actions to the chest for the current location. Only the two seasonal locations have
 * one, so elsewhere GetActiveChest returns null and the open, buy and reward-check calls do
 * nothing.
 */
using UnityEngine;

public class ChestManager : GameClass
{
    public Chest seasonalChest;
    
    public Chest GetSeasonalChest()
    {
        return seasonalChest;
    }

    public void CheckCounterChestReward()
    {
        Chest chest = GetActiveChest();
        if (chest != null)
        {
            chest.CheckCounterChestReward();
        }
    }

    // Based on active location, seasonal chest
    public Chest GetActiveChest()
    {
        if(GetLocation().locationID == LocationID.EvilSeasonal || GetLocation().locationID == LocationID.GoodSeasonal)
        {
            return seasonalChest;
        }

        return null;
    }

    public void OpenChest()
    {
        Chest chest = GetActiveChest();
        if(chest != null)
        {
            chest.OpenChest();
        }
    }

    public void BuyChest()
    {
        Chest chest = GetActiveChest();
        if (chest != null)
        {
            chest.BuyChest();
        }
    }

}
