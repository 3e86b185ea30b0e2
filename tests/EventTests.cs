/*
 * Plays the Main scene through taps and checks weekly events, the seasonal reward track, redeem
 * codes and gem-bought cheats. Weekly-event tests fix the event and its progress by writing save
 * keys or calling the event manager, then check token counts, tier payouts and resets. Several
 * tests restart the game, replacing the Play object, so saved state such as a claimed code or a
 * past week carries over. Gem figures start from 100.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Weekly events, the seasonal track, redeem codes and cosmetic cheats, run through the Main scene.</summary>
public class EventTests
{
    static WeeklyEventManager Events => Play.Game.weeklyEventManager;

    /// <summary>The event location is open (it opens at 250 steps) and this week's event is the given one.</summary>
    static void OpenEvent(WeeklyEventType type)
    {
        // Both steps are needed: the location must be open and the stored event type must match,
        // or tokens are not counted for that type.
        Play.Game.levelManager.FindLocationById(LocationID.GoodEvent).UnlockLocation();
        Play.Game.saveManager.SaveData("StoredWeeklyEvent", (int)type);
    }

    /// <summary>
    /// Uses the same week rule the game is expected to use: invariant calendar, first full week,
    /// weeks starting on Wednesday. The test can then predict the index into weeklyEvents, such as
    /// week 10 with 4 events giving index 2.
    /// </summary>
    static int WeekNumber() =>
        CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(System.DateTime.UtcNow, CalendarWeekRule.FirstFullWeek, System.DayOfWeek.Wednesday);

    [Fact]
    public void WeeklyEventEarnsTokensByWalkingAndVideoAndPaysATier()
    {
        Play play = new Play();
        // The front enemy is still far up the road, so the army walks on for a while.
        Play.Game.entityManager.SaveEnemyPosition(1, 60);
        Play.Game.entityManager.SaveEnemyPosition(2, 0);
        Play.Game.entityManager.SaveEnemyPosition(3, 0);
        play = play.Restart();
        OpenEvent(WeeklyEventType.Distance);
        double start = Play.Game.GetDistance();
        // Thirty seconds of walking; at least 10 steps are expected, which yields exactly one
        // Distance token.
        play.Do("wait 30");
        Assert.True(Play.Game.GetDistance() - start >= 10, "the army walked 10 steps");
        Assert.Equal(1, Events.GetWeeklyEventAmount());

        // Arriving, the news of this week's event shows first.
        play.Travel(LocationID.GoodEvent);
        play.Do("tap newsCloseButton ReturnToGame");
        string tab = play.Do("tap weeklyEventButton PressEventTab", "show EventUI");
        Assert.Contains("eventTitle: Long March", tab);
        Assert.Contains("eventAmount: 1", tab);
        Assert.Contains("progressText: 1/5", tab);

        for (int i = 0; i < 4; i++)
            play.Do("tap videoButton ShowVidForEventToken", "tap yesButton PressYesButton");
        Assert.Equal(5, Events.GetWeeklyEventAmount());

        int gems = Play.Game.GetGems();
        string dialog = play.Do("tap claimButton ClaimReward", "show ConfirmUI");
        Assert.Contains("25 Gems", dialog);
        play.Do("tap yesButton PressYesButton");
        Assert.Equal(gems + 25, Play.Game.GetGems());
        tab = play.Do("show EventUI");
        // Claiming does not spend tokens: 5 remain, and the next tier's goal is 10.
        Assert.Contains("progressText: 5/10", tab);
        Assert.Contains("rewardClaimed: Claimed", tab);

        string offer = play.Do("tap eventOfferButton PressEventInAppTab", "show EventInAppUI");
        Assert.Contains("title: Long March Pack", offer);
        Assert.Contains("10 Tokens", offer);
    }

    [Fact]
    public void TiersArePaidInTurnOnlyWithEnoughTokens()
    {
        Play play = new Play();
        OpenEvent(WeeklyEventType.BossKills);
        // One token is below the first tier's 5, so the claim below pays nothing and the tier
        // index stays 0.
        Events.SaveWeeklyEventAmount(1);
        play.Travel(LocationID.GoodEvent);
        play.Do("tap newsCloseButton ReturnToGame");
        int gems = Play.Game.GetGems();
        play.Do("tap claimButton ClaimReward", "tap yesButton PressYesButton");
        Assert.Equal(0, Events.GetWeeklyEventReward());
        Assert.Equal(gems, Play.Game.GetGems());

        Events.SaveWeeklyEventAmount(10);
        play.Do("tap weeklyEventButton PressEventTab");
        // At 10 tokens the four tiers pay in turn, 125 gems in all, and the token count is
        // untouched.
        for (int i = 0; i < 4; i++)
            play.Do("tap claimButton ClaimReward", "tap yesButton PressYesButton");
        Assert.Equal(4, Events.GetWeeklyEventReward());
        Assert.Equal(Play.Game.uiManager.coreUI, Play.Game.uiManager.activeUI);
        // After the last tier another tap opens no dialog: the core UI stays active.
        play.Do("tap claimButton ClaimReward");
        Assert.Equal(Play.Game.uiManager.coreUI, Play.Game.uiManager.activeUI);
        Assert.Equal(gems + 125, Play.Game.GetGems());
        Assert.Equal(10, Events.GetWeeklyEventAmount());
        Assert.Contains("allPrizesClaimed: All prizes claimed!", play.Do("tap weeklyEventButton PressEventTab", "show EventUI"));
    }

    [Fact]
    public void TheWeekNumberPicksTheEventAndANewWeekStartsItAfresh()
    {
        Play play = new Play();
        WeeklyEvent[] all = Events.weeklyEvents;
        // The active event is weeklyEvents indexed by the week number modulo the list length.
        Assert.Equal(all[WeekNumber() % all.Length], Events.GetActiveWeeklyEvent());

        // Last week's event, with progress, at an open event location.
        OpenEvent(WeeklyEventType.Distance);
        // Stores last week as the event's week, so the restart below sees a new week.
        Play.Game.saveManager.SaveData("LastWeeklyEvent", WeekNumber() - 1);
        Events.SaveWeeklyEventAmount(7);
        Events.SaveWeeklyEventReward(1);
        play = play.Restart();
        // One second lets the game act on start-up before the reset is checked.
        play.Do("wait 1");
        all = Events.weeklyEvents;
        Assert.Equal(all[WeekNumber() % all.Length], Events.GetActiveWeeklyEvent());
        Assert.Equal(0, Events.GetWeeklyEventAmount());
        Assert.Equal(0, Events.GetWeeklyEventReward());
        // A new week opens the news screen for the new event.
        Assert.Equal(Play.Game.uiManager.newsUI, Play.Game.uiManager.activeUI);
    }

    [Fact]
    public void BattlesAndBossKillsEarnATokenEachInTheirWeek()
    {
        new Play();
        OpenEvent(WeeklyEventType.BossKills);
        // What a boss's death and a battle won report.
        Events.UpdateEvent(0, 1, WeeklyEventType.BossKills);
        Events.UpdateEvent(0, 1, WeeklyEventType.Battles);
        Assert.Equal(1, Events.GetWeeklyEventAmount());
        OpenEvent(WeeklyEventType.Battles);
        // Once the week is switched to Battles, the same battle report counts.
        Events.UpdateEvent(0, 1, WeeklyEventType.Battles);
        Assert.Equal(2, Events.GetWeeklyEventAmount());
    }

    [Fact]
    public void SeasonalRewardIsClaimedOnceItsCostIsMet()
    {
        Play play = new Play();
        play.Travel(LocationID.GoodSeasonal);
        string track = play.Do("tap seasonalTabButton PressSeasonalTab", "show SeasonalUI");
        Assert.Contains("characterName: Pumpkin Knight", track);
        Assert.Contains("stepsDistance: 50 steps", track);
        // The skin reward needs 50 steps, and a fresh game has not walked them.
        Assert.Contains("not interactable", play.Do("tap seasonalRewardButton1 ClaimReward"));

        // 100 gems at the start pay for the 50-gem lantern.
        play.Do("tap seasonalRewardButton2 ClaimReward", "tap yesButton PressYesButton");
        // 100 starting gems minus the lantern's 50.
        Assert.Equal(50, Play.Game.GetGems());
        Assert.True(Play.Game.itemManager.FindItemById(ItemID.GoodLantern).IsUnlocked(false));

        // 60 steps passes the 50-step need, so the skin reward can now be claimed.
        Play.Game.SetDistance(60);
        play.Do("tap seasonalTabButton PressSeasonalTab", "tap seasonalRewardButton1 ClaimReward", "tap yesButton PressYesButton");
        PlayerEntity hero = Play.Game.entityManager.goodPlayers[0];
        // The seasonal skin is the hero's last alt skin.
        int seasonalSkin = hero.altSkins.Length - 1;
        Assert.True(hero.IsAltSkinUnlocked(seasonalSkin));
        // Claiming the skin also puts it on the hero.
        Assert.Equal(seasonalSkin, hero.GetCurrentSkinNumber());
        Assert.Contains("claimedText: Claimed", play.Do("show seasonalRewardButton1"));
    }

    [Fact]
    public void RedeemCodePaysOnceAndWrongCodeIsRefused()
    {
        Play play = new Play();
        // H E A D: up from A wraps to the last symbol.
        play.Do("tap optionsButton PressOptionsTab", "tap codesButton PressCodeTab", "tap codeUpButton1 PressUpButton");
        for (int i = 0; i < 4; i++) play.Do("tap codeDownButton2 PressDownButton");
        for (int i = 0; i < 3; i++) play.Do("tap codeDownButton4 PressDownButton");
        string entered = play.Do("show CodeUI");
        Assert.Contains("codeNumberText: H", entered);

        string claim = play.Do("tap checkCodeButton CheckCode", "show ConfirmUI");
        Assert.Contains("HEAD is a correct code!", claim);
        // The code pays 50 gems on top of the starting 100.
        Assert.Equal(150, Play.Game.GetGems());

        string again = play.Do("tap yesButton PressYesButton", "tap checkCodeButton CheckCode", "show ConfirmUI");
        Assert.Contains("You've already claimed this code.", again);
        Assert.Equal(150, Play.Game.GetGems());

        // One step down on the third symbol makes a code that is not valid, and it pays nothing.
        string wrong = play.Do("tap yesButton PressYesButton", "tap codeDownButton3 PressDownButton", "tap checkCodeButton CheckCode", "show ConfirmUI");
        Assert.Contains("Not a valid code", wrong);
        Assert.Equal(150, Play.Game.GetGems());
    }

    [Fact]
    public void CodeStaysClaimedAfterRestart()
    {
        Play play = new Play();
        // F A D E
        play.Do("tap optionsButton PressOptionsTab", "tap codesButton PressCodeTab");
        for (int i = 0; i < 5; i++) play.Do("tap codeDownButton1 PressDownButton");
        for (int i = 0; i < 3; i++) play.Do("tap codeDownButton3 PressDownButton");
        for (int i = 0; i < 4; i++) play.Do("tap codeDownButton4 PressDownButton");
        play.Do("tap checkCodeButton CheckCode");
        double gold = Play.Game.GetGold();
        // This code pays 100 times the base gold per enemy. The gold is a double, so it is
        // compared to 6 decimal places.
        Assert.Equal(100 * Play.Game.CalculateBaseGoldPerEnemy(), gold, 6);

        // After the restart the same four symbols are entered again. The claim must survive
        // through saved data.
        play = play.Restart();
        play.Do("tap optionsButton PressOptionsTab", "tap codesButton PressCodeTab");
        for (int i = 0; i < 5; i++) play.Do("tap codeDownButton1 PressDownButton");
        for (int i = 0; i < 3; i++) play.Do("tap codeDownButton3 PressDownButton");
        for (int i = 0; i < 4; i++) play.Do("tap codeDownButton4 PressDownButton");
        Assert.Contains("You've already claimed this code.", play.Do("tap checkCodeButton CheckCode", "show ConfirmUI"));
        Assert.Equal(gold, Play.Game.GetGold(), 6);
    }

    [Fact]
    public void CheatIsBoughtWithGemsThenToggledOnTheHeroes()
    {
        Play play = new Play();
        Cheat crown = Play.Game.cheatManager.GetCheatByID(CheatID.CheatCrown);

        play.Travel(LocationID.GoodHermit);
        string tab = play.Do("tap hermitButton PressCheatTab", "show CheatUI");
        Assert.Contains("cheatName: Crowns", tab);
        // The cost is shown as -80, and 100 starting gems minus 80 leaves the 20 checked after
        // buying.
        Assert.Contains("cheatCost: -80", tab);
        play.Do("tap cheatButton1 PressButton");
        Assert.Equal(20, Play.Game.GetGems());
        Assert.True(crown.IsCheatActive());
        // Once bought the cost is no longer shown, so tapping the button only switches the cheat
        // on or off.
        Assert.DoesNotContain("cheatCost: -80", play.Do("show cheatButton1"));

        // Furries cost 80 too: too few gems.
        play.Do("tap cheatButton2 PressButton");
        // With only 20 gems the second cheat opens a dialog instead of buying, and no gems are
        // taken.
        Assert.Equal(Play.Game.uiManager.confirmUI, Play.Game.uiManager.activeUI);
        Assert.False(Play.Game.cheatManager.GetCheatByID(CheatID.CheatFurries).IsUnlocked());
        Assert.Equal(20, Play.Game.GetGems());

        // The army on the road wears the crowns; back at the hut they are taken off.
        play.Do("tap noButton PressNoButton", "tap mainButton TravelToMainGame", "wait 2.5");
        Skeleton hero = Play.Game.entityManager.GetPrimaryPlayer().GetSkeleton();
        Assert.True(hero.helm.enabled);
        Assert.Equal(Play.Game.cheatManager.crown, hero.helm.sprite);
        play.Travel(LocationID.GoodHermit);
        // Tapping the owned cheat switches it off for free, and the heroes shown after the travel
        // have no crown.
        play.Do("tap cheatButton1 PressButton", "tap mainButton TravelToMainGame", "wait 2.5");
        Assert.False(crown.IsCheatActive());
        hero = Play.Game.entityManager.GetPrimaryPlayer().GetSkeleton();
        // Passes if the helm is hidden or shows some sprite other than the crown.
        Assert.False(hero.helm.enabled && hero.helm.sprite == Play.Game.cheatManager.crown);
        Assert.Equal(20, Play.Game.GetGems());
    }
}
