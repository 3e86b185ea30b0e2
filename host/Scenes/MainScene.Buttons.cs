using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>
/// The Main scene's button clicks, as its scene file wires them: each button that the UI scripts hold, show,
/// hide or grey out, and each button of the menus, tabs and panels, calls its handler on a manager or a panel.
/// A handler wired here is tapped on its button (`tap spell1 ActivateSpell`), so it is only reached while the
/// game shows that button. The entries of a list (researchButton, levelUpButton1...) are wired to their own
/// script where each is made.
/// </summary>
public static partial class MainScene
{
    /// <summary>A new button under the given object, wired to the handler.</summary>
    static Button Button(string name, Component under, MonoBehaviour script, string handler, object argument = null) =>
        Wire(Make<Button>(name, under), script, handler, argument);

    /// <summary>A pulsing button of the core UI is also marked as seen when pressed.</summary>
    static void Seen(Component button, string buttonName) => Wire(button, core, nameof(CoreUI.AdvanceButtons), buttonName);

    static partial void Buttons()
    {
        LevelManager level = game.levelManager;

        // Always on (but in the final battle): back to the road, army swap, the map, achievements, options.
        Wire(core.mainButton, level, nameof(LevelManager.TravelToMainGame));
        Wire(core.swapButton, game, nameof(GameManager.OpenSwapNotification));
        Seen(Wire(core.travelButtonExpand, core, nameof(CoreUI.PressTravelTab)), "Travel");
        Wire(core.achieveButtonExpand, core, nameof(CoreUI.PressAchievementsTab));
        Button("optionsButton", core.persistantMenuButtons, core, nameof(CoreUI.PressOptionsTab));

        // The road: a tap on it attacks; heroes, spells, gem powers, items; the spell, boost and store buttons; the top row.
        Button("tapArea", core.mainPanel, game.entityManager, nameof(EntityManager.MainPlayerTap));
        Button("heroButton", core.coreMenuButtons, core, nameof(CoreUI.PressHeroTab));
        Seen(Wire(core.spellButtonExpand, core, nameof(CoreUI.PressResearchTab)), "Spell");
        Seen(Wire(core.powersButtonExpand, core, nameof(CoreUI.PressGemTab)), "Powers");
        Seen(Wire(core.itemButton, core, nameof(CoreUI.PressItemTab)), "Item");
        Button[] spells = { core.spell1, core.spell2, core.spell3 };
        for (int i = 0; i < spells.Length; i++)
            Wire(spells[i], game.spellManager, nameof(SpellManager.ActivateSpell), i);
        Seen(Wire(core.dpsBoostButton, game.advertManager, nameof(AdvertManager.WatchVidForDPSBoost)), "DPSBoost");
        Seen(Wire(core.goldBoostButton, game.advertManager, nameof(AdvertManager.WatchVidForGoldBoost)), "GoldBoost");
        Seen(Wire(core.gemButton, ui, nameof(UIManager.ShowMTXUI)), "NewPlayer");
        Wire(core.mtxPanelButton, ui, nameof(UIManager.ShowMTXUI));
        Wire(core.questPanel, ui, nameof(UIManager.ShowActiveQuestPanel));
        Wire(core.swapArmy, game, nameof(GameManager.OpenSwapNotification));
        Wire(core.eventButton, level, nameof(LevelManager.TravelToEvent));
        Wire(core.seasonalButton, level, nameof(LevelManager.TravelToSeasonal));
        Button("previousPageButton", core.movePanel, core, nameof(CoreUI.ChangePageNumber), -1);
        Button("nextPageButton", core.movePanel, core, nameof(CoreUI.ChangePageNumber), 1);

        // Each location's menu: its tabs, and at the battlefield the battle.
        Button("victoriesButton", core.homeMenuButtons, core, nameof(CoreUI.PressPrestigeTab));
        Button("homeResearchButton", core.homeMenuButtons, core, nameof(CoreUI.PressHomeTab));
        Button("battleTabButton", core.battleMenuButtons, core, nameof(CoreUI.PressBattleTab));
        Button("battleButton", core.battleMenuButtons, level, nameof(LevelManager.ShowBattleConfirm));
        Button("labResearchButton", core.labMenuButtons, core, nameof(CoreUI.PressResearchTab));
        Button("barracksResearchButton", core.barracksMenuButtons, core, nameof(CoreUI.PressResearchTab));
        Button("cursesResearchButton", core.cursesMenuButtons, core, nameof(CoreUI.PressResearchTab));
        Button("minesButton", core.mineMenuButtons, core, nameof(CoreUI.PressMineClaimTab));
        Button("pitResearchButton", core.mineMenuButtons, core, nameof(CoreUI.PressResearchTab));
        Wire(core.shopMenuButtons, core, nameof(CoreUI.PressShopTab));
        Button("prisonButton", core.prisonMenuButtons, core, nameof(CoreUI.PressUnlockCharacterTab));
        Button("hermitButton", core.cheatMenuButtons, core, nameof(CoreUI.PressCheatTab));
        Wire(core.weeklyEventButton, core, nameof(CoreUI.PressEventTab));
        Button("eventOfferButton", core.eventMenuButtons, core, nameof(CoreUI.PressEventInAppTab));
        Button("chestsButton", core.seasonalMenuButtons, core, nameof(CoreUI.PressChestTab));
        Button("seasonalTabButton", core.seasonalMenuButtons, core, nameof(CoreUI.PressSeasonalTab));

        // The tabs' buttons.
        GemUI gems = core.gemUI;
        Wire(gems.dashButton, level, nameof(LevelManager.Dash));
        Wire(gems.goldRainButton, level, nameof(LevelManager.RainGold));
        Wire(gems.doomButton, level, nameof(LevelManager.Doom));
        PrestigeUI prestige = core.prestigeUI;
        prestige.itemButton.gameObject.name = "victoryItemButton";
        Wire(prestige.itemButton, game.itemManager, nameof(ItemManager.PurchaseNextPrestigeItem));
        Wire(prestige.resetButton, game, nameof(GameManager.StartResetDistance));
        // An item card's use button (hidden for passive items) shows the item to use; the seasonal cards hold an item card too.
        ItemButton[] cards = { core.itemUI.itemButton1, core.itemUI.itemButton2, core.itemUI.itemButton3, core.itemUI.itemButton4,
            core.seasonalUI.seasonalRewardButton1.itemButton, core.seasonalUI.seasonalRewardButton2.itemButton };
        for (int i = 0; i < cards.Length; i++)
            cards[i].itemButton = Button(i < 4 ? "useButton" + (i + 1) : "seasonalUseButton" + (i - 3), cards[i], cards[i], nameof(ItemButton.PressButton));
        cards[4].gameObject.name = "seasonalItem1";
        cards[5].gameObject.name = "seasonalItem2";
        Wire(core.eventUI.claimButton, game.weeklyEventManager, nameof(WeeklyEventManager.ClaimReward));
        Wire(core.eventUI.videoButton, game.advertManager, nameof(AdvertManager.ShowVidForEventToken));
        Button("buyChestButton", core.chestUI.panel, game.chestManager, nameof(ChestManager.BuyChest));
        Button("openChestButton", core.chestUI.panel, game.chestManager, nameof(ChestManager.OpenChest));
        Button("chestCounterButton", core.chestUI.panel, game.chestManager, nameof(ChestManager.CheckCounterChestReward));
        Button("refreshShopButton", core.shopUI.panel, game.itemManager, nameof(ItemManager.StartRefreshItemOfTheDay));
        Button("buyHeroButton", core.unlockCharacterUI.costHolder, game.entityManager, nameof(EntityManager.PurchaseEntity));
        Button("unlockHeroButton", core.unlockCharacterUI.nextCostHolder, game.entityManager, nameof(EntityManager.UnlockNextPlayerCharacter));
        Button("checkCodeButton", core.codeUI.panel, core.codeUI, nameof(CodeUI.CheckCode));
        OptionsUI options = core.optionsUI;
        Wire(options.music, game.soundManager, nameof(SoundManager.ToggleMusic));
        Wire(options.sound, game.soundManager, nameof(SoundManager.ToggleSound));
        Button("codesButton", options.panel, core, nameof(CoreUI.PressCodeTab));
        Button("creditsButton", options.panel, ui, nameof(UIManager.ShowCredits));
        Button("privacyButton", options.panel, game, nameof(GameManager.OpenPrivacyPolicy));
        Button("facebookButton", options.panel, game, nameof(GameManager.OpenFacebook));
        Button("twitterButton", options.panel, game, nameof(GameManager.OpenTwitter));
        Button("moreGamesButton1", options.panel, game, nameof(GameManager.OpenIdleEmpires));
        Button("moreGamesButton2", options.panel, game, nameof(GameManager.OpenIdleApocalypse));
        Button("leaderboardButton", options.rankHolder, game, nameof(GameManager.ShowLeaderboard));
        Button("achievementsButton", options.androidHolder, game.playGameServices, nameof(PlayGameServicesScript.ShowAchievements));

        // The panels' buttons.
        ConfirmUI confirm = ui.confirmUI;
        Wire(confirm.yesButton, confirm, nameof(ConfirmUI.PressYesButton));
        Wire(confirm.noButton, confirm, nameof(ConfirmUI.PressNoButton));
        confirm.swapButton.gameObject.name = "gemSwapButton";
        Wire(confirm.swapButton, confirm, nameof(ConfirmUI.PressCheatbutton));
        Wire(confirm.doubleButton, confirm, nameof(ConfirmUI.PressCheatbutton));
        Button("refreshPerksButton", ui.perkUI.mainPanel, game.perkManager, nameof(PerkManager.StartRefresh));
        Button("previousBundleButton", ui.mtxUI.mainPanel, ui.mtxUI, nameof(MTXUI.ShowBundlePanel), -1);
        Button("nextBundleButton", ui.mtxUI.mainPanel, ui.mtxUI, nameof(MTXUI.ShowBundlePanel), 1);
        Button("storeCloseButton", ui.mtxUI.mainPanel, ui.mtxUI, nameof(MTXUI.ReturnToGame));
        Button("newsCloseButton", ui.newsUI.mainPanel, ui.newsUI, nameof(NewsUI.ReturnToGame));
        Button("bossKillCloseButton", ui.bossKillUI.mainPanel, ui, nameof(UIManager.ShowCoreUI));
        PlayerUI hero = ui.playerUI;
        Wire(hero.nextRankButton, hero, nameof(PlayerUI.IncreaseRank));
        Button("rankHistoryButton", hero.mainPanel, hero, nameof(PlayerUI.ShowRankHistory));
        Button("heroCloseButton", hero.mainPanel, hero, nameof(PlayerUI.ReturnToGame));
        for (int i = 0; i < hero.skinButtons.Length; i++)
            Wire(hero.skinButtons[i], hero, nameof(PlayerUI.ChangeSkin), i);
        VideoUI video = ui.videoUI;
        Wire(video.acceptButton, game.advertManager, nameof(AdvertManager.PressAcceptButton));
        video.cancelText.transform.SetParent(Button("cancelButton", video.mainPanel, game.advertManager, nameof(AdvertManager.PressCancleButton)).transform, false);
    }
}
