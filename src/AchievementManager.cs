using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This instantiates all achievements from scriptable objects into a list or array for evil achievemnts,
/// good achievemnets and all achievements independent of mode.
/// </summary>
public class AchievementManager : GameClass
{
    public Achievement[] goodAchievements;
    public Achievement[] evilAchievements;
    public Achievement[] allAchievements;
    public int numberOfCompletedGoodAchievements;
    public int numberOfCompletedEvilAchievements;
    public int numberOfUnclaimedGoodAchievements;
    public int numberOfUnclaimedEvilAchievements;
    public List<Achievement> sortedAchievements = new List<Achievement>();

    public void Initialize()
    {
    }
    /// <summary>
    /// Determines how many achievements have been completed and are unclaimed for the main UI notification.
    /// </summary>
    public void CalculateNumberOfAchievements()
    {
        // Counts for both modes are kept so switching mode needs no recount.
        numberOfCompletedEvilAchievements = NumberOfCompletedAchievements(true);
        numberOfCompletedGoodAchievements = NumberOfCompletedAchievements(false);
        numberOfUnclaimedEvilAchievements = NumberOfUnClaimedAchievements(true);
        numberOfUnclaimedGoodAchievements = NumberOfUnClaimedAchievements(false);
    }
    /// <summary>
    /// Returns the number of completed achievements for the current mode.
    /// </summary>
    public int GetNumberOfCompletedAchievements()
    {
        if (InVillainMode())
        {
            return numberOfCompletedEvilAchievements;
        }

        return numberOfCompletedGoodAchievements;
    }

    /// <summary>
    /// Returns the number of achievements that have been completed that you havent claimed yet.
    /// This is used by the achievement icon on the main UI.
    /// </summary>
    public int GetNumberOfUnclaimedAchievements()
    {
        if (InVillainMode())
        {
            return numberOfUnclaimedEvilAchievements;
        }

        return numberOfUnclaimedGoodAchievements;
    }

    /// <summary>
    /// Rebuilds the list with the shared achievements first, followed by those of the current mode.
    /// </summary>
    public void SortList()
    {
        // Shared achievements occupy the first slots, so page indices shift when the mode changes.
        sortedAchievements.Clear();
        for (int i = 0; i < allAchievements.Length; i++)
        {
            sortedAchievements.Add(allAchievements[i]);
        }

        if (InVillainMode())
        {
            for (int i = 0; i < evilAchievements.Length; i++)
            {
                sortedAchievements.Add(evilAchievements[i]);
            }
        }
        else
        {
            for (int i = 0; i < goodAchievements.Length; i++)
            {
                sortedAchievements.Add(goodAchievements[i]);
            }
        }

        // Re-sorting also refreshes completion state and counts.
        CheckAchievements();
    }
    /// <summary>
    /// Asks players, locations, the game and spells to check their achievements, then recounts them.
    /// </summary>
    public void CheckAchievements()
    {
        GetEntityManager().CheckAllPlayersForAchievements();
        GetLevelManager().CheckAllAchievements();
        GetGameManager().CheckAllAchievements();
        GetSpellManager().CheckAchievementSpells();
        // Counts are recalculated last so they include any completions the checks above just made.
        CalculateNumberOfAchievements();

    }
    /// <summary>
    /// This is called each time an achievement is updated for example by a research level increasing.
    /// </summary>
    public void CompleteAchievement(AchievementID achievementID, double amount)
    {
        // Unknown IDs are ignored.
        Achievement active = FindAchievementByID(achievementID);
        if (active != null) {
            if (active.CheckAchievementGoal(amount))
            {
                // Avoids repeat Play Games calls and recounts for an already completed level.
                if (!active.IsAchievementCompleted())
                {
                    active.CompleteAchievement();
                    CalculateNumberOfAchievements();
                }
            }
        }
    }
    /// <summary>
    /// Finds an achievement by their ID to make is easy to find them.
    /// </summary>
    public Achievement FindAchievementByID(AchievementID achievementID)
    {
        // Good, evil, then shared are searched in turn; the first match wins if an ID appears
        // twice.
        for (int i=0;i<goodAchievements.Length;i++){
            if (goodAchievements[i].achievementID == achievementID)
            {
                return goodAchievements[i];
            }
        }
        for (int i = 0; i < evilAchievements.Length; i++)
        {
            if (evilAchievements[i].achievementID == achievementID)
            {
                return evilAchievements[i];
            }
        }
        for (int i = 0; i < allAchievements.Length; i++)
        {
            if (allAchievements[i].achievementID == achievementID)
            {
                return allAchievements[i];
            }
        }
        return null;
    }
    /// <summary>
    /// If you have completed but not claimed the reward.
    /// </summary>
    public int NumberOfUnClaimedAchievements(bool evil)
    {
        int amount = 0;

        if (!evil)
        {
            for (int i = 0; i < goodAchievements.Length; i++)
            {
                if (goodAchievements[i].IsAchievementCompleted() && !goodAchievements[i].IsAchievementClaimed())
                {
                    amount++;
                }
            }

        }
        else
        {
            for (int i = 0; i < evilAchievements.Length; i++)
            {
                if (evilAchievements[i].IsAchievementCompleted() && !evilAchievements[i].IsAchievementClaimed())
                {
                    amount++;
                }
            }
        }

        // Shared achievements count in both modes.
        for (int i = 0; i < allAchievements.Length; i++)
        {
            if (allAchievements[i].IsAchievementCompleted() && !allAchievements[i].IsAchievementClaimed())
            {
                amount++;
            }
        }

        return amount;
    }
    /// <summary>
    /// Returns the number of unclaimed and claimed, but complete achievements.
    /// This is used for the notification.
    /// </summary>
    public int NumberOfCompletedAchievements(bool evil)
    {
        int amount = 0;

        if (!evil)
        {
            for (int i = 0; i < goodAchievements.Length; i++)
            {
                if (goodAchievements[i].IsAchievementCompleted())
                {
                    amount++;
                }
            }

        }
        else
        {
            for (int i = 0; i < evilAchievements.Length; i++)
            {
                if (evilAchievements[i].IsAchievementCompleted())
                {
                    amount++;
                }
            }
        }

        for (int i = 0; i < allAchievements.Length; i++)
        {
            if (allAchievements[i].IsAchievementCompleted())
            {
                amount++;
            }
        }

        return amount;
    }
    /// <summary>
    /// Out of range or null slots return null, which hides that button.
    /// </summary>
    public Achievement GetAchievementByOrder(int number) {
        if (number < sortedAchievements.Count){
            if (sortedAchievements[number] != null)
            {
                return sortedAchievements[number];
            }
        }
        return null;
    }
}
