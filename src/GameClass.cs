using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Base of the game's scripts. Every manager is reached through the GameManager, which is null
/// until its Awake has run.
/// </summary>
public class GameClass : MonoBehaviour
{
    private static readonly string[] numberSuffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc", "Ud", "Dd", "Td", "Qad", "Qid", "Sxd", "Spd", "Ocd", "Nod", "Vg" };

    public GameManager GetGameManager()
    {
        return GameManager.gameManager;
    }

    public SaveManager GetSaveManager()
    {
        return GetGameManager().saveManager;
    }

    public UIManager GetUIManager()
    {
        return GetGameManager().uiManager;
    }

    public LevelManager GetLevelManager()
    {
        return GetGameManager().levelManager;
    }

    public EntityManager GetEntityManager()
    {
        return GetGameManager().entityManager;
    }

    public ResearchManager GetResearchManager()
    {
        return GetGameManager().researchManager;
    }

    public WeeklyEventManager GetWeeklyEventManager()
    {
        return GetGameManager().weeklyEventManager;
    }

    public ItemManager GetItemManager()
    {
        return GetGameManager().itemManager;
    }

    public QuestManager GetQuestManager()
    {
        return GetGameManager().questManager;
    }

    public SpellManager GetSpellManager()
    {
        return GetGameManager().spellManager;
    }

    public AchievementManager GetAchievementManager()
    {
        return GetGameManager().achievementManager;
    }

    public AdvertManager GetAdvertManager()
    {
        return GetGameManager().advertManager;
    }

    public MessageManager GetMessageManager()
    {
        return GetGameManager().messageManager;
    }

    public PerkManager GetPerkManager()
    {
        return GetGameManager().perkManager;
    }

    public ChestManager GetChestManager()
    {
        return GetGameManager().chestManager;
    }

    public ConversationManager GetConversationManager()
    {
        return GetGameManager().conversationManager;
    }

    public SoundManager GetSoundManager()
    {
        return GetGameManager().soundManager;
    }

    public CameraManager GetCameraManager()
    {
        return GetGameManager().cameraManager;
    }

    public BackgroundManager GetBackgroundManager()
    {
        return GetGameManager().backgroundManager;
    }

    public CheatManager GetCheatManager()
    {
        return GetGameManager().cheatManager;
    }

    public CompleteProject.IAPManager GetIAPManager()
    {
        return GetGameManager().iapManager;
    }

    public bool InVillainMode()
    {
        return GetGameManager().IsInVillainMode();
    }

    public Location GetLocation()
    {
        return GetLevelManager().activeLocation;
    }

    public bool IsMainLocation()
    {
        return GetLocation().locationID == LocationID.GoodMain || GetLocation().locationID == LocationID.EvilMain;
    }

    public bool IsHomeLocation()
    {
        return GetLocation().locationID == LocationID.GoodHome || GetLocation().locationID == LocationID.EvilHome;
    }

    public bool IsBattleLocation()
    {
        return GetLocation().locationID == LocationID.GoodBattle || GetLocation().locationID == LocationID.EvilBattle;
    }

    public bool IsAmazonBuild()
    {
        return GetGameManager().buildType == BuildType.Amazon;
    }

    /// <summary>
    /// Google and Amazon builds both run on Android.
    /// </summary>
    public bool IsInAndroidMode()
    {
        return GetGameManager().buildType == BuildType.Google || GetGameManager().buildType == BuildType.Amazon;
    }

    /// <summary>
    /// Compound growth: growth raised to the power of level. For example, level 2 at 1.5 gives 2.25.
    /// </summary>
    public double GetModifier(int level, float growth)
    {
        return Math.Pow(growth, level);
    }

    /// <summary>
    /// Below 1000 the whole number is shown. From 1000 on, the number is divided by 1000 per
    /// suffix and cut, not rounded, to one decimal, so 1250 reads "1.2K" and 999999 reads
    /// "999.9K". Past the last suffix it falls back to exponent form.
    /// </summary>
    public string ConvertNumberToNiceNumber(double number)
    {
        if (double.IsNaN(number) || double.IsInfinity(number))
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }

        string sign = string.Empty;
        if (number < 0)
        {
            sign = "-";
            number = -number;
        }

        if (number < 1000)
        {
            return sign + Math.Floor(number).ToString("0", CultureInfo.InvariantCulture);
        }

        int suffix = (int)Math.Floor(Math.Log10(number) / 3);
        double shortNumber = number / Math.Pow(10, suffix * 3);
        // Log10 can land a hair off at an exact power of 1000, so the suffix is corrected here.
        if (shortNumber >= 1000)
        {
            suffix++;
            shortNumber = shortNumber / 1000;
        }
        else if (shortNumber < 1)
        {
            suffix--;
            shortNumber = shortNumber * 1000;
        }

        if (suffix >= numberSuffixes.Length)
        {
            return sign + number.ToString("0.0e0", CultureInfo.InvariantCulture);
        }

        // The small margin keeps a value such as 2.3, held as 2.2999..., from dropping to 2.2.
        double cut = Math.Floor(shortNumber * 10 + 1e-9) / 10;
        return sign + cut.ToString("0.#", CultureInfo.InvariantCulture) + numberSuffixes[suffix];
    }

    public string GetStepsText(int steps)
    {
        if (steps == 1)
        {
            return "step";
        }
        return "steps";
    }
}
