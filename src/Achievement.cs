using UnityEngine;
/// <summary>
/// This class defines what an achievement consists of.
/// </summary>
public class Achievement : GameClass
{
    public AchievementID achievementID;
    public int[] rewardAmount;
    public double[] goals;
    public AchievementType achievementType;
    public EntityID entityID;
    public ResearchID researchID;
    public LocationID locationID;
    public string[] playServicesString;

    /// <summary>
    /// Finds the most recently achieved achievement and displays it.
    /// Can display a different description is the the max has been claimed.
    /// </summary>
    public string GetDesc()
    {
        // Goal index is level minus one; once claimed past the last level this would run off the
        // end, so the final goal is shown instead.
        double amount = 0;
        if (IsAchievementClaimed())
        {
            amount = goals[goals.Length - 1];
        }
        else {
            amount = goals[GetAchievementLevel() - 1];
        }

        if (achievementType == AchievementType.AchievementBattles)
        {
            return "Fight " + ConvertNumberToNiceNumber(amount) + " battles.";
        }

        if (achievementType == AchievementType.AchievementEvilTotal)
        {
            return "Gain " + ConvertNumberToNiceNumber(amount) + " levels across your evil army.";
        }

        if (achievementType == AchievementType.AchievementGoodTotal)
        {
            return "Gain " + ConvertNumberToNiceNumber(amount) + " levels across your good army.";
        }

        if (achievementType == AchievementType.AchievementCharacterLevels)
        {
            // Character, research, spell and location descriptions use looked-up names, not the
            // goal amount.
            return "Get " + GetEntityManager().FindPlayerByEntity(entityID).GetEntityName() + " to lvl " + ConvertNumberToNiceNumber(amount) + ".";
        }

        if (achievementType == AchievementType.AchievementBossesKilled)
        {
            return "Kill " + ConvertNumberToNiceNumber(amount) + " bosses.";
        }

        if (achievementType == AchievementType.AchievementEnemiesKilled)
        {
            return "Kill " + ConvertNumberToNiceNumber(amount) + " enemies.";
        }



        if (achievementType == AchievementType.AchievementDistance)
        {
            return "Reach " + ConvertNumberToNiceNumber(amount) + " steps.";
        }


        if (achievementType == AchievementType.AchievementGold)
        {
            return "Earn " + ConvertNumberToNiceNumber(amount) + " gold.";
        }


        if (achievementType == AchievementType.AchievementResearch)
        {
            return "Max out " + GetResearchManager().FindResearchByID(researchID).researchName + ".";
        }

        if (achievementType == AchievementType.AchievementSpell)
        {
            return "Max out " + GetSpellManager().GetSpellByID(researchID).researchName + ".";
        }

        if (achievementType == AchievementType.AchievementLocation)
        {
            return "Unlock " + GetLevelManager().FindLocationById(locationID).locationName + ".";
        }

        // Unknown achievement types give an empty description.
        return string.Empty;
    }

    /// <summary>
    /// Gets the amount of gems that will be recieved when the achievement is claimed. 
    /// If the achievement has been claimed and there is no further update, return 0.
    /// </summary>
    public int GetRewardAmount()
    {
        // Returns 0 once the level passes the last reward, which also keeps the index below in
        // range.
        if (IsAchievementClaimed()) {
            return 0;
        }
        int levelIndex = GetAchievementLevel()-1;
        return rewardAmount[levelIndex];
    }

    /// <summary>
    /// The achievement level is a save variable which corresponds to how many steps
    /// throuigh the achievement have been taken. Add 1 because first level starts at 0.
    /// </summary>
    public int GetAchievementLevel()
    {
        // Stored level is zero-based; a missing key reading as 0 makes a fresh achievement level
        // 1, indexing goals[0].
        return GetSaveManager().GetSaveData(achievementID.ToString() + "Level") + 1;
    }

    /// <summary>
    /// Changes the level of the achievement.
    /// </summary>
    public void SetAchievementLevel(int amount)
    {
        // Stores the raw value; GetAchievementLevel adds 1 on read, so passing the current level
        // advances by one step.
        GetSaveManager().SaveData(achievementID.ToString() + "Level",amount);
    }

    /// <summary>
    /// Returns true if the number is high enough to increase the achievement.
    /// </summary>
    public bool CheckAchievementGoal(double amount)
    {
        // Past the final goal there is nothing left to reach, and indexing goals would go out of
        // range.
        if (GetAchievementLevel() > goals.Length) {
            return false;
        }
        if (amount >= goals[GetAchievementLevel()-1])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determins whether the achievement has been completed. (playservices and completeachievement).
    /// Turns yellow when this is true. 
    /// </summary>
    public bool IsAchievementCompleted()
    {
        // Completion stores the level number it was reached at, so reaching level 3 writes 3 and
        // the flag lapses automatically when the level advances.
        if (GetSaveManager().GetSaveData(achievementID.ToString() + "Completed") == GetAchievementLevel())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Is the save variable that determines if you have recieved reward for current level.
    /// </summary>
    public bool IsAchievementClaimed()
    {

        // Beyond the last reward every level counts as claimed, which stops further gem payouts.
        if (GetAchievementLevel() > rewardAmount.Length)
        {
            return true;
        }

        // Like Completed, Claimed holds the level it applied to rather than a boolean.
        if (GetSaveManager().GetSaveData(achievementID.ToString() + "Claimed") == GetAchievementLevel())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets achievement save variable to show achievement has completed.
    /// </summary>
    public void CompleteAchievement()
    {
        if (!IsAchievementCompleted())
        {
            // playServicesString needs one entry per goal level, indexed the same way as goals.
            GetGameManager().playGameServices.CompleteAchievement(playServicesString[GetAchievementLevel() - 1]);
            GetSaveManager().SaveData(achievementID.ToString() + "Completed", GetAchievementLevel());
        }
    }
    /// <summary>
    /// Sets achievement save variable to show achievement has been claimed and gives reward.
    /// </summary>
    public void ClaimAchievement()
    {
        if (!IsAchievementClaimed())
        {
            // Order matters: reward and Claimed are read at the current level before
            // SetAchievementLevel moves it up one.
            GetGameManager().AddGems(GetRewardAmount());
            GetSaveManager().SaveData(achievementID.ToString() + "Claimed", GetAchievementLevel());
            // Saving the one-based level as the zero-based value advances it: at level 2, storing
            // 2 reads back as 3.
            SetAchievementLevel(GetAchievementLevel());
        }
    }
    /// <summary>
    /// True once every goal has been passed; level equals goals.Length + 1 at that point.
    /// </summary>
    public bool IsAchievementMaxed()
    {
        if (GetAchievementLevel() > goals.Length)
        {
            return true;
        }
        return false;
    }
}
