/*
 * Runs the main gameplay loop for whichever side is active (good or villain): distance travel, the
 * timed modes bought with gems (dash, gold rain, doom), the good-vs-evil battle, moving between
 * locations, the tap-rate damage boost and the per-side bonus tables. Initialize unlocks locations
 * within the saved distance, then starts movement and the tap-check coroutine. After that,
 * LateUpdate adds distance every frame while moving. Coroutines communicate through shared boolean
 * flags: dash, doom and rainFalling end their modes, and battling, charging and battleOver gate
 * the battle. The travelling flag blocks overlapping transitions. CalculateBonuses must zero both
 * bonus tables before other managers add into them through IncreaseBonusAmount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelManager : GameClass
{
    /// <summary>
    /// Played before a location switch and again before the game resets after a battle.
    /// </summary>
    public Transitioner transitioner;
    public Coin coin;
    public Coin evilBossPoint;
    public Coin goodBossPoint;
    public Coin gem;
    /// <summary>
    /// isMoving is toggled only through StartMoving and StopMoving so the moving event fires once
    /// per change; movement is a second gate read by IsMoving, and while it is false IsMoving
    /// reports false even if isMoving is true.
    /// </summary>
    bool isMoving;
    bool movement = true;
    /// <summary>
    /// Set by Travel and cleared at the end of TravelIEnumerator; while true, further Travel calls
    /// are ignored.
    /// </summary>
    bool travelling;
    /// <summary>
    /// Together with charging and battleOver this defines IsInBattleMode; all three are cleared
    /// only by Reset.
    /// </summary>
    bool battling;
    bool charging;
    bool battleOver;

    /// <summary>
    /// tapReward counts down remaining boosted 2-second tap windows (above zero means double mode).
    /// tapCoolDown counts windows until a new reward can be granted. tapsThisWindow counts taps
    /// since the last check.
    /// </summary>
    private int tapReward;
    private int tapCoolDown;
    private int tapsThisWindow;
    private bool doubleMode;
    private bool tripleMode;

    /// <summary>
    /// Gem prices for the three modes. dashCost is also the base duration in seconds of dash and
    /// doom, and the tap cooldown in windows.
    /// </summary>
    const int dashCost = 15;
    const int goldRainCost = 30;
    const int doomCost = 50;



    /// <summary>
    /// Raised on every start/stop change of movement; subscribers such as Mascot read IsMoving to
    /// learn the new state.
    /// </summary>
    public delegate void Moving();
    public event Moving moving;
    public Location[] goodLocations;
    public Location[] evilLocations;
    /// <summary>
    /// Sorted copy of the active side's locations, rebuilt by RefreshLocationList; it stays empty,
    /// and GetNextLocation returns null, until that method runs.
    /// </summary>
    List<Location> newLocationsList = new List<Location>();
    /// <summary>
    /// Comparison for List.Sort giving ascending distance; battle locations sort by the game's
    /// current battle distance.
    /// </summary>
    int SortByDistance(Location p1, Location p2)
    {
        return p1.GetLocationDistance().CompareTo(p2.GetLocationDistance());
    }
    /// <summary>
    /// Scans in ascending distance and returns the first location farther than the current distance
    /// that is still locked. Example: distances 10, 25, 40, current distance 12, 25 locked →
    /// returns the 25 location. Returns null if the list is empty or nothing qualifies.
    /// </summary>
    public Location GetNextLocation()
    {
        double distance = GetGameManager().GetDistance();
        if (newLocationsList.Count > 0)
        {
            for(int i=0; i < newLocationsList.Count;i++)
            {
                if(distance<newLocationsList[i].GetLocationDistance()&& !newLocationsList[i].IsLocationUnlocked())
                {
                    return newLocationsList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Needs an exact integer match with GetLocationDistance, searching only the requested side;
    /// returns null when none matches.
    /// </summary>
    public Location GetLocationByDistance(int distance, bool evil)
    {
        Location[] locations = goodLocations;
        if (evil)
        {
            locations = evilLocations;
        }

        for (int i=0; i < locations.Length;i++)
        {
            if(distance==locations[i].GetLocationDistance())
            {
                return locations[i];
            }
        }
        return null;
    }
    bool rainFalling;
    bool doom;
    bool dash;
    public Location activeLocation;
    public FingerTouchAnim goodTap;
    public FingerTouchAnim evilTap;
    public bool GoldRainMode()
    {
        return rainFalling;
    }
    public bool DoomMode()
    {
        return doom;
    }
    public bool DashMode()
    {
        return dash;
    }
    /// <summary>
    /// Read-increment-write of the persistent counter, followed by an achievement check with the
    /// new totals.
    /// </summary>
    public void TrackEnemyKill()
    {
        GetSaveManager().SaveData("EnemiesKilled", GetEnemyKills() + 1);
        CheckKillsAchievement();
    }
    public int GetEnemyKills()
    {
        return GetSaveManager().GetSaveData("EnemiesKilled");
    }
    public void TrackBossKill()
    {
        GetSaveManager().SaveData("BossesKilled", GetBossKills() + 1);
        CheckKillsAchievement();
    }
    public int GetBossKills()
    {
        return GetSaveManager().GetSaveData("BossesKilled");
    }
    public void CheckAllAchievements()
    {
        CheckLocationAchievements();
        CheckGoldAchievement();
        CheckKillsAchievement();
    }
    /// <summary>
    /// Passes the current running totals; both kill achievements are rechecked whichever counter
    /// changed.
    /// </summary>
    public void CheckKillsAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementBossesKilled, GetBossKills());
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementEnemiesKilled, GetEnemyKills());
    }
    public void CheckGoldAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementGold, GetGameManager().GetGold());
    }
    public void CheckLocationAchievements()
    {
        for (int i=0; i < goodLocations.Length;i++)
        {
            goodLocations[i].CheckAchievement();
        }

        for (int i = 0; i < evilLocations.Length; i++)
        {
            evilLocations[i].CheckAchievement();
        }
    }
    /// <summary>
    /// Does nothing while dash is already active. Otherwise it charges 15 gems, sets the flag,
    /// refreshes the UI and starts the timer that clears it. With too few gems it only shows a
    /// notification and charges nothing.
    /// </summary>
    public void Dash()
    {
        if (!DashMode())
        {
            if (GetGameManager().GetGems() >= dashCost)
            {
                GetGameManager().AddGems(-dashCost);
                dash = true;
                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();
                StartCoroutine(DashModeIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency,CostsType.Gems);
            }
        }
    }
    /// <summary>
    /// Same pattern as Dash with a 30-gem price; rainFalling is cleared by the coroutine after its
    /// last drop.
    /// </summary>
    public void RainGold()
    {
        if (!GoldRainMode())
        {
            if (GetGameManager().GetGems() >= goldRainCost)
            {
                GetGameManager().AddGems(-goldRainCost);
                rainFalling = true;
                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();
                StartCoroutine(GoldRainIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
        }
    }
    /// <summary>
    /// Starts two coroutines: a timer that clears doom, and a fireball loop that keeps running
    /// while doom is true.
    /// </summary>
    public void Doom()
    {
        if (!DoomMode())
        {
            if (GetGameManager().GetGems() >= doomCost)
            {
                GetGameManager().AddGems(-doomCost);
                doom = true;
                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();
                StartCoroutine(DoomModeIEnumerator());
                StartCoroutine(FireBallsIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationType.NotEnoughCurrency, CostsType.Gems);
            }
        }
    }
    public void ShowBattleConfirm()
    {
        GetUIManager().ShowNotification(NotificationType.Battle);
    }
    /// <summary>
    /// Duration is dashCost plus the dash-length bonus truncated to int; for example, a bonus of
    /// 4.7 gives 15 + 4 = 19 seconds. The panel refreshes half a second after the mode text.
    /// </summary>
    IEnumerator DashModeIEnumerator()
    {
        yield return new WaitForSeconds(dashCost+(int)GetBonus(BonusID.BonusDashLength));
        dash = false;
        GetUIManager().coreUI.UpdateModeText();
        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }
    /// <summary>
    /// Fires after a random 0.2–0.6 second gap. Damage is ten times the active side's total DPS,
    /// read again before each shot, so DPS changes during doom take effect at once.
    /// </summary>
    IEnumerator FireBallsIEnumerator()
    {

        while (DoomMode())
        {
            yield return new WaitForSeconds(0.2f + Random.Range(0.0f, 0.4f));
            double newDamage = GetEntityManager().GetTotalDPS(InVillainMode())*10;
            GetSpellManager().FireFireBallSpell(newDamage);
        }
    }
    /// <summary>
    /// Doom uses the same dashCost base as dash, extended by the doom-length bonus truncated to
    /// int.
    /// </summary>
    IEnumerator DoomModeIEnumerator()
    {
        yield return new WaitForSeconds(dashCost + (int)GetBonus(BonusID.BonusDoomLength));
        doom = false;
        GetUIManager().coreUI.UpdateModeText();
        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }
    /// <summary>
    /// Drops five sweeps of 20 pickups at y = 2, one every 0.05 s, alternating left-to-right and
    /// right-to-left; each coin is worth one hundredth of GetGoldForGoldRain, so all 100 coins
    /// together pay out that amount (e.g. 5000 → 50 per coin). The gem-or-gold choice is made once
    /// per rain.
    /// </summary>
    IEnumerator GoldRainIEnumerator()
    {   
        double goldAmount = GetGameManager().GetGoldForGoldRain()/100;
        bool dropGem = false;
        // The integer Random.Range excludes its maximum, giving 0–99; <= 10 accepts 11 values, an
        // 11% chance, and only when the free Midas touch bonus is positive. A gem rain drops 100
        // gems of value 1.
        if (GetBonus(BonusID.BonusFreeMidasTouch) > 0 && Random.Range(0,100) <=10)
        {
            dropGem = true;
        }
        // x = -7 + 0.5i runs from -7 to 2.5.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7f + (i * 0.5f), 2, 0), goldAmount);
            }
        }
        // x = 4 - 0.5i runs back from 4 to -5.5.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(4f + (i * -0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(4f + (i * -0.5f), 2, 0), goldAmount);
            }
        }
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7f + (i * 0.5f), 2, 0), goldAmount);
            }
        }
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(4f + (i * -0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(4f + (i * -0.5f), 2, 0), goldAmount);
            }
        }
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7f + (i * 0.5f), 2, 0), goldAmount);
            }
        }
        // The mode ends half a second after the last drop, about 5.5 seconds after the rain
        // started.
        yield return new WaitForSeconds(0.5f);
        rainFalling = false;
        GetUIManager().coreUI.UpdateModeText();
        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }

    
    /// <summary>
    /// Searches good locations first, then evil, and returns null if the ID is absent; callers pass
    /// the result straight to SetLocation or Travel.
    /// </summary>
    public Location FindLocationById(LocationID newLocation)
    {
        for(int i=0; i < goodLocations.Length;i++)
        {
            if (goodLocations[i].locationID == newLocation)
            {
                return goodLocations[i];
            }
        }
        for (int i = 0; i < evilLocations.Length; i++)
        {
            if (evilLocations[i].locationID == newLocation)
            {
                return evilLocations[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Switches immediately, with no transition and no UI refresh, unlike TravelToMainGame.
    /// </summary>
    public void SetMainLocation()
    {
        LocationID locationID = LocationID.GoodMain;
        if (InVillainMode())
        {
            locationID = LocationID.EvilMain;
        }
        SetLocation(FindLocationById(locationID));
    }
    /// <summary>
    /// Clears every battle flag so IsInBattleMode becomes false, puts the active side at its home
    /// location and refreshes UI, game, camera and conversation state.
    /// </summary>
    public void Reset()
    {
        battling=false;
        charging=false;
        battleOver=false;
        if (InVillainMode())
        {
            SetLocation(FindLocationById(LocationID.EvilHome));
        }
        else
        {
            SetLocation(FindLocationById(LocationID.GoodHome));
        }
        UpdateLocation();
    }

    /// <summary>
    /// Picks the boss-point prefab for the active side, clones it at the given position and
    /// initializes its Coin component with the value and side; a clone without Coin is left
    /// uninitialized.
    /// </summary>
    public void InstantiateBossPoint(Vector3 spawnPosition, int value)
    {
        Coin bossPointPrefab = goodBossPoint;
        if (InVillainMode())
        {
            bossPointPrefab = evilBossPoint;
        }
        Transform bossPoint = Instantiate(bossPointPrefab.transform, spawnPosition, Quaternion.identity);
        if (bossPoint.GetComponent<Coin>() != null)
        {
            bossPoint.GetComponent<Coin>().Initialize(value,InVillainMode());
        }
    }
    public void InstantiateGem(Vector3 spawnPosition, int value)
    {
        Transform newGem = Instantiate(gem.transform, spawnPosition, Quaternion.identity);
        if (newGem.GetComponent<Coin>() != null)
        {
            newGem.GetComponent<Coin>().Initialize(value, InVillainMode());
        }
    }
    public void InstantiateCoin(Vector3 spawnPosition, double value)
    {
        Transform newCoin = Instantiate(coin.transform, spawnPosition, Quaternion.identity);
        if (newCoin.GetComponent<Coin>() != null)
        {
            newCoin.GetComponent<Coin>().Initialize(value,InVillainMode());
        }
    }
    /// <summary>
    /// True from the moment StartBattle sets charging, through the fight and the post-battle wait,
    /// until Reset clears the flags.
    /// </summary>
    public bool IsInBattleMode()
    {
        if(battling)
        {
            return true;
        }
        if (charging)
        {
            return true;
        }
        if (battleOver)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The guard stops a second start while any battle phase is active; the fight itself begins
    /// after the 4-second countdown.
    /// </summary>
    public void StartBattle()
    {
        if (!IsInBattleMode())
        {
            charging = true;
            GetUIManager().coreUI.HideTabs();
            GetUIManager().coreUI.UpdateMenuButtons();
            StartCoroutine(BattleCountDown());
            GetMessageManager().RequestNewMessage("And so a great battle was fought...");
        }
    }
    /// <summary>
    /// Each side's interval is its own DPS divided by the opponent's, clamped to 0.5–5 seconds.
    /// Example: good 200, evil 50 → good 4, evil 0.25 raised to 0.5. If evil DPS is 0, the good
    /// ratio is infinite and clamps to 5, while evil's 0 becomes 0.5.
    /// </summary>
    IEnumerator BattleCountDown()
    {
        yield return new WaitForSeconds(4f);
        GetEntityManager().StopBattleMovement();
        battling = true;
        double goodDPS = GetEntityManager().GetTotalDPS(false);
        double evilDPS = GetEntityManager().GetTotalDPS(true);
        float goodDeathTime = (float)(goodDPS / evilDPS);
        float evilDeathTime = (float)(evilDPS / goodDPS);
        if (goodDeathTime > 5)
        {
            goodDeathTime = 5;
        }
        if (goodDeathTime < 0.5f)
        {
            goodDeathTime = 0.5f;
        }
        if (evilDeathTime > 5)
        {
            evilDeathTime = 5;
        }
        if (evilDeathTime < 0.5f)
        {
            evilDeathTime = 0.5f;
        }
        StartCoroutine(GoodBattleIEnumerator(goodDeathTime));
        StartCoroutine(EvilBattleIEnumerator(evilDeathTime));
        GetMessageManager().RequestNewMessage("A true battle of Good Vs Evil...");
    }
    /// <summary>
    /// Waits the interval plus 0–1 s of jitter, then calls BattleDie(false). When that reports true
    /// the battle ends; otherwise the coroutine restarts itself with the same interval. Once
    /// battleOver is set, both side loops stop at their next wake-up.
    /// </summary>
    IEnumerator GoodBattleIEnumerator(float deathTime)
    {
        yield return new WaitForSeconds(deathTime + Random.Range(0f, 1f));
        if (!IsBattleOver())
        {
            if (GetEntityManager().BattleDie(false))
            {
                BattleVictory();
            }
            else
            {
                StartCoroutine(GoodBattleIEnumerator(deathTime));
            }
        }
    }
    IEnumerator EvilBattleIEnumerator(float deathTime)
    {
        yield return new WaitForSeconds(deathTime + Random.Range(0f,1f));
        if (!IsBattleOver())
        {
            if(GetEntityManager().BattleDie(true))
            {
                BattleVictory();
            }
            else
            {
                StartCoroutine(EvilBattleIEnumerator(deathTime));
            }
        }
    }
    public bool IsCharging()
    {
        return charging;
    }
    public bool IsBattleOver()
    {
        return battleOver;
    }
    /// <summary>
    /// The winner is decided by comparing DPS at this moment, not by which side's loop triggered
    /// the call. After 8 seconds the transition plays, and 2 seconds later the whole game resets.
    /// </summary>
    public void BattleVictory()
    {
        battleOver = true;
        GetEntityManager().StopBattleMovement();
        if (EvilVictory()) {
            GetMessageManager().RequestNewMessage("But, ultimately, Evil triumphed...");
            GetMessageManager().RequestNewMessage("As it so often does...");
        }
        else
        {
            GetMessageManager().RequestNewMessage("But Evil was held at bay...");
            GetMessageManager().RequestNewMessage("For now...");
        }
        StartCoroutine(BattleOverIEnumerator());
    }
    IEnumerator BattleOverIEnumerator()
    {
        yield return new WaitForSeconds(8f);
        transitioner.Play();
        yield return new WaitForSeconds(2f);
        GetGameManager().Reset();
    }
    public bool Battling()
    {
        return battling;
    }
    /// <summary>
    /// Ties in total DPS count as an evil victory.
    /// </summary>
    public bool EvilVictory()
    {
        if (GetEntityManager().GetTotalDPS(true) >= GetEntityManager().GetTotalDPS(false)) {
            return true;
        }
        return false;
    }
    public void TravelToMainGame()
    {
        LocationID locationID = LocationID.GoodMain;
        if (InVillainMode())
        {
            locationID = LocationID.EvilMain;
        }
        Travel(FindLocationById(locationID));
    }
    
    /// <summary>
    /// Switches home immediately with no transition and without checking the travelling flag.
    /// </summary>
    public void ReturnHome()
    {
        if (InVillainMode())
        {
            SetLocation(GetLevelManager().FindLocationById(LocationID.EvilHome));
            UpdateLocation();
        }
        else
        {
            SetLocation(GetLevelManager().FindLocationById(LocationID.GoodHome));
            UpdateLocation();
        }
    }
    /// <summary>
    /// Copies the active side's locations and sorts them by distance; GetNextLocation depends on
    /// this having been run for the current side.
    /// </summary>
    public void RefreshLocationList()
    {
        Location[] newLocations = goodLocations;
        if (InVillainMode())
        {
            newLocations = evilLocations;
        }
        newLocationsList.Clear();
        for (int i = 0; i < newLocations.Length; i++)
        {
            newLocationsList.Add(newLocations[i]);
        }
        newLocationsList.Sort(SortByDistance);
    }
    /// <summary>
    /// Refreshes UI panels, menu buttons, game state and camera for the new location and ends any
    /// open conversation.
    /// </summary>
    void UpdateLocation()
    {
        GetUIManager().UpdatePanels();
        GetUIManager().coreUI.UpdateMenuButtons();
        GetGameManager().RefreshGame();
        GetCameraManager().UpdateCamera();
        GetConversationManager().FinishConversation();
        GetUIManager().coreUI.SetButtons();
    }
    public void TravelToSeasonal()
    {
        if (InVillainMode())
        {
            Travel(FindLocationById(LocationID.EvilSeasonal));
        }
        else
        {
            Travel(FindLocationById(LocationID.GoodSeasonal));
        }
    }
    public void TravelToEvent()
    {
        if (InVillainMode())
        {
            Travel(FindLocationById(LocationID.EvilEvent));
        }
        else
        {
            Travel(FindLocationById(LocationID.GoodEvent));
        }
    }
    /// <summary>
    /// Ignored during boss mode, during a swap, or while a previous transition is still running.
    /// </summary>
    public void Travel(Location newLocation)
    {
        if (GetGameManager().IsInBossMode())
        {
            return;
        }
        if (GetGameManager().IsSwapping())
        {
            return;
        }
        if (!travelling)
        {
            travelling = true;
            StartCoroutine(TravelIEnumerator(newLocation));
        }
    }
    /// <summary>
    /// The location changes 1 second into the transition, and travelling stays set for 1 more
    /// second, so travel is locked for 2 seconds in total. Arriving at either event location checks
    /// whether a new weekly event should start and may open its panel.
    /// </summary>
    IEnumerator TravelIEnumerator(Location newLocation)
    {
        transitioner.Play();
        yield return new WaitForSeconds(1f);
        SetLocation(newLocation);
        GetSoundManager().ChangeMusic();
        UpdateLocation();
        GetUIManager().coreUI.SetToDefaultUI();
        GetUIManager().coreUI.SetButtons();
        // The non-short-circuit | evaluates both comparisons; for these bools the result matches
        // ||.
        if ((newLocation.locationID == LocationID.EvilEvent) | (newLocation.locationID == LocationID.GoodEvent))
        {
            GetWeeklyEventManager().CheckToStartNewEvent();
            if (GetWeeklyEventManager().ShouldShowEventPanel())
            {
                GetUIManager().ShowNewsPanel(true);
                GetWeeklyEventManager().ShowEventPanel();
            }
        }
        yield return new WaitForSeconds(1f);
        travelling = false;
    }
    public bool IsTravelling()
    {
        return travelling;
    }
    public void SetLocation(Location newLocation)
    {
        activeLocation = newLocation;
    }
    /// <summary>
    /// For each side, unlocks every location whose distance is within that side's saved distance,
    /// and unlocks its secondLocation with it; e.g. evil distance 30 with locations at 10, 30 and
    /// 45 unlocks the first two. A zero-distance location is considered only if it is the battle
    /// location, checked against the battle distance. This method only unlocks and never locks.
    /// </summary>
    public void Initialize()
    {
        for (int i=0; i < evilLocations.Length;i++)
        {
            if (evilLocations[i].locationDistance != 0)
            {
                if (evilLocations[i].locationDistance <= GetGameManager().GetEvilDistance())
                {
                    evilLocations[i].UnlockLocation();
                    if (evilLocations[i].secondLocation != null)
                    {
                        evilLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
            else if (evilLocations[i].locationID == LocationID.EvilBattle)
            {
                if (evilLocations[i].GetLocationDistance() <= GetGameManager().GetEvilDistance())
                {
                    evilLocations[i].UnlockLocation();
                    if (evilLocations[i].secondLocation != null)
                    {
                        evilLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
        }
        for (int i = 0; i < goodLocations.Length; i++)
        {
            if (goodLocations[i].locationDistance!=0)
            {
                if (goodLocations[i].locationDistance <= GetGameManager().GetGoodDistance())
                {
                    goodLocations[i].UnlockLocation();
                    if (goodLocations[i].secondLocation != null)
                    {
                        goodLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
            else if (goodLocations[i].locationID == LocationID.GoodBattle)
            {
                if (goodLocations[i].GetLocationDistance() <= GetGameManager().GetGoodDistance())
                {
                    goodLocations[i].UnlockLocation();
                    if (goodLocations[i].secondLocation != null)
                    {
                        goodLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
        }
        // Movement and the tap-check loop start only after unlocking.
        StartMoving();
        StartCoroutine(CheckTapsPerSecond());
    }
    /// <summary>
    /// Base 1 plus BonusSpeed/100 capped at 1, so at most 2; e.g. a bonus of 40 gives 1.4. Dash
    /// replaces the result with 3 regardless of the bonus.
    /// </summary>
    float moveSpeed = 1f;
    public float GetMoveSpeed()
    {
        float speed = moveSpeed;
        float bonus = (float)(GetLevelManager().GetBonus(BonusID.BonusSpeed)/100);
        if (bonus > 1)
        {
            bonus = 1;
        }
        speed += bonus;
        if (DashMode())
        {
            speed = 3f;
        }
        return speed;
    }
    /// <summary>
    /// Reports movement only at the main location and only while both movement gates are on.
    /// </summary>
    public bool IsMoving()
    {
        if (IsMainLocation())
        {
            if (!movement)
            {
                return false;
            }
            return isMoving;
        }
        return false;
    }
    /// <summary>
    /// Raises the moving event only on an actual change, so repeated calls don't notify again.
    /// </summary>
    public void StartMoving()
    {
        if (!isMoving)
        {
            isMoving = true;
            if (moving != null)
            {
                moving();
            }
        }
    }
    public void StopMoving()
    {
        if (isMoving)
        {
            isMoving = false;
            if (moving != null)
            {
                moving();
            }
        }
    }
    /// <summary>
    /// Adds deltaTime × speed / 2 to the distance each frame; at speed 1.4 that is 0.7 units per
    /// second. Only a positive gain is reported to the weekly distance event.
    /// </summary>
    void LateUpdate()
    {
        if (GetLevelManager().IsMoving())
        {
            double oldDistance = GetGameManager().GetDistance();
            GetGameManager().SetDistance(GetGameManager().GetDistance() + Time.deltaTime * GetMoveSpeed()/2);
            double newDistance = GetGameManager().GetDistance();
            if (newDistance > oldDistance)
            {
                GetWeeklyEventManager().UpdateEvent(newDistance - oldDistance, 1, WeeklyEventType.Distance);
            }
        }
    }

    /// <summary>
    /// Triple mode requires both an active tap reward and the tripleMode flag.
    /// </summary>
    public bool IsInTripleMode()
    {
        if (tapReward > 0)
        {
            if (tripleMode)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsInDoubleMode()
    {
        if (tapReward >0)
        {
            return true;
        }
        return false;
    }
    public void RegisterATap()
    {
        tapsThisWindow++;
    }
    public void TurnDoubleModeOff()
    {
        tapReward = 0;
    }
    /// <summary>
    /// Runs every 2 seconds. With no cooldown and at least 12 taps, it grants a reward of 5 and a
    /// cooldown of 15; both then drop by 1 each window, and any window under 12 taps ends the
    /// reward at once. Example: sustained tapping enters double mode in window 1 (reward 4 after
    /// decrement) and leaves it in window 5 when reward hits 0; the cooldown reaches 0 at window
    /// 15, so the earliest new reward is window 16.
    /// </summary>
    IEnumerator CheckTapsPerSecond()
    {
        yield return new WaitForSeconds(2);

        if (tapCoolDown == 0)
        {
            if (tapsThisWindow >= 12)
            {
                tapReward = 5;
                tapCoolDown = dashCost;
            }
        }
        
        bool showTripleMode = false;
        // Only when already in double mode: 16 or more taps restart the cooldown at 15 and qualify
        // this window for triple mode.
        if (doubleMode)
        {
            if (tapsThisWindow >= 16)
            {
                tapCoolDown = dashCost;
                showTripleMode = true;
            }
        }
        if (tapsThisWindow < 12)
        {
            tapReward = 0;
        }
        if (tapCoolDown>0)
        {
            tapCoolDown--;
        }
        if (tapReward > 0)
        {
            tapReward--;
        }

        // Reset before the mode decision; taps registered during the next wait count toward the
        // next check.
        tapsThisWindow = 0;
        if (IsInDoubleMode())
        {
            if (!doubleMode)
            {
                doubleMode = true;
                EnterDoubleMode();
            }
            else
            {
                // Triple mode also requires a positive triple-damage bonus and is entered at most
                // once per double-mode stretch, since tripleMode stays set until double mode ends.
                if (GetBonus(BonusID.BonusTripleDamage)>0 )
                {
                    if (!tripleMode)
                    {
                        if (showTripleMode)
                        {
                            tripleMode = true;
                            EnterDoubleMode();
                        }
                    }
                }
            }
        }
        else
        {
            if (doubleMode)
            {
                doubleMode = false;
                tripleMode = false;
                ExitDoubleMode();
            }
        }




        // Restarts itself rather than looping, so the check continues for the lifetime of this
        // component.
        StartCoroutine(CheckTapsPerSecond());
    }
    public void EnterDoubleMode()
    {
        GetUIManager().coreUI.UpdateModeText();
    }
    public void ExitDoubleMode()
    {
        GetUIManager().coreUI.UpdateModeText();
    }
    /// <summary>
    /// Per-side bonus tables indexed by (int)BonusID; any BonusID value of 100 or more would be out
    /// of range.
    /// </summary>
    double[] evilBonuses = new double[100];
    double[] goodBonuses = new double[100];
    public double GetBonus(BonusID newBonusID)
    {
        if (InVillainMode())
        {
            return GetEvilBonus(newBonusID);
        }
        return GetGoodBonus(newBonusID);
    }
    public double GetEvilBonus(BonusID newBonusID)
    {
        return evilBonuses[(int)newBonusID];
    }
    public double GetGoodBonus(BonusID newBonusID)
    {
        return goodBonuses[(int)newBonusID];
    }

    /// <summary>
    /// Both tables are zeroed first because IncreaseBonusAmount only adds; without clearing, a
    /// recalculation would add the same contributions again.
    /// </summary>
    public void CalculateBonuses()
    {
        for (int i=0; i < goodBonuses.Length;i++)
        {
            goodBonuses[i] = 0;
        }
        for (int i = 0; i < evilBonuses.Length; i++)
        {
            evilBonuses[i] = 0;
        }

        GetResearchManager().CalculateBonuses(true);
        GetResearchManager().CalculateBonuses(false);
        GetItemManager().CalculateBonuses(true);
        GetItemManager().CalculateBonuses(false);
        GetEntityManager().CalculateBonuses(true);
        GetEntityManager().CalculateBonuses(false);
        GetPerkManager().CalculateBonuses(true);
        GetPerkManager().CalculateBonuses(false);

    }
    public void IncreaseBonusAmount(BonusID bonusID, double amount, bool evil)
    {
        if (evil)
        {
            evilBonuses[(int)bonusID] += amount;
        }
        else
        {
            goodBonuses[(int)bonusID] += amount;
        }
    }
}
