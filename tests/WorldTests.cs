/*
 * Drives a fresh or resumed game through a scripted Play and checks walking, location unlocks,
 * travel, gem powers, the final battle and battle-distance reset against the live GameManager.
 * Most tests set up saved state through Resume, which writes values, saves the distance and
 * restarts, so the checks see the state as loaded at startup. The helpers read the result back in
 * three ways: the text a `show` prints, the scene objects by name, and the core UI's active menu
 * found by reflection.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the world does (walking and unlocks, travel, gem powers, the final battle and prestige) and the rules it rests on.</summary>
public class WorldTests
{
    static GameManager Game => Play.Game;

    /// <summary>Writes the given saved state, then quits and starts again on it, as a player coming back later.</summary>
    static Play Resume(Play play, Action write)
    {
        // The state is written before the distance is saved and the game restarted, so the
        // restarted Play loads these values rather than the ones it had before.
        write();
        Game.SaveDistance();
        return play.Restart();
    }

    /// <summary>The front enemy is still far up the road (x 60), so the army walks on for a while.</summary>
    static void EnemyFarAway()
    {
        // Only enemy 1 is placed far ahead at x 60; enemies 2 and 3 are set to 0.
        Game.entityManager.SaveEnemyPosition(1, 60);
        Game.entityManager.SaveEnemyPosition(2, 0);
        Game.entityManager.SaveEnemyPosition(3, 0);
    }

    /// <summary>The text a `show` printed for the given field.</summary>
    static string Shown(string shown, string field) =>
        shown.Split('\n').First(line => line.StartsWith(field + ": ")).Substring(field.Length + 2).Trim();

    /// <summary>The location menu of the core UI that is on (the persistent buttons aside).</summary>
    static string Menu() =>
        string.Join(",", typeof(CoreUI).GetFields().Where(f => f.Name.EndsWith("MenuButtons") && f.Name != "persistantMenuButtons")
            .Where(f => ((Component)f.GetValue(Game.uiManager.coreUI)).gameObject.activeSelf).Select(f => f.Name.Replace("MenuButtons", "")));

    /// <summary>
    /// First throws when no scene object has the name, so a missing object fails the test at once.
    /// </summary>
    static GameObject Object(string name) => EngineLoop.SceneObjects.First(g => g.name == name);

    static int Count(string name) => EngineLoop.SceneObjects.Count(g => g.name == name);

    [Fact]
    public void ArmyWalksAtTheMainLocationAndLocationsUnlockAtTheirDistance()
    {
        Play play = Resume(new Play(), EnemyFarAway);
        // The first token of distanceText is the step count. After 4 seconds at half a step per
        // second it may read 1 or 2, depending on where the walk started, so only the range is
        // checked.
        int steps = int.Parse(Shown(play.Do("wait 4", "show CoreUI"), "distanceText").Split(' ')[0]);
        Assert.InRange(steps, 1, 2);
        // Four more seconds add exactly two steps to whatever was read first.
        Assert.Contains("distanceText: " + (steps + 2), play.Do("wait 4", "show CoreUI"));

        // No steps away from the main location.
        play.Travel(LocationID.GoodHome);
        double distance = Game.GetDistance();
        play.Do("wait 3");
        // The distance is unchanged after 3 seconds away from the main road.
        Assert.Equal(distance, Game.GetDistance());

        Assert.Contains("Next: Barracks", play.Do("tap mainButton TravelToMainGame", "wait 2.1", "tap travelButton PressTravelTab", "show TravelUI"));
        // A good distance of 100 unlocks Barracks and Seasonal but not Prison, and the next target
        // moves on to Dungeon.
        play = Resume(play, () => Game.SetGoodDistance(100));
        string shown = play.Do("tap travelButton PressTravelTab", "show TravelUI");
        Assert.Contains("Next: Dungeon", shown);
        Assert.True(Game.levelManager.FindLocationById(LocationID.GoodBarracks).IsLocationUnlocked());
        Assert.True(Game.levelManager.FindLocationById(LocationID.GoodSeasonal).IsLocationUnlocked());
        Assert.False(Game.levelManager.FindLocationById(LocationID.GoodPrison).IsLocationUnlocked());

        // The new location's button pulses until it is pressed.
        Transform button = Object("GoodBarracksTravel").transform;
        float peak = 0;
        // Eight samples 0.1 s apart track the largest scale reached, since the pulse is never at
        // its peak at one fixed moment.
        for (int i = 0; i < 8; i++)
        {
            play.Do("wait 0.1");
            peak = Math.Max(peak, button.localScale.x);
        }
        Assert.True(peak > 1.05f);
        play.Do("tap GoodBarracksTravel Travel", "wait 2.1");
        Assert.Equal(LocationID.GoodBarracks, Game.levelManager.activeLocation.locationID);
        // Once the location is travelled to, its button is back at a scale of exactly 1.
        Assert.Equal(1f, button.localScale.x);
    }

    /// <summary>Each place of a side, the tab its arrival opens and the menu it shows.</summary>
    static readonly (string place, string tab, string menu)[] goodPlaces =
    {
        ("Barracks", "Research", "barracks"), ("Prison", "UnlockCharacter", "prison"), ("Lab", "Research", "lab"), ("Shop", "Shop", "shop"),
        ("Hermit", "Cheat", "cheat"), ("Battle", "Battle", "battle"), ("Home", "Prestige", "home"),
    };
    static readonly (string place, string tab, string menu)[] evilPlaces =
    {
        ("Curses", "Research", "curses"), ("Pit", "MineClaim", "mine"), ("Prison", "UnlockCharacter", "prison"), ("Shop", "Shop", "shop"),
        ("Hermit", "Cheat", "cheat"), ("Battle", "Battle", "battle"), ("Home", "Prestige", "home"),
    };

    /// <summary>Travels from the map to each place of the side, then to the event and seasonal sites and back to the road.</summary>
    static void Visit(Play play, string side, (string place, string tab, string menu)[] places)
    {
        // The event and seasonal sites are added after the side's own places, so every side visits
        // nine locations.
        foreach ((string place, string tab, string menu) in places.Append(("Event", "Event", "event")).Append(("Seasonal", "Chest", "seasonal")))
        {
            // Arriving at the event site may bring the event's news first; closing it shows the core UI.
            play.Do("tap travelButton PressTravelTab", "tap " + side + place + "Travel Travel", "wait 2.1", place == "Event" ? "tap newsCloseButton ReturnToGame" : "wait 0");
            Assert.Equal(side + place, Game.levelManager.activeLocation.locationID.ToString());
            UITab shownTab = Game.uiManager.coreUI.activeTab;
            Assert.Equal(tab + "UI", shownTab.GetType().Name);
            Assert.True(shownTab.panel.gameObject.activeInHierarchy);
            Assert.Equal(menu, Menu());
            Assert.Equal(side + place + "Music", Game.soundManager.GetComponent<AudioSource>().clip.name);
            Assert.Equal(side + place + "Background", Game.backgroundManager.activeBackgrounds.Single().name);
            // The camera size is 7 for the battle site and 5.7 for every other place in the list.
            Assert.Equal(place == "Battle" ? 7f : 5.7f, Game.cameraManager.targetSize);
        }
        // Checked after the loop, so this is the wipe texture left by the last travel.
        Assert.StartsWith(side + "Transition", Game.levelManager.transitioner.WipeScreen.InConfig.Texture.name);
        play.Do("tap travelButton PressTravelTab", "tap " + side + "MainTravel Travel", "wait 2.1");
        Assert.IsType<HeroUI>(Game.uiManager.coreUI.activeTab);
        Assert.Equal("core", Menu());
        Assert.Equal(side + "Main", Game.levelManager.activeLocation.locationID.ToString());
        // Back on the main road, three backgrounds are active, where each place showed a single
        // one.
        Assert.Equal(3, Game.backgroundManager.activeBackgrounds.Count);
    }

    [Fact]
    public void TravelOpensEachLocationWithItsTabAndMenuAndNotALockedOne()
    {
        Play play = new Play();
        // GoodBarracks is locked at the start, so the tap is refused and the army stays at
        // GoodMain.
        Assert.Contains("GoodBarracksTravel is not interactable", play.Do("tap travelButton PressTravelTab", "tap GoodBarracksTravel Travel", "wait 2.1"));
        Assert.Equal(LocationID.GoodMain, Game.levelManager.activeLocation.locationID);

        play = Resume(play, () =>
        {
            // A distance of 1000 on both sides, plus the unlocked Home locations, opens every
            // place that Visit needs.
            Game.SetGoodDistance(1000);
            Game.SetEvilDistance(1000);
            Game.levelManager.FindLocationById(LocationID.GoodHome).UnlockLocation();
            Game.levelManager.FindLocationById(LocationID.EvilHome).UnlockLocation();
        });
        Visit(play, "Good", goodPlaces);
        // Setting VillainMode to 1 and restarting switches play to the Evil side.
        play = Resume(play, () => Game.saveManager.SaveData("VillainMode", 1));
        Visit(play, "Evil", evilPlaces);
    }

    [Fact]
    public void GemPowersTakeTheirGemsAndDoWhatTheySay()
    {
        Play play = new Play();
        // Gold per coin is a hundredth of the gold-rain total, so gold banked divided by it counts
        // the coins already collected.
        double perCoin = Game.GetGoldForGoldRain() / 100;
        // The powers button shows once an achievement is done.
        Game.saveManager.SaveData("PowersButton", 1);
        Assert.Contains("dashText: Move at x3 normal speed for 15 secs.", play.Do("wait 0.2", "tap powersButton PressGemTab", "show GemUI"));

        play.Do("tap dashButton Dash");
        // The asserts trace a fresh 100 gems: the dash leaves 85 (cost 15), gold rain 55 (cost
        // 30), doom 5 (cost 50).
        Assert.Equal(85, Game.GetGems());
        Assert.Equal(3f, Game.levelManager.GetMoveSpeed());
        Assert.False(Game.uiManager.coreUI.gemUI.dashButton.interactable);

        Assert.Contains("mode: Raining Gold", play.Do("tap goldRainButton RainGold", "wait 1", "show CoreUI"));
        Assert.Equal(55, Game.GetGems());
        play.Do("wait 10");
        // A hundred drops, each a hundredth of the rain: lying on the road or already paid.
        Assert.Equal(100, Count("Coin") + (int)Math.Round(Game.GetGold() / perCoin));

        Assert.Contains("mode: DOOM (x25 Damage)", play.Do("tap doomButton Doom", "wait 2", "show CoreUI"));
        Assert.Equal(5, Game.GetGems());
        Assert.True(Count("FireBall") > 0);
        // A trip away and back, with no enemy on the road meanwhile, does not stop the fireballs.
        play.Travel(LocationID.GoodShop);
        play.Travel(LocationID.GoodMain);
        // Fireballs present right after the trip are recorded, so a later one that is not among
        // them shows that new fireballs still spawn.
        GameObject[] fallen = EngineLoop.SceneObjects.Where(g => g.name == "FireBall").ToArray();
        play.Do("wait 2");
        Assert.Contains(EngineLoop.SceneObjects, g => g.name == "FireBall" && !fallen.Contains(g));

        play.Do("wait 7");
        // After the 15-second powers have run out, no mode is still on.
        Assert.False(Game.levelManager.DashMode() || Game.levelManager.GoldRainMode() || Game.levelManager.DoomMode());
        // Five gems are below the dash's cost of 15, so the confirm dialog refuses it and the gems
        // stay at 5.
        Assert.Contains("Not enough Gems", play.Do("tap powersButton PressGemTab", "tap dashButton Dash", "show ConfirmUI"));
        Assert.Equal(5, Game.GetGems());
        Assert.False(Game.levelManager.DashMode());
    }

    [Fact]
    public void FinalBattleWonResetsTheRunToTheNextPrestigeLevel()
    {
        Play play = new Play();
        play = Resume(play, () =>
        {
            Game.SetGoodDistance(300);
            Game.SetGold(5000, false);
            // A hero of Good's that fights: the side with more DPS wins.
            Game.saveManager.SaveData(Game.entityManager.goodPlayers[1].entityID + "Unlocked", 1);
            Game.SetUnearnedGoodBossPoints(200);
            Game.SetUnearnedEvilBossPoints(200);
        });
        string shown = play.Do("tap travelButton PressTravelTab", "tap GoodBattleTravel Travel", "wait 2.1", "show CoreUI");
        Assert.Contains("tabTitle: Battle", shown);
        Assert.Contains("goodOutcomeText: Victory", shown);
        Assert.Contains("goodBonus: +25% win bonus", shown);
        // With the +25% win bonus, 200 unearned points show as the reward. They bank as 200 × 1.25
        // = 250 for Good.
        Assert.Contains("goodReward: +200", shown);

        Assert.Contains("Battle to prestige!", play.Do("tap battleButton ShowBattleConfirm", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton", "wait 6");
        Assert.True(Game.levelManager.Battling());
        // Six seconds into the battle, Evil's battle army list is already empty.
        Assert.Empty(Game.entityManager.battleEvilPlayers);

        shown = play.Do("wait 12", "show CoreUI");
        Assert.Equal("BattleTransition", Game.levelManager.transitioner.FadeScreen.InConfig.Texture.name);
        Assert.False(Game.levelManager.IsInBattleMode());
        Assert.Equal(1, Game.GetPrestigelevel());
        Assert.Equal(1, Game.GetVictoryCount(false));
        Assert.Equal(250, Game.GetEarnedGoodBossPoints());
        // The losing side banks its 200 unearned points without a bonus, and both unearned pools
        // drop to 0.
        Assert.Equal(200, Game.GetEarnedEvilBossPoints());
        Assert.Equal(0, Game.GetUnearnedGoodBossPoints() + Game.GetUnearnedEvilBossPoints());
        // A prestige resets the distance and gold to 0 and locks the battle site again, while Home
        // stays unlocked.
        Assert.Equal(0, Game.GetTotalDistance());
        Assert.Equal(0, Game.GetGold());
        Assert.False(Game.levelManager.FindLocationById(LocationID.GoodBattle).IsLocationUnlocked());
        Assert.True(Game.levelManager.FindLocationById(LocationID.GoodHome).IsLocationUnlocked());
        Assert.True(Game.levelManager.activeLocation.locationID is LocationID.GoodHome or LocationID.EvilHome);
        Assert.Contains("tabTitle: Victories", shown);
        Assert.Contains("levelText: lvl 1", shown);
        Assert.Contains("goldBonus: +10%", shown);
        Assert.Contains("dpsBonus: +15%", shown);
        Assert.Contains("battleDistance: 300 steps", shown);
        // At a battle distance of 300 there is nothing to reset, so the button stays off.
        Assert.False(Game.uiManager.coreUI.prestigeUI.resetButton.interactable);
    }

    [Fact]
    public void ArmyWalksHalfItsSpeedInStepsAndADashMakesItThree()
    {
        Play play = Resume(new Play(), () =>
        {
            EnemyFarAway();
            Game.saveManager.SaveData("PowersButton", 1);
        });
        play.Do("tap powersButton PressGemTab");
        Assert.Equal(1f, Game.levelManager.GetMoveSpeed());
        double start = Game.GetDistance();
        play.Do("wait 2");
        // At a move speed of 1, two seconds cover one step, so steps are half the speed per
        // second. The tolerance is 3 decimal places.
        Assert.Equal(1, Game.GetDistance() - start, 3);

        play.Do("tap dashButton Dash");
        start = Game.GetDistance();
        play.Do("wait 2");
        // A dash raises the speed to 3, and the same two seconds then cover three steps.
        Assert.Equal(3, Game.GetDistance() - start, 3);
        // 2 + 13.5 = 15.5 seconds is past the dash's 15, so the speed is back to 1.
        play.Do("wait 13.5");
        Assert.Equal(1f, Game.levelManager.GetMoveSpeed());
    }

    [Fact]
    public void WinnerBanksUnearnedBossPointsWithItsBonus()
    {
        new Play();
        Game.SetUnearnedGoodBossPoints(200);
        Game.SetUnearnedEvilBossPoints(200);
        // Good holds the Champion perk (+10 for a battle won), which Evil's win does not earn.
        Game.saveManager.SaveData(PerkID.PerkWinnerBattlePoints + "UnlockedGood", 1);
        // The bonuses are recalculated so the perk just saved is counted before the winner is
        // decided.
        Game.levelManager.CalculateBonuses();
        Assert.True(Game.levelManager.EvilVictory());
        Game.GivePermPoints();
        // Evil, the winner, banks 200 + 25% = 250, while Good keeps its plain 200.
        Assert.Equal(250, Game.GetEarnedEvilBossPoints());
        Assert.Equal(200, Game.GetEarnedGoodBossPoints());
        Assert.Equal(0, Game.GetUnearnedGoodBossPoints() + Game.GetUnearnedEvilBossPoints());

        // Evil's premium hero draws on Evil's army even while Good is played, so Lance at level 4 outweighs it.
        foreach (string key in new[] { EntityID.GoodKnight + "Unlocked", EntityID.EvilMinotaur + "Purchased", EntityID.EvilMinotaur + "Unlocked" })
            Game.saveManager.SaveData(key, 1);
        // The saved level is 3, which the comment above counts as Lance at level 4.
        Game.saveManager.SaveData(EntityID.GoodKnight + "Level", 3);
        Assert.False(Game.levelManager.EvilVictory());
    }

    [Fact]
    public void BattleDistanceResetTakes250GemsOnlyAbove300()
    {
        Play play = new Play();
        Game.AddGems(200);
        play.Travel(LocationID.GoodHome);
        Assert.Contains("resetButton is not interactable", play.Do("tap resetButton StartResetDistance"));
        // With the button refused, the 100 starting gems plus the 200 added stay at 300, and the
        // distance stays at 300.
        Assert.Equal(300, Game.GetGems());
        Assert.Equal(300, Game.GetBattleDistance());

        Game.SetBattleNumber(3);
        // At battle number 3 the battle distance reads 500, which is above 300, so a reset is
        // offered.
        Assert.Equal(500, Game.GetBattleDistance());
        Assert.Contains("Reset your battle distance back to 300", play.Do("tap victoriesButton PressPrestigeTab", "tap resetButton StartResetDistance", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton");
        // The confirmed reset takes 250 of the 300 gems, leaving 50, and the battle distance
        // returns to 300.
        Assert.Equal(50, Game.GetGems());
        Assert.Equal(300, Game.GetBattleDistance());
    }
}
