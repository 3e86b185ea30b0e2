/*
 * Drives the live game scene through the Play harness, which taps named buttons, advances time,
 * pauses, resumes and restarts, and checks screen text, saved values and the Social score table.
 * StoreFront refuses every payment until PayForTests(true) switches paying on, and each test that
 * does so switches it back off in a finally block. Saved values written through SaveManager before
 * a Restart set up the state a new start reads. Several sums rest on a new game starting with 100
 * gems.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The store, adverts, leaderboards, options and links, driven through the real scene.</summary>
public class ServiceTests
{
    /// <summary>
    /// The getter runs on each access, so after a Restart it reaches whichever game Play.Game then
    /// holds.
    /// </summary>
    static SaveManager Save => Play.Game.saveManager;

    [Fact]
    public void StorePagesThroughBundlesAndAPaidPurchaseGivesTheRewards()
    {
        Play play = new Play();
        // With no seasonal event, the first bundle page is the ordinary Golden Devil offer rather
        // than a festival pack.
        Play.Game.currentSeasonalEvent = SeasonalEvent.None;
        string shown = play.Do("tap mtxPanelButton ShowMTXUI", "show MTXUI");
        Assert.Contains("title: Golden Devil", shown);
        Assert.Contains("rewardName: 100 Gems", shown);
        Assert.Contains("mtxPrice: $9.99", shown);
        Assert.Contains("mtxPrice: $0.99", shown);
        string next = play.Do("tap nextBundleButton ShowBundlePanel", "show MTXUI");
        Assert.Contains("title: Dragon's Hoard", next);
        Assert.Contains("mtxPrice: $19.99", next);
        // Two steps back from Dragon's Hoard reach the New Player Deal page.
        Assert.Contains("title: New Player Deal", play.Do("tap previousBundleButton ShowBundlePanel", "tap previousBundleButton ShowBundlePanel", "show MTXUI"));
        // One step forward shows the $9.99 gold_doubler bundle again for the buy taps below.
        play.Do("tap nextBundleButton ShowBundlePanel");

        // With paying off, the store refuses: the price stays, no gems are added and gold is not
        // doubled.
        string refused = play.Do("tap BundleIAPBuyButton PressBuyButton", "show MTXUI");
        Assert.Contains("Store: gold_doubler not paid", refused);
        Assert.Contains("mtxPrice: $9.99", refused);
        Assert.Equal(100, Play.Game.GetGems());
        Assert.False(Play.Game.IsGoldDoubled());

        // The finally block switches paying off again even when an assertion fails, so later tests
        // still see refusals.
        StoreFront.PayForTests(true);
        try
        {
            string paid = play.Do("tap BundleIAPBuyButton PressBuyButton", "show MTXUI");
            Assert.Contains("Store: gold_doubler paid", paid);
            Assert.Contains("mtxPrice: Owned", paid);
            // The paid bundle adds 100 gems to the starting 100 and turns on gold doubling.
            Assert.Equal(200, Play.Game.GetGems());
            Assert.True(Play.Game.IsGoldDoubled());
            // Once the bundle is owned its buy button is disabled, so a second tap is rejected and
            // gems stay at 200.
            Assert.Contains("BundleIAPBuyButton is not interactable", play.Do("tap BundleIAPBuyButton PressBuyButton"));
            Assert.Equal(200, Play.Game.GetGems());
        }
        finally { StoreFront.PayForTests(false); }
    }

    [Fact]
    public void RefusedPurchaseGivesNothingAndAPaidConsumableCanBeBoughtAgain()
    {
        Play play = new Play();
        // Every buy tap here is refused because paying is off.
        play.Do("tap mtxPanelButton ShowMTXUI", "tap GemsLargeBuyButton PressBuyButton", "tap nextBundleButton ShowBundlePanel", "tap BundleIAPBuyButton PressBuyButton");
        Assert.Equal(100, Play.Game.GetGems());
        Assert.Equal(0, Play.Game.GetEarnedGoodBossPoints());

        StoreFront.PayForTests(true);
        try { play.Do("tap GemsLargeBuyButton PressBuyButton", "tap GemsLargeBuyButton PressBuyButton", "tap BundleIAPBuyButton PressBuyButton"); }
        finally { StoreFront.PayForTests(false); }
        // The total is 100 starting gems, 550 for each of the two large gem packs (a consumable
        // stays buyable), and 300 from the bundle.
        Assert.Equal(100 + 550 + 550 + 300, Play.Game.GetGems());
        Assert.Equal(20, Play.Game.GetEarnedGoodBossPoints());
        Assert.Contains("mtxPrice: $1.99", play.Do("show MTXUI"));
    }

    [Fact]
    public void EventAndSeasonalOffersGiveTheOfferThatIsOn()
    {
        Play play = new Play();
        // Unlocking the good event and setting Halloween puts the festival pack first and the
        // weekly event's pack one page back.
        Save.SaveData("GoodEventUnlocked", 1);
        Play.Game.currentSeasonalEvent = SeasonalEvent.Halloween;
        Assert.Contains("title: Festival Pack", play.Do("tap mtxPanelButton ShowMTXUI", "show MTXUI"));
        string eventOffer = play.Do("tap previousBundleButton ShowBundlePanel", "show MTXUI");
        Assert.Contains("title: " + Play.Game.weeklyEventManager.GetActiveWeeklyEvent().eventTitle + " Pack", eventOffer);
        Assert.Contains("rewardName: 10 Tokens", eventOffer);

        StoreFront.PayForTests(true);
        // Buys the event pack, then steps forward and buys the festival pack.
        try { play.Do("tap BundleIAPBuyButton PressBuyButton", "tap nextBundleButton ShowBundlePanel", "tap BundleIAPBuyButton PressBuyButton"); }
        finally { StoreFront.PayForTests(false); }
        Assert.Equal(10, Play.Game.weeklyEventManager.GetWeeklyEventAmount());
        Assert.Equal(30, Play.Game.GetEarnedEvilBossPoints());
        // The two paid packs together add 400 gems to the starting 100.
        Assert.Equal(100 + 200 + 200, Play.Game.GetGems());
    }

    [Fact]
    public void SavedLegacyPurchaseFlagsAreReappliedAtStart()
    {
        Play play = new Play();
        // The legacy flags are written straight into the save, then a restart must apply them.
        Save.SaveData("DoubleGold", 1);
        Save.SaveData("NewPlayerDeal", 1);
        play = play.Restart();
        Play.Game.currentSeasonalEvent = SeasonalEvent.None;
        Assert.True(Play.Game.IsGoldDoubled());
        Assert.True(Play.Game.newPlayerDealIAP.AlreadyUnlocked());
        Assert.Equal(200, Play.Game.GetGems());
        string store = play.Do("tap mtxPanelButton ShowMTXUI", "tap nextBundleButton ShowBundlePanel", "show MTXUI");
        Assert.Contains("title: New Player Deal", store);
        Assert.Contains("mtxPrice: Owned", store);
        // A second restart keeps 200 gems, so reapplying the flags does not grant the gems again.
        play = play.Restart();
        Assert.Equal(200, Play.Game.GetGems());
    }

    [Fact]
    public void VideoOfferComesAfterItsIntervalAndCanBeDeclinedOrWatched()
    {
        Play play = new Play();
        // Moving the saved advert clock forward before the restart brings the offer within the
        // waits below.
        Save.SaveDataFloat("CurrentTime", 290);
        play = play.Restart();
        Assert.DoesNotContain("titleText", play.Do("wait 95", "show VideoUI"));
        string offer = play.Do("wait 10", "show VideoUI");
        Assert.Contains("titleText: Free reward", offer);
        Assert.Contains("acceptText: Watch", offer);
        // Declining returns to the core UI with no reward.
        Assert.Contains("tabTitle", play.Do("tap cancelButton PressCancleButton", "show CoreUI"));
        Assert.Equal(100, Play.Game.GetGems());
        // Declining resets the saved advert clock to 0, so the next offer waits a full interval.
        Assert.Equal(0, Save.GetSaveDataFloat("CurrentTime"));

        // Setting the clock to 298 brings the next offer within the 3 s wait below.
        Save.SaveDataFloat("CurrentTime", 298);
        double gold = Play.Game.GetGold();
        string watched = play.Do("wait 3", "tap acceptButton PressAcceptButton", "show VideoUI");
        Assert.Contains("Advert: video rewardedVideo watched", watched);
        Assert.Contains("titleText: Thank you!", watched);
        Assert.DoesNotContain("acceptText", watched);
        // The reward is either 10 gems or more gold, so either result passes.
        Assert.True(Play.Game.GetGems() == 110 || Play.Game.GetGold() > gold);
        Assert.Contains("tabTitle", play.Do("tap cancelButton PressCancleButton", "show CoreUI"));
    }

    [Fact]
    public void RatePromptTakesTheTenthOffer()
    {
        Play play = new Play();
        // A RateStep of 9 makes the next offer the tenth, which becomes the rate prompt.
        Save.SaveData("RateStep", 9);
        Save.SaveDataFloat("CurrentTime", 298);
        string prompt = play.Do("wait 3", "show VideoUI");
        Assert.Contains("titleText: Enjoying the game?", prompt);
        Assert.Contains("acceptText: Rate", prompt);
        // Accepting opens the store page, records the rated version as 1.0 and resets RateStep to
        // 0.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.examplestudio.idlearmies", play.Do("tap acceptButton PressAcceptButton"));
        Assert.Equal("1.0", Save.GetSaveDataString("VersionNumberRate"));
        Assert.Equal(0, Save.GetSaveData("RateStep"));
    }

    [Fact]
    public void BoostVideosStartFourHourBoosts()
    {
        Play play = new Play();
        // The boost buttons are on the core UI from 250 steps on.
        Save.SaveData("DPSBoostButton", 2);
        Save.SaveData("GoldBoostButton", 2);
        // The confirm dialog names the boost length before any advert plays.
        Assert.Contains("4 hours", play.Do("wait 0.2", "tap dpsBoostButton WatchVidForDPSBoost", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton", "tap goldBoostButton WatchVidForGoldBoost", "tap yesButton PressYesButton", "wait 2");
        // Four hours are 14400 s; after about 2 s of waiting, the timer sits a few seconds below
        // that.
        Assert.InRange(Play.Game.advertManager.GetDPSBoostTime(), 14395, 14399);
        Assert.InRange(Play.Game.advertManager.GetGoldBoostTime(), 14395, 14399);
        string core = play.Do("show CoreUI");
        Assert.Contains("dpsBoostTime: 3h 59m", core);
        Assert.Contains("goldBoostTime: 3h 59m", core);
        // The DPS boost button stays disabled while its boost runs.
        Assert.False(Play.Game.uiManager.coreUI.dpsBoostButton.interactable);
    }

    [Fact]
    public void BoostsCountDownAndLoseTheTimeSpentAway()
    {
        Play play = new Play();
        // Starts the DPS boost directly, without an advert.
        Play.Game.advertManager.GiveDPSBoostReward();
        play.Do("wait 10");
        // 14400 s less the 10 s waited.
        Assert.InRange(Play.Game.advertManager.GetDPSBoostTime(), 14389, 14391);
        play.Do("pause");
        // An OfflineTime one hour back makes resume count 3600 s away, and that time is taken off
        // the boost: about 14390 - 3600 = 10790.
        Save.SaveDataString("OfflineTime", System.DateTime.Now.AddHours(-1).ToBinary().ToString());
        play.Do("resume");
        Assert.InRange(Play.Game.advertManager.GetDPSBoostTime(), 10785, 10791);
        play.Do("pause");
        // Five hours away is more than the roughly three hours left, so the boost has ended.
        Save.SaveDataString("OfflineTime", System.DateTime.Now.AddHours(-5).ToBinary().ToString());
        play.Do("resume", "wait 2");
        Assert.False(Play.Game.advertManager.GainVideoDPSBoost());
    }

    [Fact]
    public void SignInAtStartPostsScoresAndShowsLeaderboardsAndAchievements()
    {
        // Signing out and clearing scores first means the sign-in and every posted score come from
        // this start.
        Social.localUser.authenticated = false;
        Social.scores.Clear();
        Play play = new Play();
        Assert.True(Social.localUser.authenticated);
        Save.SaveData("GoodVictories", 2);
        play = play.Restart();
        // Each score is posted under two leaderboard IDs.
        Assert.Equal(2, Social.scores["YOUR_GOOD_WINS_LEADERBOARD_ID"]);
        Assert.Equal(2, Social.scores[GPGSIds.leaderboard_good_wins]);
        play.Do("wait 5");
        long distance = (long)Play.Game.GetDistance();
        Assert.True(distance > 0);
        // The posted distance may trail the truncated current distance by 1.
        Assert.InRange(Social.scores["YOUR_DISTANCE_LEADERBOARD_ID"], distance - 1, distance);
        Assert.InRange(Social.scores[GPGSIds.leaderboard_distance], distance - 1, distance);
        // The leaderboard screen lists the posted good-wins score.
        Assert.Contains("YOUR_GOOD_WINS_LEADERBOARD_ID 2", play.Do("tap optionsButton PressOptionsTab", "tap leaderboardButton ShowLeaderboard"));

        // A completed achievement shows at 100% on the achievements screen.
        Play.Game.playGameServices.CompleteAchievement(GPGSIds.achievement_5_battles);
        Assert.Contains(GPGSIds.achievement_5_battles + " 100%", play.Do("tap achievementsButton ShowAchievements"));
    }

    [Fact]
    public void AScoreOfZeroIsNotPosted()
    {
        Social.scores.Clear();
        new Play();
        // Saving a distance of zero posts nothing, so the score table stays empty.
        Play.Game.SetDistance(0);
        Play.Game.SaveDistance();
        Assert.Empty(Social.scores);
    }

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndShownAndLinksPrintTheirAddress()
    {
        Play play = new Play();
        // Music is toggled once to off, and sound twice to end back on.
        play.Do("tap optionsButton PressOptionsTab", "tap music ToggleMusic", "tap sound ToggleSound", "tap sound ToggleSound");
        OptionsUI options = Play.Game.uiManager.coreUI.optionsUI;
        Assert.Same(options.musicOff, options.music.sprite);
        Assert.Same(options.soundOn, options.sound.sprite);
        // After the restart the sprites must come from the saved values, music 0 and sound 1.
        play = play.Restart();
        options = Play.Game.uiManager.coreUI.optionsUI;
        Assert.Equal(0, Save.GetSaveData("music"));
        Assert.Equal(1, Save.GetSaveData("sound"));
        Assert.Same(options.musicOff, options.music.sprite);
        Assert.Same(options.soundOn, options.sound.sprite);

        // Each link button prints its address as an OpenURL line.
        string links = play.Do("tap optionsButton PressOptionsTab", "tap privacyButton OpenPrivacyPolicy", "tap facebookButton OpenFacebook", "tap twitterButton OpenTwitter",
            "tap moreGamesButton1 OpenIdleEmpires", "tap moreGamesButton2 OpenIdleApocalypse");
        Assert.Contains("OpenURL: http://www.studio.example/privacy-policy/", links);
        Assert.Contains("OpenURL: https://www.facebook.com/ExampleStudioPage/", links);
        Assert.Contains("OpenURL: https://twitter.com/ExampleStudio", links);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.renlerengames.idleempires", links);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.renlerengames.idleapocalypse", links);
    }
}
