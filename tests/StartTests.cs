using System;
using UnityEngine;
using Xunit;

/// <summary>What the start does: boot, save and resume, offline earnings, messages and hints.</summary>
public class StartTests
{
    static UIManager UI => Play.Game.uiManager;

    /// <summary>A new game whose second good hero has joined at level 10 (through the save), walked for 10 s: the army has distance and DPS.</summary>
    static Play Army()
    {
        Play play = new Play();
        PlayerPrefs.SetInt(Play.Game.entityManager.goodPlayers[1].entityID + "Unlocked", 1);
        PlayerPrefs.SetInt(Play.Game.entityManager.goodPlayers[1].entityID + "Level", 10);
        play = play.Restart();
        play.Do("wait 10");
        Assert.True(Play.Game.GetDistance() > 0);
        Assert.True(Play.Game.entityManager.GetTotalDPS(false) > 0);
        return play;
    }

    [Fact]
    public void BootGivesGemsOnceAndShowsTheHeroTabThenTheNewsOfANewWeek()
    {
        Play play = new Play();
        Assert.Contains("tabTitle: Heroes", play.Do("show CoreUI"));
        Assert.Same(UI.coreUI, UI.activeUI);
        Assert.True(UI.coreUI.heroUI.panel.gameObject.activeInHierarchy);
        Assert.False(UI.coreUI.researchUI.panel.gameObject.activeInHierarchy);
        Assert.Equal(100, Play.Game.GetGems());

        // The player has reached the event location, and a new week has begun: the next launch shows its news.
        PlayerPrefs.SetInt("GoodEventUnlocked", 1);
        PlayerPrefs.SetInt("LastWeeklyEvent", PlayerPrefs.GetInt("LastWeeklyEvent") - 1);
        play = play.Restart();
        Assert.Equal(100, Play.Game.GetGems());
        Assert.Same(UI.newsUI, UI.activeUI);
        string news = play.Do("show NewsUI");
        Assert.Contains("eventTitle: " + Play.Game.weeklyEventManager.GetActiveWeeklyEvent().eventTitle, news);
        Assert.Contains("eventTime: Ends in ", news);
        play.Do("tap newsCloseButton ReturnToGame");
        Assert.Same(UI.coreUI, UI.activeUI);

        // The same week again: no news, no more gems.
        play = play.Restart();
        Assert.Same(UI.coreUI, UI.activeUI);
        Assert.Equal(100, Play.Game.GetGems());
    }

    [Fact]
    public void SaveKeepsGoldGemsDistanceAndLevels()
    {
        Play play = Army().Restart(TimeSpan.FromHours(2));
        play.Do("tap yesButton PressYesButton", "wait 1");
        string before = play.Do("show CoreUI");
        double gold = Play.Game.GetGold();
        Assert.True(gold > 0);

        play = play.Restart();
        string after = play.Do("show CoreUI", "wait 1", "show CoreUI");
        Assert.Equal(gold, Play.Game.GetGold());
        Assert.Equal(100, Play.Game.GetGems());
        foreach (string text in new[] { "coinAmountText", "distanceText", "dpsText" })
            Assert.Equal(Line(before, text), Line(after, text));
    }

    static string Line(string screen, string name) =>
        Array.Find(screen.Split('\n'), line => line.StartsWith(name + ": "));

    [Fact]
    public void TimeAwayPaysTheArmyAndTheVideoDoublesIt()
    {
        Play play = Army();
        play = play.Restart(TimeSpan.FromHours(1));
        Assert.Same(UI.confirmUI, UI.activeUI);

        // 3600 s at the army's DPS against enemies of this distance, a quarter of their gold each.
        GameManager game = Play.Game;
        double kills = game.entityManager.GetTotalDPS(false) / game.GenerateEnemyMaxHealth();
        double gold = game.GetLastOfflineGoldAmount();
        Assert.InRange(gold, 3600 * kills * game.CalculateBaseGoldPerEnemy() * 0.25, 3605 * kills * game.CalculateBaseGoldPerEnemy() * 0.25);
        string dialog = play.Do("wait 0.5", "show ConfirmUI");
        Assert.Equal(Vector3.one, UI.confirmUI.mainPanel.localScale);
        Assert.Contains("coreName: " + game.ConvertNumberToNiceNumber(gold), dialog);
        Assert.Contains("coreDesc: You earned this while you were offline", dialog);
        Assert.Contains("confirm: Double?", dialog);

        // The heroes go on fighting meanwhile, so their coins may add to the gold as well.
        double before = game.GetGold();
        Assert.Contains("Advert: video", play.Do("tap doubleButton PressCheatbutton"));
        Assert.True(game.GetGold() >= before + gold);
        string doubled = play.Do("show ConfirmUI");
        Assert.Contains("coreName: " + game.ConvertNumberToNiceNumber(2 * gold), doubled);
        Assert.Contains("coreDesc: You've doubled your gold", doubled);
        Assert.Contains("is not on the screen", play.Do("tap doubleButton PressCheatbutton"));
        play.Do("tap yesButton PressYesButton");
        Assert.Same(UI.coreUI, UI.activeUI);
    }

    [Fact]
    public void APauseUnderAMinutePaysQuietly()
    {
        Play play = Army();
        double gold = Play.Game.GetGold();
        play.Do("pause");
        play.Away(TimeSpan.FromSeconds(50));
        play.Do("resume", "wait 1");
        Assert.True(Play.Game.GetGold() > gold);
        Assert.Same(UI.coreUI, UI.activeUI);
    }

    [Fact]
    public void AnArmyThatNeverMovedEarnsNothingAway()
    {
        Play play = new Play();
        PlayerPrefs.SetInt(Play.Game.entityManager.goodPlayers[1].entityID + "Unlocked", 1);
        play = play.Restart().Restart(TimeSpan.FromHours(5));
        Assert.Equal(0, Play.Game.GetGold());
        Assert.Same(UI.coreUI, UI.activeUI);
    }

    [Fact]
    public void MessagesQueueTheHintGoesAfterFiveTapsAndButtonsOpen()
    {
        Play play = new Play();
        PlayerEntity hero = Play.Game.entityManager.goodPlayers[0];
        Assert.Contains("mainMessage: " + hero.unlockMessage1, play.Do("wait 1", "show CoreUI"));
        string later = play.Do("wait 4", "show CoreUI");
        Assert.Contains("mainMessage: " + hero.unlockMessage2, later);
        Assert.Contains("tutorialText: ", later);
        Assert.DoesNotContain("mainMessage", play.Do("wait 4", "show CoreUI"));

        play.Do("wait 5");
        for (int tap = 0; tap < 5; tap++)
            play.Do("tap tapArea MainPlayerTap");
        Assert.DoesNotContain("tutorialText", play.Do("wait 1", "show CoreUI"));

        // Spells open once the army holds more than 100 gold; the button pulses until pressed.
        CoreUI core = UI.coreUI;
        Assert.Equal(0, core.GetButton("Spell"));
        PlayerPrefs.SetString("GoodGold", "500");
        play = play.Restart();
        Assert.DoesNotContain("tutorialText", play.Do("wait 6", "show CoreUI"));
        core = UI.coreUI;
        Assert.Equal(1, core.GetButton("Spell"));
        Assert.NotEqual(Vector3.one, core.spellButtonExpand.transform.localScale);
        play.Do("tap spellButton AdvanceButtons");
        Assert.Equal(2, core.GetButton("Spell"));
        Assert.Equal(Vector3.one, core.spellButtonExpand.transform.localScale);
    }

    [Fact]
    public void ATapReachesOnlyAButtonOnTheScreenNeverAManagerOrAStoreItem()
    {
        Play play = new Play();
        // The gem powers are not open on a new save, so their buttons are hidden.
        Assert.Contains("powersButton is not on the screen", play.Do("tap powersButton PressGemTab"));
        Assert.Contains("dashButton is not on the screen", play.Do("tap dashButton Dash"));
        Assert.Contains("LevelManager is no button", play.Do("tap LevelManager Dash"));
        Assert.False(Play.Game.levelManager.DashMode());
        // A manager's method and a store item's reward are nothing a finger can touch, so nothing passes the store.
        Assert.Contains("GameManager is no button", play.Do("tap GameManager AddGems 5000"));
        Assert.Contains("gems_large is no button", play.Do("tap gems_large ClaimReward"));
        Assert.Equal(100, Play.Game.GetGems());
    }
}
