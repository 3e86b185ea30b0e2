/*
 * Owns the research data and the timers around it. Initialize joins the six good and evil arrays
 * into allResearch and starts self-restarting coroutines: one ticks every research timer each
 * second, one ticks the two mine timers kept in SaveManager, and four fire helper projectiles at
 * the first enemy. Page lookups choose the good or evil array of the current location according to
 * villain mode. The upgradeResearchOrSpell event tells listeners such as
 * ResearchCharacterController to refresh after a change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResearchManager : GameClass
{
    public delegate void UpgradeResearchOrSpellNow();
    public event UpgradeResearchOrSpellNow upgradeResearchOrSpell;
    /// <summary>
    /// Filled only by Initialize, in the order of the arrays below; FindResearchByID and the timer
    /// loops read it.
    /// </summary>
    public List<Research> allResearch = new List<Research>();
    public Research[] homeGood;
    public Research[] homeEvil;
    public Research[] armyGood;
    public Research[] cursesEvil;
    public Research[] labGood;
    public Research[] pitsEvil;
    public Projectile fireArrows;
    public Projectile arrows;
    public Projectile rocks;
    public Projectile potion;
    public Projectile cannonball;

    /// <summary>
    /// Costs one gem plus one more for each full 180 of remaining time after the first: 0 or 1 left
    /// costs 1, 181 costs 2, 360 costs 2 and 361 costs 3. The int cast truncates toward zero, and
    /// the floor of 1 covers a negative remainder.
    /// </summary>
    public int CalculateGemCost(Research researchToCheck)
    {
        int returnCost = 1;
        double minutes = researchToCheck.GetCurrentResearchTime() - 1;
        minutes = minutes / 180;
        returnCost = returnCost + (int)minutes;
        if (returnCost < 1)
        {
            returnCost = 1;
        }
        return returnCost;
    }

    public void SpeedResearch(Research researchToCheck)
    {
        if ((!researchToCheck.researchInstantly) && researchToCheck.IsResearching())
        {
            // The cost is computed again for the deduction from the same unchanged timer, so the
            // amount checked and the amount taken match.
            if (GetGameManager().GetGems() >= CalculateGemCost(researchToCheck))
            {
                GetGameManager().AddGems(-1 * CalculateGemCost(researchToCheck));
                // Reducing the timer by its full remaining time brings it to its end in one step.
                researchToCheck.ReduceResearchTimer(researchToCheck.GetCurrentResearchTime());
                // The core UI is shown only when no pending message takes the screen.
                if (GetGameManager().TryToShowMessage() == false)
                {
                    GetUIManager().ShowCoreUI();
                }
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
        }
    }

    /// <summary>
    /// newTime is truncated to whole units before use. The mine timers may go below zero here; the
    /// collect methods treat any value of zero or less as ready, and the mine coroutine skips
    /// timers at zero or below.
    /// </summary>
    public void AdjustForOfflineTime(double newTime)
    {
        SaveGoldMineTime(GetGoldMineTime() - (int)newTime);
        SaveGemMineTime(GetGemMineTime() - (int)newTime);
        GetSpellManager().AdjustForOfflineTime(newTime);
        for (int i = 0; i < allResearch.Count; i++)
        {
            allResearch[i].ReduceResearchTimer((int)newTime);
        }
    }

    public void UpgradeResearchOrSpell()
    {
        // The event is null when nobody has subscribed, so raising it without this check would
        // throw.
        if (upgradeResearchOrSpell != null)
        {
            upgradeResearchOrSpell();
        }
    }

    /// <summary>
    /// Adds the bonus of each research in all six arrays, good and evil alike, to the level manager
    /// for the given side.
    /// </summary>
    public void CalculateBonuses(bool evil)
    {
        CalculateBonus(homeGood, evil);
        CalculateBonus(homeEvil, evil);
        CalculateBonus(armyGood, evil);
        CalculateBonus(cursesEvil, evil);
        CalculateBonus(labGood, evil);
        CalculateBonus(pitsEvil, evil);
    }

    public void CalculateBonus(Research[] researchToCheck, bool evil)
    {
        for (int i = 0; i < researchToCheck.Length; i++)
        {
            GetLevelManager().IncreaseBonusAmount(researchToCheck[i].bonusID, researchToCheck[i].GetBonusAmount(evil), evil);
        }
    }

    /// <summary>
    /// Must run once before any lookup; a second call would add the arrays to allResearch again and
    /// start a second set of coroutines.
    /// </summary>
    public void Initialize()
    {
        AddToAllResearchList(homeGood);
        AddToAllResearchList(homeEvil);
        AddToAllResearchList(armyGood);
        AddToAllResearchList(cursesEvil);
        AddToAllResearchList(labGood);
        AddToAllResearchList(pitsEvil);
        StartCoroutine(ArrowIEnumerator());
        StartCoroutine(PotionIEnumerator());
        StartCoroutine(CatapultIEnumerator());
        StartCoroutine(MineIEnumerator());
        StartCoroutine(ResearchIEnumerator());
        StartCoroutine(CannonIEnumerator());
    }

    /// <summary>
    /// Each pass waits one second, lowers every timer by one, refreshes the core time display and
    /// then starts a new copy of itself, so it loops for as long as this object can run coroutines.
    /// </summary>
    IEnumerator ResearchIEnumerator()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < allResearch.Count; i++)
        {
            allResearch[i].ReduceResearchTimer(1);
        }
        GetUIManager().coreUI.UpdateTime();
        StartCoroutine(ResearchIEnumerator());
    }

    public void CollectGemMine()
    {
        // Collecting works only once the timer has run out; it then restarts the timer and pays 10
        // gems. MineIEnumerator lowers the timer by one each second, so 86400 is 24 hours, cut to
        // 12 when the mine-length bonus is above zero.
        if (GetGemMineTime() <= 0)
        {
            if (GetLevelManager().GetBonus(BonusID.BonusMineLength) > 0)
            {
                SaveGemMineTime(86400 / 2);
            }
            else
            {
                SaveGemMineTime(86400);
            }
            GetGameManager().AddGems(10);
        }
    }

    public void CollectGoldMine()
    {
        // Follows the same pattern as the gem mine: 43200 is 12 hours, or 6 with the bonus, and
        // the payout amount comes from the game manager.
        if (GetGoldMineTime() <= 0)
        {
            if (GetLevelManager().GetBonus(BonusID.BonusMineLength) > 0)
            {
                SaveGoldMineTime(43200 / 2);
            }
            else
            {
                SaveGoldMineTime(43200);
            }
            GetGameManager().AddGold(GetGameManager().GetGoldForMine());
        }
    }

    public void SaveGemMineTime(int amount)
    {
        GetSaveManager().SaveData("GemMineTime", amount);
    }

    public void SaveGoldMineTime(int amount)
    {
        GetSaveManager().SaveData("GoldMineTime", amount);
    }

    public int GetGemMineTime()
    {
        return GetSaveManager().GetSaveData("GemMineTime");
    }

    public int GetGoldMineTime()
    {
        return GetSaveManager().GetSaveData("GoldMineTime");
    }

    IEnumerator MineIEnumerator()
    {
        yield return new WaitForSeconds(1);
        // Only a positive timer counts down, and the panel refreshes on the tick that reaches zero
        // so the claim becomes available.
        if (GetGemMineTime() > 0)
        {
            SaveGemMineTime(GetGemMineTime() - 1);
            if (GetGemMineTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
        }
        if (GetGoldMineTime() > 0)
        {
            SaveGoldMineTime(GetGoldMineTime() - 1);
            if (GetGoldMineTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
        }
        GetUIManager().coreUI.mineClaimUI.UpdateTime();
        StartCoroutine(MineIEnumerator());
    }

    void AddToAllResearchList(Research[] researchToAdd)
    {
        for (int i = 0; i < researchToAdd.Length; i++)
        {
            allResearch.Add(researchToAdd[i]);
        }
    }

    /// <summary>
    /// Returns the first match in allResearch, or null if none matches or Initialize hasn't filled
    /// the list yet.
    /// </summary>
    public Research FindResearchByID(ResearchID researchID)
    {
        for (int i = 0; i < allResearch.Count; i++)
        {
            if (allResearch[i].researchID == researchID)
            {
                return allResearch[i];
            }
        }
        return null;
    }

    IEnumerator ArrowIEnumerator()
    {
        // The research is looked up and its effect value read on every pass, so an upgrade changes
        // the interval from the next wait on.
        Research archers = FindResearchByID(ResearchID.GoodArmyArchers);
        yield return new WaitForSeconds((float)archers.GetEffectValue(false));
        // Archers fire only when researched, outside villain mode and with an enemy present;
        // otherwise the pass just waits again.
        if ((archers.GetLevel() > 0) && (InVillainMode() == false) && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            // Damage is a quarter of the good army's total DPS, scaled by percentage bonuses; with
            // DPS 100 and no bonuses, each arrow carries 25.
            double arrowValue = GetEntityManager().GetTotalDPS(false) * 0.25;
            arrowValue = arrowValue * (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100 + GetLevelManager().GetBonus(BonusID.BonusArcherDamage) / 100 + GetLevelManager().GetBonus(BonusID.BonusFireArrows) / 100);
            Projectile arrowToUse = arrows;
            if (GetLevelManager().GetBonus(BonusID.BonusFireArrows) > 0)
            {
                arrowToUse = fireArrows;
            }
            // The arrow spawns to the left of the field, with x between -10 and -8 and y between 1
            // and 2, and aims at the first enemy with a small random offset.
            Transform arrow = Instantiate(arrowToUse.transform, new Vector3(-10f + Random.Range(0, 2f), 1 + Random.Range(0, 1f), 0), Quaternion.identity);
            arrow.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0.2f, 1), -0.1f, 0), arrowValue);
        }
        StartCoroutine(ArrowIEnumerator());
    }

    IEnumerator PotionIEnumerator()
    {
        Research potioneers = FindResearchByID(ResearchID.GoodArmyPotioneers);
        yield return new WaitForSeconds((float)potioneers.GetEffectValue(false));
        if ((potioneers.GetLevel() > 0) && (InVillainMode() == false) && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            // Works the same way as the archer loop but with 1.5 times DPS; with DPS 100 and no
            // bonuses, a potion carries 150.
            double potionValue = GetEntityManager().GetTotalDPS(false) * 1.5;
            potionValue = potionValue * (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100 + GetLevelManager().GetBonus(BonusID.BonusPotioneerDamage) / 100);
            Transform thrownPotion = Instantiate(potion.transform, new Vector3(-10f + Random.Range(0, 2f), 1 + Random.Range(0, 1f), 0), Quaternion.identity);
            thrownPotion.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), potionValue);
        }
        StartCoroutine(PotionIEnumerator());
    }

    IEnumerator CatapultIEnumerator()
    {
        Research catapulteers = FindResearchByID(ResearchID.GoodArmyCatapulteers);
        yield return new WaitForSeconds((float)catapulteers.GetEffectValue(false));
        if ((catapulteers.GetLevel() > 0) && (InVillainMode() == false) && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            // Rocks carry ten times DPS, so DPS 100 gives 1000 before bonuses.
            double rockValue = GetEntityManager().GetTotalDPS(false) * 10;
            rockValue = rockValue * (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100 + GetLevelManager().GetBonus(BonusID.BonusCatapulteerDamage) / 100);
            Transform thrownRock = Instantiate(rocks.transform, new Vector3(-10f + Random.Range(0, 2f), 1 + Random.Range(0, 1f), 0), Quaternion.identity);
            thrownRock.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), rockValue);
        }
        StartCoroutine(CatapultIEnumerator());
    }

    IEnumerator CannonIEnumerator()
    {
        // Random.Range with int arguments excludes its maximum, so the wait is 30 to 49 seconds.
        yield return new WaitForSeconds(30 + Random.Range(0, 20));
        // The cannon is the villain-side counterpart: it needs villain mode and the cannonball
        // bonus, uses the evil side's DPS times 20, and spawns from the right at x 8 to 10.
        if ((InVillainMode() == true) && GetLevelManager().GetBonus(BonusID.BonusCannonball) > 0 && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            double cannonballValue = GetEntityManager().GetTotalDPS(true) * 20f;
            Transform firedCannonball = Instantiate(cannonball.transform, new Vector3(8f + Random.Range(0, 2f), 1 + Random.Range(0, 1f), 0), Quaternion.identity);
            firedCannonball.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), cannonballValue);
        }
        StartCoroutine(CannonIEnumerator());
    }

    /// <summary>
    /// Chooses the research list for the current location: spells at the main location, the home
    /// arrays at home, the first pair at the barracks or curses, the second pair at the lab or pit,
    /// and null anywhere else.
    /// </summary>
    public Research GetActiveResearchByOrder(int number)
    {
        if (IsMainLocation())
        {
            return GetSpellManager().GetSpellByOrder(number);
        }
        else if (IsHomeLocation())
        {
            return GetHomeResearchByOrder(number);
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks || GetLocation().locationID == LocationID.EvilCurses)
        {
            return GetLocation1ResearchByOrder(number);
        }
        else if (GetLocation().locationID == LocationID.GoodLab || GetLocation().locationID == LocationID.EvilPit)
        {
            return GetLocation2ResearchByOrder(number);
        }
        return null;
    }

    public Research GetHomeResearchByOrder(int number)
    {
        return GetResearchByOrder(number, homeGood, homeEvil);
    }

    public Research GetLocation1ResearchByOrder(int number)
    {
        return GetResearchByOrder(number, armyGood, cursesEvil);
    }

    public Research GetLocation2ResearchByOrder(int number)
    {
        return GetResearchByOrder(number, labGood, pitsEvil);
    }

    /// <summary>
    /// Returns the entry at number from the evil array in villain mode or from the good array
    /// otherwise; a number past the end, or an empty slot, gives null.
    /// </summary>
    public Research GetResearchByOrder(int number, Research[] good, Research[] evil)
    {
        Research[] goodOrEvil = good;
        if (InVillainMode())
        {
            goodOrEvil = evil;
        }
        if (number < goodOrEvil.Length)
        {
            if (goodOrEvil[number] != null)
            {
                return goodOrEvil[number];
            }
        }
        return null;
    }

    public int GetActiveResearchNumber()
    {
        if (IsMainLocation())
        {
            return GetSpellManager().GetAcitveSpellNumber();
        }
        else if (IsHomeLocation())
        {
            return GetHomeResearchNumber();
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks || GetLocation().locationID == LocationID.EvilCurses)
        {
            return GetLocation1ResearchNumber();
        }
        else if (GetLocation().locationID == LocationID.GoodLab || GetLocation().locationID == LocationID.EvilPit)
        {
            return GetLocation2ResearchNumber();
        }
        return 0;
    }

    public int GetHomeResearchNumber()
    {
        return GetResearchNumber(homeGood, homeEvil);
    }

    public int GetLocation1ResearchNumber()
    {
        return GetResearchNumber(armyGood, cursesEvil);
    }

    public int GetLocation2ResearchNumber()
    {
        return GetResearchNumber(labGood, pitsEvil);
    }

    /// <summary>
    /// Counts one less than the array length, so it returns the last valid index: five entries give
    /// 4, and an empty array gives 0 because the loop never runs.
    /// </summary>
    public int GetResearchNumber(Research[] good, Research[] evil)
    {
        Research[] goodOrEvil = good;
        if (InVillainMode())
        {
            goodOrEvil = evil;
        }
        int number = 0;
        for (int i = 0; i < goodOrEvil.Length - 1; i++)
        {
            number++;
        }
        return number;
    }
}
