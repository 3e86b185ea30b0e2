/*
 * Drives research through Play's commands at each research location for both armies, and checks
 * spells, army shots, mines and the bonuses they add. ArmyHero and Villain change the game only
 * through save keys; Villain restarts so the saved mode loads, and callers must carry on with the
 * Play it returns. Balances before and after each purchase show the costs: 2000 − 400 for the
 * three spells, 3000 − 2500 for a home research. Timers are read from printed countdowns using
 * regexes that allow a second either way.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>Spells, research at each research location, army shots and mines, run through the Main scene.</summary>
public class ResearchTests
{
    static GameManager Game => Play.Game;

    /// <summary>The first hero after the main one stands in the army at the given level, so the army has DPS (the main hero's taps are not counted in it).</summary>
    static void ArmyHero(bool evil, int level)
    {
        // First throws if no purchased non-main hero exists for that army.
        PlayerEntity hero = (evil ? Game.entityManager.evilPlayers : Game.entityManager.goodPlayers).First(p => !p.main && p.purchased);
        Game.saveManager.SaveData(hero.entityID + "Unlocked", 1);
        // Only the save is written. Tests read the DPS figures right after this call, without a
        // restart.
        Game.saveManager.SaveData(hero.entityID + "Level", level);
    }

    /// <summary>The game goes on with the evil army (as saved after a swap).</summary>
    static Play Villain(Play play)
    {
        // The mode is only read when the game loads, hence the restart. The new Play must replace
        // the caller's.
        Game.saveManager.SaveData("VillainMode", 1);
        return play.Restart();
    }

    static Research Find(ResearchID id) => Game.researchManager.FindResearchByID(id);

    /// <summary>Buys the three spells of the army in play from the research tab of the main location.</summary>
    static string BuySpells(Play play) => play.Do("tap spellButton PressResearchTab", "tap researchButton PressButton", "tap nextPageButton ChangePageNumber",
        "tap researchButton PressButton", "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "show CoreUI");

    [Fact]
    public void GoodSpellsBurnFreezeAndStrikeThenCoolDown()
    {
        Play play = new Play();
        // The front enemy stands at the army, under the thunder cloud.
        Game.saveManager.SaveDataFloat("GoodEnemy1", 1);
        // Restart so the saved enemy position is loaded.
        play = play.Restart();
        ArmyHero(false, 0);
        Game.AddGold(2000, false);
        Assert.Contains("tabTitle: Spells", BuySpells(play));
        // 2000 − 400 means the three good spells cost 1600 gold together.
        Assert.Equal(400, Game.GetGold());
        EnemyEntity enemy = Game.entityManager.GetFirstActiveEnemy();
        double health = enemy.GetTempHealth();

        string screen = play.Do("tap spell1 ActivateSpell", "wait 1.5", "show CoreUI");
        Assert.True(enemy.GetTempHealth() < health);
        // After 1.5 s the first spell's countdown shows 58 or 59 s, which implies a one-minute
        // cooldown; the button is disabled meanwhile.
        Assert.Matches("spell1Cooldown: 5[89]s", screen);
        Assert.False(Game.uiManager.coreUI.spell1.interactable);
        health = enemy.GetTempHealth();
        // A second cast during the cooldown must leave the enemy's health unchanged.
        play.Do("tap spell1 ActivateSpell", "wait 1.5");
        Assert.Equal(health, enemy.GetTempHealth());

        screen = play.Do("tap spell2 ActivateSpell", "wait 0.5", "show CoreUI");
        Assert.Matches("spell2Cooldown: 1m 59s|spell2Cooldown: 2m", screen);
        health = enemy.GetTempHealth();
        // While the second spell is active, 10 damage takes 20 health, so damage is doubled.
        enemy.DamageEntity(10, false);
        Assert.Equal(health - 20, enemy.GetTempHealth(), 3);

        health = enemy.GetTempHealth();
        screen = play.Do("tap spell3 ActivateSpell", "wait 3", "show CoreUI");
        Assert.True(enemy.GetTempHealth() < health);
        // 56 or 57 s past two minutes after a 3 s wait gives a three-minute cooldown.
        Assert.Matches("spell3Cooldown: 2m 5[67]s", screen);

        // After seven more seconds the doubling has worn off, and 10 damage takes only 10.
        play.Do("wait 7");
        health = enemy.GetTempHealth();
        enemy.DamageEntity(10, false);
        Assert.Equal(health - 10, enemy.GetTempHealth(), 3);
    }

    [Fact]
    public void EvilSpellsGrowBlastAndFrenzyThenCoolDown()
    {
        Play play = new Play();
        // The front enemy stands at the army, where the souls come down (enemies walk in while the army moves).
        Game.saveManager.SaveDataFloat("EvilEnemy1", -1);
        play = Villain(play);
        ArmyHero(true, 0);
        Game.AddGold(2000, true);
        Assert.Contains("tabTitle: Spells", BuySpells(play));
        // Reseeded after the restart and the purchases, so the tap rolls compared below are the
        // same each run.
        UnityEngine.Random.InitState(6);
        EnemyEntity enemy = Game.entityManager.GetFirstActiveEnemy();

        double health = enemy.GetTempHealth();
        play.Do("tap tapArea MainPlayerTap");
        double tap = health - enemy.GetTempHealth();
        string screen = play.Do("tap spell2 ActivateSpell", "wait 1", "show CoreUI");
        Assert.Matches("spell2Cooldown: 1m 59s|spell2Cooldown: 2m", screen);
        health = enemy.GetTempHealth();
        play.Do("tap tapArea MainPlayerTap");
        // A tap after the second evil spell does more damage than the tap measured before it.
        Assert.True(health - enemy.GetTempHealth() > tap);

        health = enemy.GetTempHealth();
        screen = play.Do("tap spell3 ActivateSpell", "wait 3", "show CoreUI");
        Assert.True(enemy.GetTempHealth() < health);
        Assert.Matches("spell3Cooldown: 2m 5[67]s", screen);

        health = enemy.GetTempHealth();
        screen = play.Do("tap spell1 ActivateSpell", "wait 2", "show CoreUI");
        Assert.True(enemy.GetTempHealth() < health);
        // 57 or 58 s after a 2 s wait: the same one-minute cooldown as the good first spell.
        Assert.Matches("spell1Cooldown: 5[78]s", screen);
    }

    [Fact]
    public void HomeResearchCountsDownAndSpeedsUpWithGems()
    {
        Play play = new Play();
        play.Travel(LocationID.GoodHome);
        play.Do("tap homeResearchButton PressHomeTab");
        // A new game has no gold, so the first home research is refused. Yes only closes the
        // dialog.
        Assert.Contains("coreName: Not enough Gold", play.Do("tap researchButton1 PressButton", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton");
        Game.AddGold(3000, false);

        string screen = play.Do("tap researchButton1 PressButton", "wait 5", "show researchButton1");
        Assert.Contains("researchText: Researching...", screen);
        // 3000 − 2500 is a 500-gold research. Five seconds into it, 55 s remain, so it runs for 60
        // s.
        Assert.Equal(2500, Game.GetGold());
        Assert.Equal(55, Find(ResearchID.GoodHomeGreatHall).GetCurrentResearchTime());

        screen = play.Do("tap researchButton1 PressButton", "show ConfirmUI");
        Assert.Contains("confirm: Speed Up", screen);
        // Under three minutes left costs 1 gem to speed up, so 100 → 99; the research then
        // completes at once.
        Assert.Contains("costAmount: 1", screen);
        screen = play.Do("tap yesButton PressYesButton", "show researchButton1");
        Assert.Equal(99, Game.GetGems());
        Assert.Contains("researchNext: Next: +20%", screen);
        Assert.DoesNotContain("Researching", screen);

        screen = play.Do("tap researchButton1 PressButton", "show researchButton1");
        // The next level costs the remaining 2500 and shows a two-minute time.
        Assert.Equal(0, Game.GetGold());
        Assert.Contains("researchTime: 2m", screen);
        Assert.Contains("researchSpeedCost: -1", screen);
    }

    [Fact]
    public void ALocationResearchesOneTechAtATime()
    {
        Play play = new Play();
        Game.AddGold(1000, false);
        Game.AddEarnedBossPoints(20);
        play.Travel(LocationID.GoodHome);
        play.Do("tap homeResearchButton PressHomeTab", "tap researchButton1 PressButton");
        // A second home research is refused while the first runs, and only the first's 500 gold is
        // spent.
        Assert.Contains("generalDesc: You can only research one tech at a time at the Castle.", play.Do("tap researchButton2 PressButton", "show ConfirmUI"));
        Assert.Equal(500, Game.GetGold());
        // 61 s outlasts the first research's 60 s, so the second can then start and spend the
        // other 500.
        string screen = play.Do("tap yesButton PressYesButton", "wait 61", "tap researchButton2 PressButton", "show researchButton2");
        Assert.Contains("researchText: Researching...", screen);
        Assert.Equal(0, Game.GetGold());

        // Researcher counts down in the lab until its speed-up ends it; then Time Warp may start.
        play.Travel(LocationID.GoodLab);
        screen = play.Do("tap researchButton PressButton", "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "show ConfirmUI");
        Assert.Contains("generalDesc: You can only research one tech at a time at the Laboratory.", screen);
        // The first lab research took 10 of the 20 boss points. Speeding it up with gems frees the
        // lab for Time Warp, which spends the last 10.
        Assert.Equal(10, Game.GetEarnedBossPoints());
        screen = play.Do("tap yesButton PressYesButton", "tap previousPageButton ChangePageNumber", "tap researchButton PressButton", "tap yesButton PressYesButton",
            "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "show researchButton");
        Assert.Contains("researchName: Time Warp", screen);
        Assert.Contains("researchText: Researching...", screen);
        Assert.Equal(0, Game.GetEarnedBossPoints());
    }

    [Fact]
    public void ResearchIsBoughtAndUpgradedAtBarracksLabCursesAndPits()
    {
        Play play = new Play();
        Game.AddGold(6000, false);
        Game.AddEarnedBossPoints(30);
        play.Travel(LocationID.GoodBarracks);
        string screen = play.Do("show researchButton", "tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton",
            "tap researchButton PressButton", "show researchButton");
        Assert.Contains("researchName: Archers", screen);
        Assert.Contains("researchNext: Hire", screen);
        Assert.Contains("researchLevel: (1)", screen);
        Assert.Contains("researchText: Hiring...", screen);
        // The archers' purchase at the barracks uses up all 6000 gold.
        Assert.Equal(0, Game.GetGold());

        // The lab takes boss points: Time Warp researches for 5 minutes (2 gems to speed up), then levels up.
        play.Travel(LocationID.GoodLab);
        screen = play.Do("tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton",
            "tap researchButton PressButton", "show CoreUI");
        Assert.Contains("tabTitle: Lab", screen);
        Assert.Contains("researchName: Time Warp", screen);
        Assert.Contains("researchText: Researching...", screen);
        Assert.Equal(0, Game.GetEarnedBossPoints());
        Assert.Equal(97, Game.GetGems());

        play = Villain(play);
        Game.AddGold(8500, true);
        play.Travel(LocationID.EvilCurses);
        screen = play.Do("tap researchButton PressButton", "tap researchButton PressButton", "show CoreUI");
        Assert.Contains("tabTitle: Temple", screen);
        Assert.Contains("researchNext: Next: 10.0%", screen);
        Assert.Equal(1, Find(ResearchID.EvilCursesPoison).GetLevel());
        // The first poison level at the curses location costs 2500 of the 8500 gold.
        Assert.Equal(6000, Game.GetGold());

        play.Travel(LocationID.EvilPit);
        screen = play.Do("tap pitResearchButton PressResearchTab", "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "tap researchButton PressButton",
            "show researchButton", "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "show CoreUI");
        Assert.Contains("researchName: Plunder", screen);
        Assert.Contains("researchLevel: Lvl 2/3", screen);
        Assert.Contains("tabTitle: Pits", screen);
        Assert.Contains("researchName: Chains", screen);
        Assert.Contains("researchNext: Maxed", screen);
        // The pit's two purchases spend the last 6000 gold and 50 gems (97 → 47); Chains shows
        // Maxed once done.
        Assert.Equal(47, Game.GetGems());
        Assert.Equal(0, Game.GetGold());
    }

    [Fact]
    public void BonusesReachTheDpsAndGoldFigures()
    {
        Play play = new Play();
        ArmyHero(false, 20);
        double dps = Game.entityManager.GetTotalDPS(false);
        // The DPS readout shows the floored total DPS.
        Assert.Contains("dpsText: " + Math.Floor(dps) + " DPS", play.Do("wait 1", "show CoreUI"));
        Game.AddGold(1000, false);
        play.Travel(LocationID.GoodHome);
        play.Do("tap homeResearchButton PressHomeTab", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "tap researchButton1 PressButton",
            "tap researchButton1 PressButton", "tap yesButton PressYesButton", "tap mainButton TravelToMainGame", "wait 3");
        // The home research on the third page raises the DPS by 10%, and the readout shows the
        // floor of dps × 1.1.
        Assert.Contains("dpsText: " + Math.Floor(dps * 1.1) + " DPS", play.Do("show CoreUI"));

        play = Villain(play);
        Game.AddGold(2000, true);
        play.Travel(LocationID.EvilPit);
        Assert.Contains("mineQuantity: 40", play.Do("show goldMine"));
        string screen = play.Do("tap pitResearchButton PressResearchTab", "tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton",
            "tap nextPageButton ChangePageNumber", "tap researchButton PressButton", "tap minesButton PressMineClaimTab", "show goldMine");
        // 40 → 48 after the pit research is a 20% rise in the gold mine's shipment.
        Assert.Contains("mineQuantity: 48", screen);
    }

    /// <summary>Whether an object of that name comes on the scene within the given seconds.</summary>
    static bool Comes(Play play, string name, int seconds)
    {
        // Polls every 0.1 s, ten times per second asked for. The name match has no active check,
        // unlike FindCage.
        for (int i = 0; i < seconds * 10; i++)
        {
            play.Do("wait 0.1");
            if (UnityEngine.EngineLoop.SceneObjects.Any(g => g.name == name))
                return true;
        }
        return false;
    }

    [Fact]
    public void FireArrowsTheMascotAndGemRainComeOnlyWithTheirBonuses()
    {
        Play play = new Play();
        Game.AddGold(6000, false);
        play.Travel(LocationID.GoodBarracks);
        play.Do("tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton", "tap mainButton TravelToMainGame", "wait 2.5");
        Assert.True(Comes(play, "Arrows", 6));
        // Plain arrows come once archers are hired; fire arrows and the mascot do not come without
        // their bonuses.
        Assert.False(Comes(play, "FireArrows", 6));
        Assert.False(Comes(play, "GoodMascot", 1));
        // The gem powers open once an achievement is done.
        Game.saveManager.SaveData("PowersButton", 1);
        play.Do("wait 0.2", "tap powersButton PressGemTab");
        // These dice let a gold rain fall as gems when Midas Touch is owned.
        UnityEngine.Random.InitState(14);
        play.Do("tap goldRainButton RainGold");
        // Without Midas Touch, the same seed's gold rain gives no gem.
        Assert.False(Comes(play, "Gem", 6));

        // The Midas Touch perk as a tower leaves it saved; it counts from the next purchase, Fire Arrows at the barracks.
        play.Travel(LocationID.GoodBarracks);
        Game.saveManager.SaveData("PerkMidasTouchUnlockedGood", 1);
        Assert.Contains("researchDesc: Set the archers' arrows alight. Fire arrows do +25% damage.",
            play.Do("tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "show ResearchUI"));
        play.Do("tap researchButton PressButton", "tap mainButton TravelToMainGame");
        Assert.True(Comes(play, "FireArrows", 6));
        play.Do("tap powersButton PressGemTab");
        UnityEngine.Random.InitState(14);
        play.Do("tap goldRainButton RainGold");
        // With Midas Touch owned and fire arrows bought, the same seed now gives a gem.
        Assert.True(Comes(play, "Gem", 1));

        // The Mascot taken at a tower marches beside the army at once, and again after a new launch.
        play = FightingTests.Strong();
        Game.entityManager.SaveLastTower(-50);
        // Both proposals are fixed so that slot 1 is the Mascot whatever the dice give.
        Game.perkManager.SaveProposedPerk(PerkID.PerkMascot, 1);
        Game.perkManager.SaveProposedPerk(PerkID.PerkMidasTouch, 2);
        FightingTests.KillGroupAt(play, 48);
        play.Do("wait 4", "tap perkButton1 PressButton");
        Assert.True(Comes(play, "GoodMascot", 1));
        // After a restart the mascot is loaded from the save and appears again.
        Assert.True(Comes(play.Restart(), "GoodMascot", 1));
    }

    [Fact]
    public void ArmyUnitsAndTheCannonFireShotsThatHit()
    {
        Play play = new Play();
        Game.AddGold(7000, false);
        play.Travel(LocationID.GoodBarracks);
        // The first pass turns no page ("wait 0"); each pass buys with two presses and a yes, on
        // three pages in all. The gems go 100 → 97.
        foreach (string page in new[] { "wait 0", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber" })
            play.Do(page, "tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton");
        Assert.Equal(97, Game.GetGems());
        play.Do("tap mainButton TravelToMainGame", "wait 2.5");
        // The hero joins after the return, so it is counted in the DPS but does not fight.
        ArmyHero(false, 0);
        // Fixed dice so that which shots land in 24 s is the same every run.
        UnityEngine.Random.InitState(3);
        double dps = Game.entityManager.GetTotalDPS(false);
        EnemyEntity enemy = Game.entityManager.GetFirstActiveEnemy();
        double health = enemy.GetTempHealth();
        play.Do("wait 24");
        // A rock does ten times the DPS, a potion one and a half, an arrow a quarter: in 24 s at most 2 rocks,
        // 3 potions and 5 arrows land, so the damage tells how many of each hit.
        double shots = (health - enemy.GetTempHealth()) / dps;
        Assert.True(shots >= 10, "a rock hits");
        Assert.True(shots % 10 >= 1.5, "a potion hits");
        // Worked example: 2 rocks, 1 potion and 2 arrows make 22 × DPS; 22 % 10 = 2 ≥ 1.5; 2 % 1.5
        // = 0.5, and 0.5 / 0.25 = 2 arrows.
        Assert.True(Math.Round(shots % 10 % 1.5 / 0.25) >= 1, "an arrow hits");

        play = Villain(play);
        Game.AddGold(2000, true);
        play.Travel(LocationID.EvilHome);
        play.Do("tap homeResearchButton PressHomeTab", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "tap researchButton2 PressButton",
            "tap researchButton2 PressButton", "tap yesButton PressYesButton", "tap mainButton TravelToMainGame", "wait 2.5");
        ArmyHero(true, 2);
        enemy = Game.entityManager.GetFirstActiveEnemy();
        health = enemy.GetTempHealth();
        play.Do("wait 50");
        // The evil home research on the third page is bought, then the damage over 50 s is
        // expected to equal exactly 20 times the evil army's total DPS.
        Assert.Equal(health - 20 * Game.entityManager.GetTotalDPS(true), enemy.GetTempHealth(), 3);
    }

    [Fact]
    public void MinesPayWhenReadyAndNotBefore()
    {
        Play play = Villain(new Play());
        play.Travel(LocationID.EvilPit);
        string screen = play.Do("show MineClaimUI");
        Assert.Contains("tabTitle: Mines", play.Do("show CoreUI"));
        Assert.Contains("mineTime: Collect", screen);
        // Each mine pays once; the second presses find both buttons disabled. The gems go 100 →
        // 110 and the gold 0 → 40.
        screen = play.Do("tap gemMine PressButton", "tap goldMine PressButton", "tap gemMine PressButton", "tap goldMine PressButton", "wait 1", "show MineClaimUI");
        Assert.Contains("gemMine is not interactable", screen);
        Assert.Contains("goldMine is not interactable", screen);
        Assert.Equal(110, Game.GetGems());
        Assert.Equal(40, Game.GetGold());
        // Just after collecting, the countdown shows 23 h 59 m, so the interval is a day.
        Assert.Contains("mineTime: 23h 59m", screen);

        // Thirteen hours away: the gold mine is ready again, the gem mine not yet.
        Game.saveManager.SaveDataString("OfflineTime", DateTime.Now.AddHours(-13).ToBinary().ToString());
        // resume re-reads the offline stamp. After 13 h the gold mine pays another 40 (40 → 80),
        // and the gem mine is still locked.
        screen = play.Do("resume", "tap minesButton PressMineClaimTab", "tap gemMine PressButton", "tap goldMine PressButton");
        Assert.Contains("gemMine is not interactable", screen);
        Assert.Equal(110, Game.GetGems());
        Assert.Equal(80, Game.GetGold());
    }

    [Fact]
    public void SpeedUpCostsOneGemAndOneMoreForEachFullThreeMinutesAfterTheFirst()
    {
        Play play = new Play();
        Game.AddEarnedBossPoints(10);
        play.Travel(LocationID.GoodLab);
        // A fresh lab research shows 4 gems to speed up.
        Assert.Contains("costAmount: 4", play.Do("tap researchButton PressButton", "tap researchButton PressButton", "show ConfirmUI"));
        Research lab = Find(ResearchID.GoodLabResearch);
        // The cost is 1 + floor((seconds − 1) / 180): 180 → 1, 181 → 2, 360 → 2, 361 → 3.
        foreach ((int seconds, int gems) in new[] { (1, 1), (180, 1), (181, 2), (360, 2), (361, 3) })
        {
            lab.SetCurrentResearchTime(seconds);
            Assert.Equal(gems, Game.researchManager.CalculateGemCost(lab));
        }
    }

    [Fact]
    public void TimedResearchFinishesAfterItsTime()
    {
        Play play = new Play();
        Game.AddGold(500, false);
        play.Travel(LocationID.GoodHome);
        // The research runs 60 s, so it is still locked at 58 s and done at 61.
        play.Do("tap homeResearchButton PressHomeTab", "tap researchButton1 PressButton", "wait 58");
        Research hall = Find(ResearchID.GoodHomeGreatHall);
        Assert.False(hall.IsUnlocked());
        // Reopening the tab refreshes the button so it shows the next level.
        Assert.Contains("researchNext: Next: +20%", play.Do("wait 3", "tap homeResearchButton PressHomeTab", "show researchButton1"));
        Assert.True(hall.IsUnlocked());
        Assert.False(hall.IsResearching());
    }

    [Fact]
    public void MineSpeedResearchHalvesTheMineIntervals()
    {
        Play play = Villain(new Play());
        play.Travel(LocationID.EvilPit);
        string screen = play.Do("tap pitResearchButton PressResearchTab", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "tap researchButton PressButton",
            "tap minesButton PressMineClaimTab", "tap gemMine PressButton", "tap goldMine PressButton", "show MineClaimUI");
        Assert.Contains("mineDesc: Gain a gem shipment every 12h.", screen);
        Assert.Contains("mineDesc: Gain a gold shipment every 6h.", screen);
        // The mine-speed research halves the intervals to 12 h (43200 s) and 6 h (21600 s). The
        // ranges allow for a few seconds passing after the mines are collected.
        Assert.InRange(Game.researchManager.GetGemMineTime(), 43190, 43200);
        Assert.InRange(Game.researchManager.GetGoldMineTime(), 21590, 21600);
    }
}
