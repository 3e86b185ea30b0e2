/*
 * Represents one purchasable cheat whose unlocked and active states are stored through the save
 * manager, under keys built from its ID. Unlock spends gems when enough are held and otherwise
 * shows a not-enough-currency notice. Toggle flips the active flag and reapplies the camera and
 * entity effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cheat : GameClass
{
    public CheatID cheatID;
    
    public string itemName;
    public Skeleton skeleton;
    public int itemCost;
    public string desc;

    public double[] effectValue;

    public string GetDesc()
    {
        return desc;
    }
    public string GetName()
    {
        return itemName;
    }
    public int GetCost()
    {
        return itemCost;
    }
    public Skeleton GetSkeleton()
    {
        return skeleton;
    }

    public bool IsUnlocked()
    {
        // The key is the CheatID name plus "Unlocked"; any stored value other than 1 reads as
        // locked.
        if (GetSaveManager().GetSaveData(cheatID + "Unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public void Unlock()
    {
        if (GetGameManager().GetGems() >= itemCost)
        {
            GetGameManager().AddGems(-itemCost);
            GetSaveManager().SaveData(cheatID + "Unlocked", 1);
        }
        else
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
        }
    }

    public bool IsCheatActive()
    {
        if (GetSaveManager().GetSaveData(cheatID + "Active") == 1)
        {
            return true;
        }
        return false;
    }

    public void Toggle()
    {
        if (IsCheatActive())
        {
            GetSaveManager().SaveData(cheatID + "Active", 0);
        }
        else
        {
            GetSaveManager().SaveData(cheatID + "Active", 1);
        }
        // Reapplies the effects right away so the new state shows without waiting for another
        // refresh.
        GetCameraManager().UpdateCamera();
        GetEntityManager().ApplyCheats();
    }
}
