/*
 * Chooses and stores perk offers and feeds unlocked perks into the level bonuses. Perks come from
 * a shared array plus a good or evil array. CreateRandomList shuffles the still-locked ones for
 * the current side, and GetPerk stores the first two as offers 1 and 2 under side-specific keys.
 * RefreshPerks, also reached through a 15-gem purchase, clears those offers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerkManager : GameClass
{
    public Perk[] perks;
    public Perk[] perksEvil;
    public Perk[] perksGood;

    public Perk[] allPerks;

    public void CalculateBonuses(bool evil)
    {
        // Adds the side's own perks first, then the shared perks, to the level bonuses; locked
        // perks pass 0.
        Perk[] specificPerks = perksGood;

        if (evil)
        {
            specificPerks = perksEvil;
        }

        CalculateBonus(specificPerks, evil);
        CalculateBonus(perks, evil);
    }

    public void CalculateBonus(Perk[] perkToCheck, bool evil)
    {
        for (int i = 0; i < perkToCheck.Length; i++)
        {
            GetLevelManager().IncreaseBonusAmount(perkToCheck[i].bonusID, perkToCheck[i].GetBonusAmount(evil), evil);
        }
    }

    public void Initialize()
    {
    }


    public void Reset()
    {
        // Relocks every perk on both sides but clears only the current side's offer slots, because
        // SaveProposedPerk picks its keys from the current mode.
        for (int i = 0; i < allPerks.Length; i++)
        {
            allPerks[i].ReLock(true);
            allPerks[i].ReLock(false);
        }

        SaveProposedPerk(PerkID.None, 1);
        SaveProposedPerk(PerkID.None, 2);
    }

    public int GetPerkCount()
    {
        // Builds a full shuffled list only to count the perks still locked for the current side.
        List<Perk> perkList = CreateRandomList();

        return perkList.Count;
    }

    public Perk FindPerkByID(PerkID newPerkID)
    {
        // A linear search that returns the first perk in allPerks with the id, or null.
        for (int i = 0; i < allPerks.Length; i++)
        {
            if (allPerks[i].perkID == newPerkID)
            {
                return allPerks[i];
            }
        }

        return null;
    }

    public Perk GetPerk(int number)
    {
        // A stored 0 in either slot means no offer, so both slots are refilled from the first two
        // entries of a single shuffle.
        if (GetProposedPerk(1) == 0 || GetProposedPerk(2) == 0)
        {
            List<Perk> perkList = CreateRandomList();
            SaveProposedPerk(perkList[0].perkID, 1);
            SaveProposedPerk(perkList[1].perkID, 2);
        }

        return FindPerkByID((PerkID)GetProposedPerk(number));
    }

    public void SaveProposedPerk(PerkID newPerkID, int number)
    {
        string side = "Good";

        if (InVillainMode())
        {
            side = "Evil";
        }

        // Keys look like "GoodProposedPerk1" or "EvilProposedPerk2", and the value is the perk id
        // cast to int.
        GetSaveManager().SaveData(side + "ProposedPerk" + number, (int)newPerkID);
    }

    public int GetProposedPerk(int number)
    {
        string side = "Good";

        if (InVillainMode())
        {
            side = "Evil";
        }

        return GetSaveManager().GetSaveData(side + "ProposedPerk" + number);
    }

    public void RefreshPerks()
    {
        SaveProposedPerk(PerkID.None, 1);
        SaveProposedPerk(PerkID.None, 2);

        // Updates the perk panel after clearing, so its buttons reload their offers through
        // GetPerk.
        GetUIManager().perkUI.UpdatePanel();
    }

    public void StartRefresh()
    {
        GetUIManager().ShowNotification(NotificationType.RefreshPerks);
    }

    public void ConfirmRefreshPerk()
    {
        // With 20 gems, 15 are spent and the offers refresh, leaving 5; with 10 gems only the
        // not-enough-currency notice shows.
        if (GetGameManager().GetGems() >= 15)
        {
            GetGameManager().AddGems(-15);
            RefreshPerks();
        }
        else
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
        }
    }

    public List<Perk> CreateRandomList()
    {
        List<Perk> perkList = new List<Perk>();

        for (int i = 0; i < perks.Length; i++)
        {
            if (!perks[i].IsUnlocked(InVillainMode()))
            {
                perkList.Add(perks[i]);
            }
        }

        if (InVillainMode())
        {
            for (int i = 0; i < perksEvil.Length; i++)
            {
                if (!perksEvil[i].IsUnlocked(InVillainMode()))
                {
                    perkList.Add(perksEvil[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < perksGood.Length; i++)
            {
                if (!perksGood[i].IsUnlocked(InVillainMode()))
                {
                    perkList.Add(perksGood[i]);
                }
            }
        }


        // A Fisher-Yates shuffle: position i swaps with a random index from i to the end, since
        // Random.Range's int maximum is exclusive, so every order is equally likely.
        for (int i = 0; i < perkList.Count; i++)
        {
            var tmp = perkList[i];
            var swapIndex = Random.Range(i, perkList.Count);
            perkList[i] = perkList[swapIndex];
            perkList[swapIndex] = tmp;
        }

        return perkList;
    }
}
