/*
 * Holds one perk's data and its unlock state, which is kept as a 0/1 save value for each side.
 * GetBonusAmount yields effectValue only once the perk is unlocked. Unlock also resumes the run by
 * killing the current enemy, clearing both offer slots and recalculating bonuses.
 */
using UnityEngine;

public class Perk : GameClass
{
    public PerkID perkID;
    public string perkName;
    public string perkDesc;
    public Sprite perkIcon;
    public BonusID bonusID;
    public double effectValue;

    public double GetEffectValue()
    {
        return effectValue;
    }

    public bool IsUnlocked(bool evil)
    {
        string side = "Good";

        if (evil)
        {
            side = "Evil";
        }

        // The key joins the perk id's name, "Unlocked" and the side, so evil keys end in
        // "UnlockedEvil". Any stored value other than 1 counts as locked.
        if (GetSaveManager().GetSaveData(perkID.ToString() + "Unlocked" + side) == 1)
        {
            return true;
        }

        return false;
    }

    public void ReLock(bool evil)
    {
        string side = "Good";

        if (evil)
        {
            side = "Evil";
        }

        GetSaveManager().SaveData(perkID.ToString() + "Unlocked" + side, 0);
    }

    public void Unlock(bool evil)
    {
        // Outside the main location the call does nothing and saves nothing.
        if (IsMainLocation())
        {
            string side = "Good";

            if (evil)
            {
                side = "Evil";
            }

            GetSaveManager().SaveData(perkID.ToString() + "Unlocked" + side, 1);
            GetUIManager().ShowCoreUI();

            GetLevelManager().StartMoving();
            GetEntityManager().GetFirstActiveEnemy().SetDead();

            // Sets both offer slots of the current side to None.
            GetPerkManager().SaveProposedPerk(PerkID.None, 1);
            GetPerkManager().SaveProposedPerk(PerkID.None, 2);

            // Bonuses are recalculated after the unlock is saved, so the new perk counts, and before the
            // mascot is placed, which reads them.
            GetLevelManager().CalculateBonuses();

            GetEntityManager().PositionMascot(InVillainMode());
        }
    }

    public string GetDesc()
    {
        return perkDesc;
    }

    public double GetBonusAmount(bool evil)
    {
        if (IsUnlocked(evil))
        {
            return effectValue;
        }

        return 0;
    }
}
