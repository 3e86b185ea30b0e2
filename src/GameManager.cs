/*
 * Runs the game's central control loop. Awake publishes the instance as the static gameManager,
 * seeds a new save and starts a one-second core tick. Start loads both sides' distances,
 * initializes the other managers in a fixed order, settles leftover boss and offline state, and
 * starts coroutines that save distance every second, count down boss fights and poll for queued
 * messages. Play alternates between a good and an evil side: side-specific values are picked with
 * InVillainMode, and swapping sides or leaving the app stamps times that later become offline
 * gold. Reset performs the prestige that banks boss points, clears progress and picks a random
 * side. Listeners learn of changes through the refreshGame, updateCurrency and openChest events.
 */
using System.Collections; 
using UnityEngine;
using UnityEngine.UI;

public class GameManager : GameClass
{
    public BuildType buildType;

    /// <summary>
    /// Set to this instance in Awake. Anything that reads it before Awake has run sees null.
    /// </summary>
    public static GameManager gameManager;

    public string versionNumber;

    /// <summary>
    /// SeasonalEvent.None means no seasonal event is running. Any other value makes
    /// IsSeasonalEventActive true and lets CheckSeasonalEvent compare it with the event number
    /// saved on the last run.
    /// </summary>
    public SeasonalEvent currentSeasonalEvent;
    public IAPItem seasonalIAP;
    /// <summary>
    /// When this item is unlocked, IsGoldDoubled is true. That doubles enemy gold and
    /// item-of-the-day prices, and AdvertsRemoved also reports true.
    /// </summary>
    public Item goldenDevil;
    public IAPItem goldenDevilIAP;

    public IAPItem newPlayerDealIAP;

    public EntityManager entityManager;
    public CameraManager cameraManager;
    public LevelManager levelManager;
    public SaveManager saveManager;
    public SoundManager soundManager;
    public BackgroundManager backgroundManager;
    public UIManager uiManager;
    public SpellManager spellManager;
    public ResearchManager researchManager;
    public PerkManager perkManager;
    public ItemManager itemManager;
    public ConversationManager conversationManager;
    public AchievementManager achievementManager;
    public CheatManager cheatManager;
    public MessageManager messageManager;
    public QuestManager questManager;
    public AdvertManager advertManager;
    public PlayGameServicesScript playGameServices;
    public WeeklyEventManager weeklyEventManager;
    public ChestManager chestManager;
    public CompleteProject.IAPManager iapManager;
    public GameCenter gameCenter;
    bool villainMode;

    /// <summary>
    /// Kill targets indexed by the number of army swaps so far (GetKillCountAmount). Once the swap
    /// count runs past the end, the last entry is used.
    /// </summary>
    public int[] killCountTarget;

    bool started;

    /// <summary>
    /// Only in memory: true while the boss timer is actively counting. The persisted "BossMode"
    /// flag is separate, so after a restart bossFight starts false even if "BossMode" was saved as
    /// 1.
    /// </summary>
    bool bossFight;
    /// <summary>
    /// Seconds left in the current boss fight. It starts at GetBossFightLength and is decremented
    /// once per second by BossCountdownIEnumerator, but only while both boss flags are set.
    /// </summary>
    int bossCountDown;

    public delegate void RefreshGameNow();
    public event RefreshGameNow refreshGame;

    public delegate void UpdateCurrencyNow();
    public event UpdateCurrencyNow updateCurrency;

    public delegate void OpenChestNow(Reward newChestReward);
    public event OpenChestNow openChest;

    /// <summary>
    /// Pending offline-gold notification amount. A value above zero is shown once by
    /// TryToShowMessage, which then sets it back to zero. armySwappedMessage travels with it so the
    /// notification can say whether it came from a swap.
    /// </summary>
    public double offlineGoldMessage;
    public bool armySwappedMessage;
    /// <summary>
    /// Set when a boss fight is lost, either by the countdown running out or by a restart during
    /// boss mode. It is cleared after TryToShowMessage shows the defeat notification.
    /// </summary>
    public bool showBossMessage;

    /// <summary>
    /// Distances are kept in memory for both sides. They are loaded in Start and written back to
    /// save data once a second by SaveDistanceIEnumerator, and also by the explicit SaveDistance
    /// calls.
    /// </summary>
    public double goodDistance;
    public double evilDistance;

    /// <summary>
    /// Guards SwapArmiesIEnumerator. It stays true for the whole two-second transition, so
    /// ChangeArmy and ChangeArmyCheat cannot start a second swap.
    /// </summary>
    bool swapping;

    double lastOfflineGoldAmount;

    bool shownNews;

    /// <summary>
    /// Result of the weekly-event check made in Start. TryToShowMessage uses it to open the event
    /// panel together with the news panel.
    /// </summary>
    bool showWeeklyEventNews;

    public void OpenChest(Reward rewardToShow)
    {
        if (openChest != null)
        {
            openChest(rewardToShow);
        }
    }

    public bool CanPlayerPlayEvents()
    {
        // Returns false only when neither event location is unlocked. One unlocked side is enough
        // to allow events.
        if (!GetLevelManager().FindLocationById(LocationID.EvilEvent).IsLocationUnlocked() & !GetLevelManager().FindLocationById(LocationID.GoodEvent).IsLocationUnlocked())
            return false;
        return true;
    }

    public bool CanPlayerPlaySeasonalEvent()
    {
        if (!IsSeasonalEventActive())
            return false;
        // A seasonal event must be active, and at least one of the two named locations must be
        // unlocked.
        if (!GetLevelManager().FindLocationById(LocationID.EvilCurses).IsLocationUnlocked() & !GetLevelManager().FindLocationById(LocationID.GoodBarracks).IsLocationUnlocked())
            return false;
        return true;
    }

    public bool IsSeasonalEventActive()
    {
        if (currentSeasonalEvent == SeasonalEvent.None)
        {
            return false;
        }
        return true;
    }

    public double GetLastOfflineGoldAmount()
    {
        return lastOfflineGoldAmount;
    }

    public void StartResetDistance()
    {
        GetUIManager().ShowNotification(NotificationType.RefreshBattleDistance);
    }

    public void ResetDistance()
    {
        // Battle distance goes above 300 only from battle number 3 onward (see GetBattleDistance),
        // so earlier calls do nothing at all. No gems are spent and no notification is shown.
        if (GetGameManager().GetBattleDistance() > 300)
        {
            if (GetGems() >= 250)
            {
                AddGems(-250);
                // Each side's battle location is unlocked again only if that side has already
                // travelled at least 300. Resetting the battle number to 0 then brings the
                // requirement back to 300.
                if (GetEvilDistance() >= 300)
                    GetLevelManager().FindLocationById(LocationID.EvilBattle).UnlockLocation();
                if (GetGoodDistance() >= 300)
                    GetLevelManager().FindLocationById(LocationID.GoodBattle).UnlockLocation();
                SetBattleNumber(0);
                GetUIManager().coreUI.UpdatePanel();
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
        }
    }

    public double GetPrestigeGoldBonus()
    {
        // Each prestige level adds ten percent. For example, level 3 gives 1 + 0.3 = 1.3 times
        // gold, and level 0 gives exactly 1.
        return 1 + (GetPrestigelevel() * 0.1f);
    }

    public double GetPrestigeDPSBonus()
    {
        // Unlike the gold bonus this has no base of 1. Level 0 returns 0 and level 4 returns 0.6,
        // so callers must treat it as an additive fraction.
        return GetPrestigelevel() * 0.15f;
    }

    public void OpenSwapNotification()
    {
        GetUIManager().ShowNotification(NotificationType.SwapArmies);
    }

    public double GetSwapModifier()
    {
        // Scales with the number of swaps so far. For example, 5 swaps give 1.0.
        return GetKillCountAmount() * 0.2f;
    }

    public void SetBattleNumber(int amount)
    {
        GetSaveManager().SaveData("BattleNo", amount);
    }

    public int GetBattleNumber()
    {
        return GetSaveManager().GetSaveData("BattleNo");
    }

    public int GetBattleDistance()
    {
        // Battle numbers 0 to 2 give 300, and 3 or 4 add one 200 step to give 500. From 5 on, the
        // bonus is battleNo - 3 steps. For example, battle 5 gives 300 + 2 * 200 = 700, and battle
        // 7 gives 300 + 4 * 200 = 1100.
        int resultNumber = 300;

        int battleNo = GetBattleNumber();
        int bonus = 0;

        if (battleNo < 3)
        {
        }
        else if (battleNo < 5)
        {
            bonus = 1;
        }
        else
        {
            bonus = 1 + (battleNo - 4);
        }

        resultNumber += bonus * 200;

        return resultNumber;
    }

    public bool IsInBossMode()
    {
        if (GetSaveManager().GetSaveData("BossMode") == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Sets the persisted boss flag and shows the full fight length. The countdown itself only runs
    /// once SetBossFightMode also sets bossFight.
    /// </summary>
    public void SetBossMode()
    {
        GetSaveManager().SaveData("BossMode", 1);

        GetUIManager().coreUI.UpdateBossTime(GetBossFightLength());
    }

    /// <summary>
    /// Clears both the saved flag and the in-memory fight flag. After this,
    /// BossCountdownIEnumerator stops decrementing.
    /// </summary>
    public void FinishBossMode()
    {
        GetSaveManager().SaveData("BossMode", 0);

        FinishBossFightMode();
    }

    public bool IsInBossFightMode()
    {
        return bossFight;
    }

    public void SetBossFightMode()
    {
        bossFight = true;

        bossCountDown = GetBossFightLength();

        GetUIManager().coreUI.UpdateBossTime(bossCountDown);
    }

    public int GetBossFightLength()
    {
        // Base of 30 seconds, plus whole seconds from the level bonus. A bonus of 12.7 adds 12,
        // because the cast truncates.
        return 30 + (int)GetLevelManager().GetBonus(BonusID.BonusBossFightLength);
    }

    public void FinishBossFightMode()
    {
        bossFight = false;
    }

    public void CheckAllAchievements()
    {
        CheckDistanceAchievement();
        CheckPrestigeAchievement();
    }

    public void CheckPrestigeAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementBattles, GetPrestigelevel());
    }

    public void CheckDistanceAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementDistance, GetDistance());
    }

    /// <summary>
    /// Adds to the chosen side's temporary boss points. These count nothing permanent until
    /// GivePermPoints banks them during Reset.
    /// </summary>
    public void AddUnearnedBossPoints(int amount, bool evil)
    {
        SetUnearnedBossPoints((evil ? GetUnearnedEvilBossPoints() : GetUnearnedGoodBossPoints()) + amount, evil);
    }

    public double GetGoldForMine()
    {
        // A mine pays forty enemies' worth of gold, raised by the mine bonus as a percentage. For
        // example, a bonus of 50 gives base * 40 * 1.5 = base * 60.
        return CalculateBaseGoldPerEnemy() * 40 * (1 + (GetLevelManager().GetBonus(BonusID.BonusGoldMine)) / 100);
    }

    public double GetGoldForGoldRain()
    {
        return CalculateBaseGoldPerEnemy() * 200;
    }

    public double CalculateItemOfTheDayPrice(bool evil)
    {
        // Uses the requested side's distance rather than the active side's. Unlike
        // CalculateBaseGoldPerEnemy, it ignores the gold bonus, quest boost and advert boost, and
        // keeps only the prestige and golden-devil multipliers.
        double distanceNumber = GetGameManager().GetGoodDistance();

        if (evil)
        {
            distanceNumber = GetGameManager().GetEvilDistance();
        }

        // The integer cast and the division by 5 give one modifier step per 5 distance. For
        // example, distance 23 becomes step 4.
        double basePrice = 1.0 * GetModifier((int)distanceNumber / 5, 1.33f);

        basePrice *= GetPrestigeGoldBonus();
        
        if (IsGoldDoubled())
        {
            basePrice *= 2;
        }
        return basePrice * 10000;
    }

    public double CalculateBaseGoldPerEnemy()
    {
        // Uses the active side's distance in steps of 5, as in CalculateItemOfTheDayPrice.
        double baseGold = 1.0 * GetModifier((int)GetGameManager().GetDistance() / 5, 1.33f);

        // The level gold bonus is a percentage, while the quest boost is added directly as a
        // fraction. For example, a bonus of 20 plus a quest boost of 0.1 gives a multiplier of 1 +
        // 0.2 + 0.1 = 1.3.
        baseGold = baseGold * GetPrestigeGoldBonus() * (1 + ((GetLevelManager().GetBonus(BonusID.BonusGold) / 100) + GetQuestManager().GetQuestGoldBoost()));

        // While an advert gold boost has time left, gold is raised by half. Golden devil ownership
        // then doubles it again, so both together give 3 times.
        if (GetAdvertManager().GetGoldBoostTime() > 0)
        {
            baseGold *= 1.5f;
        }

        if (IsGoldDoubled())
        {
            baseGold *= 2;
        }

        return baseGold;
    }

    public int GetEarnedBossPoints()
    {
        if (InVillainMode())
        {
            return GetEarnedEvilBossPoints();
        }
        else
        {
            return GetEarnedGoodBossPoints();
        }
    }

    public int GetUnearnedBossPoints()
    {
        if (InVillainMode())
        {
            return GetUnearnedEvilBossPoints();
        }
        else
        {
            return GetUnearnedGoodBossPoints();
        }
    }

    public void SetEarnedBossPoints(int amount)
    {
        if (InVillainMode())
        {
            SetEarnedEvilBossPoints(amount);
        }
        else
        {
            SetEarnedGoodBossPoints(amount);
        }

        // Pulses currency display 3. The Add* wrappers below then pulse display 2 as well, so
        // adding earned points pulses both.
        GetUIManager().coreUI.PulseAmount(3);
    }

    public void SetUnearnedBossPoints(int amount, bool evil)
    {
        if (evil)
        {
            SetUnearnedEvilBossPoints(amount);
        }
        else
        {
            SetUnearnedGoodBossPoints(amount);
        }
    }

    public void AddEarnedBossPoints(int bossPointAmount)
    {
        SetEarnedBossPoints(GetEarnedBossPoints() + bossPointAmount);
        GetUIManager().coreUI.PulseAmount(2);
    }

    public void AddEvilEarnedBossPoints(int bossPointAmount)
    {
        // Targets the evil side directly, whichever side is active, unlike AddEarnedBossPoints.
        GetGameManager().SetEarnedEvilBossPoints(GetGameManager().GetEarnedEvilBossPoints() + bossPointAmount);

        GetUIManager().coreUI.PulseAmount(2); 
    }

    public void AddGoodEarnedBossPoints(int bossPointAmount)
    {
        GetGameManager().SetEarnedGoodBossPoints(GetGameManager().GetEarnedGoodBossPoints() + bossPointAmount);

        GetUIManager().coreUI.PulseAmount(2);
    }

    public void SetEarnedEvilBossPoints(int amount)
    {
        // Every setter here writes save data and then raises updateCurrency, so currency displays
        // refresh after each change.
        GetSaveManager().SaveData("EvilBossPoints", amount);

        UpdateCurrency();
    }

    public void SetEarnedGoodBossPoints(int amount)
    {
        GetSaveManager().SaveData("GoodBossPoints", amount);

        UpdateCurrency();
    }

    public void SetUnearnedEvilBossPoints(int amount)
    {
        GetSaveManager().SaveData("TempEvilBossPoints", amount);

        UpdateCurrency();
    }

    public void SetUnearnedGoodBossPoints(int amount)
    {
        GetSaveManager().SaveData("TempGoodBossPoints", amount);

        UpdateCurrency();
    }

    public int GetEarnedEvilBossPoints()
    {
        return GetSaveManager().GetSaveData("EvilBossPoints");
    }

    public int GetEarnedGoodBossPoints()
    {
        return GetSaveManager().GetSaveData("GoodBossPoints");
    }

    public int GetUnearnedEvilBossPoints()
    {
        return GetSaveManager().GetSaveData("TempEvilBossPoints");
    }

    public int GetUnearnedGoodBossPoints()
    {
        return GetSaveManager().GetSaveData("TempGoodBossPoints");
    }

    public bool GameStarted()
    {
        return started;
    }

    public double GetEvilDistance()
    {
        return evilDistance;
    }

    public double GetGoodDistance()
    {
        return goodDistance;
    }

    public void SetEvilDistance(double newDistance)
    {
        evilDistance = newDistance;
    }

    public void SetGoodDistance(double newDistance)
    {
        goodDistance = newDistance;
    }

    /// <summary>
    /// Only the active side's distance changes. Saving is left to the one-second loop or an
    /// explicit SaveDistance call.
    /// </summary>
    public void SetDistance(double newDistance)
    {
        if (InVillainMode())
        {
            SetEvilDistance(newDistance);
        }
        else
        {
            SetGoodDistance(newDistance);
        }

        CheckDistanceAchievement();
    }

    /// <summary>
    /// Restarts itself after each save, so distance is written about once a second for the lifetime
    /// of this object.
    /// </summary>
    IEnumerator SaveDistanceIEnumerator()
    {
        yield return new WaitForSeconds(1.0f);
        SaveDistance();

        StartCoroutine(SaveDistanceIEnumerator());
    }

    public void SaveDistance()
    {
        GetSaveManager().SaveDataDouble("EvilDistance", evilDistance);
        GetSaveManager().SaveDataDouble("GoodDistance", goodDistance);

        // The active side's distance is truncated to a whole number and reported to both
        // leaderboard services on every save.
        gameCenter.ReportDistanceScore((long)GetDistance());
        playGameServices.ReportDistanceScore((long)GetDistance());
    }

    public void RefreshGame()
    {
        if (refreshGame != null)
        {
            refreshGame();
        }
    }

    public double GetTotalDistance()
    {
        return GetGoodDistance() + GetEvilDistance();
    }

    public double GetDistance()
    {
        if (InVillainMode())
        {
            return GetEvilDistance();
        }
        else
        {
            return GetGoodDistance();
        }
    }

    public int GetKillCountTarget()
    {
        // Clamps the index. For example, with three targets and a swap count of 5, the third
        // target is returned.
        if (GetKillCountAmount() >= killCountTarget.Length)
            return killCountTarget[killCountTarget.Length - 1];

        return killCountTarget[GetKillCountAmount()];
    }

    public int GetKillCountAmount()
    {
        return GetSaveManager().GetSaveData("KillCountTarget");
    }

    public void SetKillCountAmount(int newKillCountTarget)
    {
        GetSaveManager().SaveData("KillCountTarget", newKillCountTarget);
    }

    public void IncreaseKillCountTarget()
    {
        SetKillCountAmount(GetKillCountAmount() + 1);
    }

    public int GetKillCount()
    {
        return GetSaveManager().GetSaveData("KillCount");
    }

    public void SetKillCount(int newKillCount)
    {
        GetSaveManager().SaveData("KillCount", newKillCount);

        GetUIManager().coreUI.UpdateKillCount();
    }

    public void ChangeArmy()
    {
        // Automatic swaps are blocked during boss mode and during a swap already under way.
        // Otherwise a swap starts once the kill count reaches the current target.
        if (GetGameManager().IsInBossMode())
            return;

        if (IsSwapping())
            return;

        if (GetKillCount() >= GetKillCountTarget())
        {
            StartCoroutine(SwapArmiesIEnumerator(false));
        }
    }

    public void ChangeArmyCheat()
    {
        // When the paid swap is refused, a queued message is shown if there is one. Otherwise the
        // core UI is reopened.
        if (GetGameManager().IsInBossMode())
        {
            if (!GetGameManager().TryToShowMessage())
                GetUIManager().ShowCoreUI();
            return;
        }

        if (IsSwapping())
        {
            if (!GetGameManager().TryToShowMessage())
                GetUIManager().ShowCoreUI();
            return;
        }

        // Gems are only checked here. The 50 gems are taken inside the coroutine after its first
        // one-second wait.
        if (GetGems() >= 50)
        {
            StartCoroutine(SwapArmiesIEnumerator(true));
        }
        else
        {
            GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
        }
    }

    public bool IsSwapping()
    {
        return swapping;
    }

    IEnumerator SwapArmiesIEnumerator(bool cheat)
    {
        // Set before the first yield, so ChangeArmy and ChangeArmyCheat called during the
        // transition return early.
        swapping = true;
        GetUIManager().ShowCoreUI();
        GetLevelManager().transitioner.Play();
        yield return new WaitForSeconds(1);

        if (cheat)
            AddGems(-50);

        // The leaving side must be stamped before the mode flips, because MarkOffline picks its
        // key from the current side. After the flip, CalculateGoldOfflineWithMessage reads the
        // stamp of the side now active, paying it for the time it was left.
        MarkOffline();
        if (InVillainMode())
        {
            EnterHeroMode();
        }
        else
        {
            EnterVillainMode();
        }

        CalculateGoldOfflineWithMessage(true);
        // Each swap raises the target index, so the next swap needs the next entry of
        // killCountTarget, and the kill count starts again from zero.
        IncreaseKillCountTarget();
        SetKillCount(0);
        GetLevelManager().StartMoving();
        GetUIManager().ShowCoreUI();
        GetUIManager().coreUI.SetButtons();

        yield return new WaitForSeconds(1);
        // The flag clears one second after the new side is set up, which keeps swaps from being
        // triggered during the transition.
        swapping = false;
    }

    public void EnterVillainMode()
    {
        GetSaveManager().SaveData("VillainMode", 1);

        RefreshGame();

        GetUIManager().coreUI.SetButtons();
    }

    public void EnterHeroMode()
    {
        GetSaveManager().SaveData("VillainMode", 0);

        RefreshGame();

        GetUIManager().coreUI.SetButtons();
    }

    public bool IsInVillainMode()
    {
        if (GetSaveManager().GetSaveData("VillainMode") == 1)
            return true;
        else
            return false;
    }

    public void ExitModes()
    {
    }

    public string ConvertIntToTime(int intToConvert, int size, bool showSeconds = true)
    {
        // Builds rich-text time with each unit suffix wrapped in a size tag, and skips zero units.
        // For example, 3725 seconds gives 1h, 2m and 5s, with no day part. Input 0, or seconds
        // only while showSeconds is false, gives an empty string.
        System.TimeSpan t = System.TimeSpan.FromSeconds(intToConvert);

        string formattedTime = string.Empty;

        if (t.Days > 0)
            formattedTime = t.Days + "<size=" + size + ">d </size>";

        if (t.Hours > 0)
            formattedTime += t.Hours + "<size=" + size + ">h </size>";

        if (t.Minutes > 0)
            formattedTime += t.Minutes + "<size=" + size + ">m </size>";

        if (showSeconds && t.Seconds > 0)
            formattedTime += t.Seconds + "<size=" + size + ">s</size>";

        return formattedTime;
    }

    public double GenerateEnemyMaxHealth()
    {
        // Health follows the same distance steps as gold. At distance 0 it is 300 plus 40 times
        // the modifier at step 0.
        return 300 + 40 * GetModifier((int)GetGameManager().GetDistance() / 5, 1.33f);
    }

    void OnApplicationQuit()
    {
        MarkOffline();

        // The quit time is stored as a DateTime.ToBinary string. GetOfflineTime reads it back with
        // FromBinary when the next session starts.
        GetGameManager().saveManager.SaveDataString("OfflineTime", System.DateTime.Now.ToBinary().ToString());
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            MarkOffline();

            GetGameManager().saveManager.SaveDataString("OfflineTime", System.DateTime.Now.ToBinary().ToString());
        }
        else
        {
            // On resume, offline gold and the advert and research timers are caught up with the
            // time spent paused.
            CalculateTimeOffline();
        }
    }

    public void MarkOffline()
    {
        if (InVillainMode())
        {
            // A side with no distance yet gets no stamp, so CalculateGoldOffline cannot later pay
            // it for idle time.
            if (GetEvilDistance() != 0)
                GetGameManager().saveManager.SaveDataString("EvilOfflineTime", System.DateTime.Now.ToBinary().ToString());
        }
        else
        {
            if (GetGoodDistance() != 0)
                GetGameManager().saveManager.SaveDataString("GoodOfflineTime", System.DateTime.Now.ToBinary().ToString());
        }
    }

    public void CalculateGoldOfflineWithMessage(bool armySwapped)
    {
        double goldToAdd = CalculateGoldOffline();

        // Zero means no gold, or less than a minute away. In that case any earlier pending message
        // and lastOfflineGoldAmount are kept.
        if (goldToAdd > 0)
        {
            offlineGoldMessage = goldToAdd;
            lastOfflineGoldAmount = goldToAdd;
            armySwappedMessage = armySwapped;
        }
    }

    public void CalculateTimeOffline()
    {
        // Side gold is settled first from the side's own stamp. The shared "OfflineTime" stamp is
        // then used for the advert and research timers. Both stamps are cleared when read.
        CalculateGoldOfflineWithMessage(false);
        double timeBetween = GetOfflineTime("OfflineTime");
        GetAdvertManager().AdjustForOfflineTime(timeBetween);
        GetResearchManager().AdjustForOfflineTime(timeBetween);
    }

    public double CalculateGoldOffline()
    {
        double timeBetween = 0;

        // A side with zero distance earns nothing. Its stamp is also left unread, since
        // GetOfflineTime is not called.
        if (GetDistance() == 0)
        {
            return 0;
        }

        if (InVillainMode())
            timeBetween = GetOfflineTime("EvilOfflineTime");
        else
            timeBetween = GetOfflineTime("GoodOfflineTime");

        if (timeBetween <= 0)
            return 0;

        double totalDps = GetEntityManager().GetTotalDPS(InVillainMode());
        double maxHealth = GenerateEnemyMaxHealth();

        // Seconds per kill is enemy health over DPS. For example, health 1000 and DPS 100 give 10
        // seconds, so an hour (3600 s) gives 360 kills. DPS of 0 makes the division infinite, so
        // the kill count becomes 0.
        double seconds = (maxHealth / totalDps);

        double killAmount = timeBetween / seconds;

        // Caps offline kills at two per second away, however high DPS is.
        if (killAmount > timeBetween * 2)
        {
            killAmount = timeBetween * 2;
        }

        double goldToAdd = 0;

        if (killAmount > 1)
        {
            // Offline kills pay a quarter of live gold, then the offline-gold bonus applies as a
            // percentage. For example, 360 kills with base 10 and a bonus of 20 give 360 * 10 *
            // 0.25 * 1.2 = 1080.
            goldToAdd = killAmount * CalculateBaseGoldPerEnemy() * 0.25f;

            goldToAdd *= (1 + (GetLevelManager().GetBonus(BonusID.BonusOfflineGold) / 100));

            // Gold is added once more than one kill has accrued. It is only returned, and so only
            // reported, when at least 60 seconds passed, so short absences add gold silently.
            AddGold(goldToAdd);
            if (timeBetween >= 60)
            {
                return goldToAdd;
            }
        }
        return 0;
    }

    public double GetOfflineTime(string offlineName)
    {
        System.DateTime current = System.DateTime.Now;

        double timer = 0;

        // An empty string means there is no stamp, and the result is 0 seconds.
        if (GetSaveManager().GetSaveDataString(offlineName) != string.Empty)
        {
            long binaryTime = System.Convert.ToInt64(GetSaveManager().GetSaveDataString(offlineName));

            // Convert the old time from binary to a DateTime variable
            System.DateTime oldDate = System.DateTime.FromBinary(binaryTime);

            // Use the Subtract method and store the result as a timespan variable

            System.TimeSpan difference = current.Subtract(oldDate);

            // Negative when the stored time is later than now. Callers treat any value of 0 or
            // less as no time away.
            double secondsOffline = difference.TotalSeconds;

            // Caps the time away at 172800 seconds, which is 48 hours.
            if (secondsOffline > 172800)
            {
                secondsOffline = 172800;
            }

            timer = secondsOffline;
        }

        // Clears the stamp on every read, so each absence is counted once, and a second call
        // without a new stamp returns 0.
        GetSaveManager().SaveDataString(offlineName, string.Empty);

        return timer;
    }

    public bool IsGoldDoubled()
    {
        if (goldenDevil.IsUnlocked(false))
        {
            return true;
        }

        return false;
    }

    public void RemoveAds()
    {
    }

    public bool AdvertsRemoved()
    {
        if (IsGoldDoubled())
        {
            return true;
        }

        return false;
    }

    public void StartGame()
    {
        started = true;
    }

    IEnumerator BossCountdownIEnumerator()
    {
        yield return new WaitForSeconds(1);
        // Ticks only while both the saved boss flag and the fight flag are set. The coroutine
        // keeps restarting every second either way.
        if (IsInBossFightMode() & IsInBossMode())
        {
            if (bossCountDown > 0) bossCountDown--;

            GetUIManager().coreUI.UpdateBossTime(bossCountDown);

            // Losing the fight ends both boss flags, moves the active side back 25 distance, saves
            // at once, returns to the main game and queues the defeat notification.
            if (bossCountDown <= 0)
            {
                FinishBossFightMode();
                FinishBossMode();
                SetDistance(GetDistance() - 25);
                SaveDistance();
                GetLevelManager().TravelToMainGame();
                showBossMessage = true;
            }
        }
        StartCoroutine(BossCountdownIEnumerator());
    }

    public void ApplyCompensation()
    {
    }

    void Awake()
    {
        gameManager = this;

        // A CustomID of 0 marks a fresh save. Music and sound are switched on, a random ID is
        // stored and 100 starting gems are given, once only.
        if (GetSaveManager().GetSaveData("CustomID") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);

            GetSaveManager().SaveData("CustomID", Random.Range(0, System.Int32.MaxValue));

            AddGems(100);
        }

        ApplyCompensation();

        if (!IsAmazonBuild())
        {
            Application.targetFrameRate = 60;

            playGameServices.AuthenticateUser();
        }

        // The core one-second tick starts here in Awake. The other loops wait until Start.
        StartCoroutine(CoreIEnumerator());
    }

    public void ShowLeaderboard()
    {
        playGameServices.ShowLeaderboard();
    }

    public int GetCurrentSeasonalEvent()
    {
        return GetSaveManager().GetSaveData("CurrentSeasonalEvent");
    }

    public void SaveCurrentSeasonalEvent(int amount)
    {
        GetSaveManager().SaveData("CurrentSeasonalEvent", amount);
    }

    public void BuySeasonalPackage()
    {
        seasonalIAP.ClaimReward();
    }

    void CheckSeasonalEvent()
    {
        if (IsSeasonalEventActive())
        {
            // A change of seasonal event is detected against the number saved on the last run. It
            // clears the seasonal currency and resets the seasonal chest, if one exists, so
            // nothing carries over between events.
            if (GetCurrentSeasonalEvent() != (int)currentSeasonalEvent)
            {
                SaveCurrentSeasonalEvent((int)currentSeasonalEvent);
                SetSeasonalCurrency(0);

                if (GetChestManager().GetSeasonalChest() != null)
                {
                    GetChestManager().GetSeasonalChest().ResetChest();
                }
            }
        }
    }

    public void IncreaseSeasonCurrency(int amount)
    {
        // Seasonal currency is not gained while no event is active.
        if (IsSeasonalEventActive())
            SetSeasonalCurrency(GetSeasonalCurrency() + amount);
    }

    public int GetSeasonalCurrency()
    {
        return GetSaveManager().GetSaveData("SeasonalCurrency");
    }

    public void SetSeasonalCurrency(int amount)
    {
        GetSaveManager().SaveData("SeasonalCurrency", amount);

        UpdateCurrency();
    }

    void Compatiability()
    {
        // Carries older save flags over to the IAP items, granting the golden devil and marking
        // the new player deal as bought.
        if (GetSaveManager().GetSaveData("DoubleGold") == 1)
        {
            goldenDevilIAP.ClaimReward();
        }

        if (GetSaveManager().GetSaveData("NewPlayerDeal") == 1)
        {
            newPlayerDealIAP.SetSaveString();
        }
    }

    void Start()
    {
        // The main and home locations of both sides are pressed before SetMainLocation and
        // LevelManager.Initialize run.
        GetLevelManager().FindLocationById(LocationID.EvilMain).PressLocation();
        GetLevelManager().FindLocationById(LocationID.GoodMain).PressLocation();
        GetLevelManager().FindLocationById(LocationID.EvilHome).PressLocation();
        GetLevelManager().FindLocationById(LocationID.GoodHome).PressLocation();

        GetLevelManager().SetMainLocation();

        // Distances must be loaded before the save loop starts. Otherwise its first write after
        // one second would store the zero defaults.
        goodDistance = GetSaveManager().GetSaveDataDouble("GoodDistance");
        evilDistance = GetSaveManager().GetSaveDataDouble("EvilDistance");

        GetLevelManager().Initialize();

        StartCoroutine(SaveDistanceIEnumerator());

        StartCoroutine(BossCountdownIEnumerator());

        // A saved boss mode here means the app closed during a boss fight. It is treated as a
        // loss: 25 distance is removed, the flag is cleared and the defeat message is queued.
        if (IsInBossMode())
        {
            SetDistance(GetDistance() - 25);
            SaveDistance();
            FinishBossMode();
            showBossMessage = true;
        }

        GetEntityManager().Initialize();

        GetConversationManager().Initialize();

        GetSpellManager().Initialize();

        GetResearchManager().Initialize();

        GetAchievementManager().Initialize();

        GetItemManager().Initialize();

        // The weekly event check runs only when an event location is unlocked. Its result decides
        // whether the news panel also opens the event panel.
        if (CanPlayerPlayEvents())
            showWeeklyEventNews =  GetWeeklyEventManager().CheckForNewEvent();

        GetWeeklyEventManager().Initialize();

        CheckSeasonalEvent();

        // Bonuses are calculated after the managers, events and seasonal state are set up, and
        // before RefreshGame notifies listeners.
        GetLevelManager().CalculateBonuses();

        RefreshGame();

        GetUIManager().HidePanels();
        GetUIManager().ShowCoreUI();

        GetUIManager().coreUI.HideTabs();
        GetUIManager().coreUI.PressHeroTab();

        GetMessageManager().Initialize();

        GetUIManager().coreUI.UpdatePanel();
        GetUIManager().coreUI.UpdateMenuButtons();

        StartGame();

        playGameServices.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
        playGameServices.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

        gameCenter.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
        gameCenter.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

        // Offline time is settled only after the managers and UI are ready. Any gold message it
        // sets is picked up by the message loop started next.
        CalculateTimeOffline();

        StartCoroutine(ShowMessageIEnumerator());

        // A side with zero distance, such as a new game, has its primary player's post checks
        // unlocked.
        if (GetGameManager().GetDistance() == 0)
        {
            GetEntityManager().GetPrimaryPlayer().UnlockPostChecks();
        }

        ManageDailyRefresh();

        Compatiability();

        TryToShowMessage();
    }

    public void ManageDailyRefresh()
    {
        if (CanDailyRefresh())
        {
            GetItemManager().Refresh();
            // Stores today's date at midnight, so CanDailyRefresh compares only calendar days.
            GetSaveManager().SaveDataString("LastDaily", System.DateTime.Now.Date.ToBinary().ToString());
        }
    }

    public int GetTimeToNextRefresh()
    {
        System.DateTime current = System.DateTime.Now;

        // Counts down to the next midnight by local clock. For example, 22:30:15 gives 3600 + 29 *
        // 60 + 45 = 5385 seconds. At 23:59:00 it gives 60.
        int secondsToMidnight = (23 - current.Hour) * 3600 + (59 - current.Minute) * 60 + (60 - current.Second);

        return secondsToMidnight;
    }

    public bool CanDailyRefresh()
    {
        if (GetSaveManager().GetSaveDataString("LastDaily") == string.Empty)
        {
            return true;
        }

        // Stored by ManageDailyRefresh as a DateTime.ToBinary string.
        long binaryTime = System.Convert.ToInt64(PlayerPrefs.GetString("LastDaily"));

        // Convert the old time from binary to a DateTime variable
        System.DateTime oldDate = System.DateTime.FromBinary(binaryTime);

        // Refresh is allowed once per local calendar day. Any different date, including an earlier
        // one, counts as a new day.
        if (oldDate.Date != System.DateTime.Now.Date)
        {
            return true;
        }

        return false;
    }

    public bool TryToShowMessage()
    {
        // Messages wait until the core UI is active. Only one is shown per call, in the order
        // offline gold, boss defeat, then news. News is shown only once per session.
        if (GetUIManager().activeUI == GetUIManager().coreUI)
        {
            if (offlineGoldMessage > 0)
            {
                GetUIManager().ShowNotification(NotificationType.OfflineGold, offlineGoldMessage, armySwappedMessage);
                offlineGoldMessage = 0;
                return true;
            }
            else if (showBossMessage)
            {
                GetUIManager().ShowNotification(NotificationType.BeatenByBoss);
                showBossMessage = false;
                return true;
            }
            else if (!shownNews)
            {
                shownNews = true;

                GetUIManager().ShowNewsPanel(showWeeklyEventNews);
                if (showWeeklyEventNews)
                    GetWeeklyEventManager().ShowEventPanel();

                return true;
            }
        }
        return false;
    }

    IEnumerator ShowMessageIEnumerator()
    {
        // Runs at the end of every frame, so a queued message appears as soon as the core UI
        // becomes active.
        yield return new WaitForEndOfFrame();
        TryToShowMessage();
        StartCoroutine(ShowMessageIEnumerator());
    }

    IEnumerator CoreIEnumerator()
    {
        yield return new WaitForSeconds(1);

        GetAdvertManager().CheckForVideo();
        GetAdvertManager().UpdateBoosts();

        // Runs once a second: advert checks and boosts, shop timer and the DPS display.
        GetUIManager().coreUI.shopUI.UpdateTime();

        UpdateCoreUI();
        StartCoroutine(CoreIEnumerator());
    }

    /// <summary>
    /// Tap damage gathered since the last core tick. UpdateCoreUI clears it, so the DPS display
    /// includes the taps of roughly the last second.
    /// </summary>
    double tapDamage = 0;

    public void UpdateTapDamage(double amount)
    {
        tapDamage += amount;
    }

    public void UpdateCoreUI()
    {
        double dpsCalculation = tapDamage + GetEntityManager().GetTotalDPS(InVillainMode());

        // Triple mode is checked first, so if both modes report true the multiplier is 3, not 6.
        if (GetLevelManager().IsInTripleMode())
        {
            dpsCalculation *= 3;
        }
        else if (GetLevelManager().IsInDoubleMode())
        {
            dpsCalculation *= 2;
        }

        GetUIManager().coreUI.UpdateDPSText(dpsCalculation);

        tapDamage = 0;
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL("http://www.studio.example/privacy-policy/");
    }

    public void OpenIdleEmpires()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.renlerengames.idleempires");
    }

    public void OpenIdleApocalypse()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.renlerengames.idleapocalypse");
    }

    public void IncreasePrestigeLevel()
    {
        GetSaveManager().SaveData("Prestige", GetPrestigelevel() + 1);
    }

    public int GetPrestigelevel()
    {
        return GetSaveManager().GetSaveData("Prestige");
    }

    // reset all levels
    public void Reset()
    {
        // Order matters: boss points and victories are banked while EvilVictory still reflects the
        // finished battle, before the managers and distances are reset.
        GetLevelManager().FindLocationById(LocationID.EvilHome).UnlockLocation();
        GetLevelManager().FindLocationById(LocationID.GoodHome).UnlockLocation();

        //Lock the battle if not already locked
        GetLevelManager().FindLocationById(LocationID.EvilBattle).LockLocation();
        // Both battle locations are locked. ResetDistance can unlock them again once a side
        // reaches 300 distance.
        GetLevelManager().FindLocationById(LocationID.GoodBattle).LockLocation();

        IncreasePrestigeLevel();

        IncreaseVictoryCount();

        GetWeeklyEventManager().UpdateEvent(0, 1, WeeklyEventType.Battles);
        SetBattleNumber(GetBattleNumber() + 1);

        GivePermPoints();

        // The new zero distances are saved at once, so a quit straight after prestige keeps them.
        SetEvilDistance(0);
        SetGoodDistance(0);
        SaveDistance();

        SetKillCountAmount(0);
        SetKillCount(0);

        GetSpellManager().Reset();
        GetEntityManager().Reset();
        GetLevelManager().Reset();
        GetQuestManager().Reset();
        GetItemManager().Reset();
        GetPerkManager().Reset();

        SetGold(0, true);
        SetGold(0, false);

        // Clearing both offline stamps means no offline gold is paid for time before the prestige.
        GetGameManager().saveManager.SaveDataString("EvilOfflineTime", string.Empty);
        GetGameManager().saveManager.SaveDataString("GoodOfflineTime", string.Empty);

        GetMessageManager().Reset();

        // The new run starts on a random side, with even odds.
        if (Random.Range(0, 2) == 0)
        {
            EnterVillainMode();
        }
        else
        {
            EnterHeroMode();
        }

        GetLevelManager().ReturnHome();

        GetUIManager().coreUI.PressPrestigeTab();

        GetEntityManager().UnlockPrimaryCharacter();

        gameCenter.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
        gameCenter.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

        playGameServices.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
        playGameServices.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

        // Bonuses are recalculated after the manager resets, before listeners are refreshed.
        GetLevelManager().CalculateBonuses();

        RefreshGame();
    }

    public double GetVictoryBonus(bool evil)
    {
        double bonus = 0;

        // Only the winning side gets a victory bonus percentage. It is 25, or that side's
        // BonusBossPointsForWin level bonus if that is higher. The losing side gets 0.
        if (evil)
        {
            if (GetLevelManager().EvilVictory())
            {
                bonus = 25;
                if (GetLevelManager().GetEvilBonus(BonusID.BonusBossPointsForWin) > bonus)
                {
                    bonus = GetLevelManager().GetEvilBonus(BonusID.BonusBossPointsForWin);
                }
            }
        }
        else
        {
            if (!GetLevelManager().EvilVictory())
            {
                bonus = 25;
                if (GetLevelManager().GetGoodBonus(BonusID.BonusBossPointsForWin) > bonus)
                {
                    bonus = GetLevelManager().GetGoodBonus(BonusID.BonusBossPointsForWin);
                }
            }
        }
        return bonus;
    }

    public void GivePermPoints()
    {
        double evilBossPointsVictoryBonus = GetVictoryBonus(true);
        double goodBossPointsVictoryBonus = GetVictoryBonus(false);

        // Calculate earned points:
        SetEarnedEvilBossPoints(GetEarnedEvilBossPoints() + (int)(GetUnearnedEvilBossPoints() * (1 + (evilBossPointsVictoryBonus / 100))));
        SetEarnedGoodBossPoints(GetEarnedGoodBossPoints() + (int)(GetUnearnedGoodBossPoints() * (1 + (goodBossPointsVictoryBonus / 100))));

        // The winning side also gets its flat WinnerBattlePoints bonus, after which both temporary
        // pools are emptied.
        if (GetLevelManager().EvilVictory())
        {
            SetEarnedEvilBossPoints(GetEarnedEvilBossPoints() + (int)GetLevelManager().GetEvilBonus(BonusID.WinnerBattlePoints));
        }
        else
        {
            SetEarnedGoodBossPoints(GetEarnedGoodBossPoints() + (int)GetLevelManager().GetGoodBonus(BonusID.WinnerBattlePoints));
        }

        SetUnearnedEvilBossPoints(0);
        SetUnearnedGoodBossPoints(0);
    }

    public int GetVictoryCount(bool evil)
    {
        if(evil)
            return GetSaveManager().GetSaveData("EvilVictories");
        else
            return GetSaveManager().GetSaveData("GoodVictories");
    }

    public void IncreaseVictoryCount()
    {
        // Counts the win for whichever side EvilVictory reports, not for the active side.
        if (GetLevelManager().EvilVictory())
            GetSaveManager().SaveData("EvilVictories", GetVictoryCount(true) + 1);
        else
            GetSaveManager().SaveData("GoodVictories", GetVictoryCount(false) + 1);
    }

    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }

    public void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    public void SetGems(int gemAmount)
    {
        GetSaveManager().SaveData("Gems", gemAmount);

        UpdateCurrency();
    }

    public void AddGems(int gemAmount)
    {
        // Negative amounts spend gems. This method does no check itself, so callers must test
        // GetGems first.
        SetGems(GetGems() + gemAmount);
        GetUIManager().coreUI.PulseAmount(2);
    }

    public int GetGems()
    {
        return GetSaveManager().GetSaveData("Gems");
    }

    public void AddGold(double amount, bool evil)
    {
        // Reads the named side's gold key directly, so gold can go to the inactive side. The
        // overload below always uses the active side.
        SetGold(GetSaveManager().GetSaveDataDouble(evil ? "EvilGold" : "GoodGold") + amount, evil);
        GetUIManager().coreUI.PulseAmount(1);
    }

    public void AddGold(double amount)
    {
        SetGold(GetGold() + amount, InVillainMode());
        GetUIManager().coreUI.PulseAmount(1);
    }

    public void SetGold(double amount, bool evil)
    {
        if (evil)
        {
            GetSaveManager().SaveDataDouble("EvilGold", amount);
        }
        else
        {
            GetSaveManager().SaveDataDouble("GoodGold", amount);
        }

        // Every gold change refreshes currency listeners and re-checks the gold achievement.
        UpdateCurrency();
        GetLevelManager().CheckGoldAchievement();
    }

    public double GetGold()
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveDataDouble("EvilGold");
        }
        else
        {
            return GetSaveManager().GetSaveDataDouble("GoodGold");
        }
    }

    public void UpdateCurrency()
    {
        if (updateCurrency != null)
        {
            updateCurrency();
        }
    }
}
