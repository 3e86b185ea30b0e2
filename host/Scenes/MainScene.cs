using UnityEngine;
using UnityEngine.UI;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Camera;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Screen;
using static Scene;

/// <summary>
/// The Main scene: the game manager and every manager it names, the user interface with its panels and
/// tabs, and the content. Each part of the game adds its content in its own file (MainScene.*.cs).
/// </summary>
public static partial class MainScene
{
    public static GameManager game;
    public static UIManager ui;
    public static CoreUI core;

    public static void Build()
    {
        Managers();
        Interface();
        World();
        Heroes();
        Fighting();
        SpellsAndResearch();
        Economy();
        Events();
        Services();
        Buttons();
    }

    static partial void World();
    static partial void Heroes();
    static partial void Fighting();
    static partial void SpellsAndResearch();
    static partial void Economy();
    static partial void Events();
    static partial void Services();
    static partial void Buttons();

    static void Managers()
    {
        game = Make<GameManager>("GameManager");
        game.buildType = BuildType.Google;
        game.versionNumber = "1.0";
        game.killCountTarget = new[] { 40, 80, 120, 160, 200 };
        game.saveManager = Make<SaveManager>("SaveManager");
        game.entityManager = Make<EntityManager>("EntityManager");
        game.cameraManager = Make<CameraManager>("CameraManager");
        game.cameraManager.mainCamera = Make<Camera>("MainCamera", game.cameraManager);
        game.levelManager = Make<LevelManager>("LevelManager");
        game.levelManager.transitioner = Make<Transitioner>("Transitioner");
        Transitioner transitioner = game.levelManager.transitioner;
        transitioner.FadeCamera = Make<FadeCamera>("FadeCamera", transitioner);
        transitioner.FadeScreen = Make<FadeScreen>("FadeScreen", transitioner);
        transitioner.WipeCamera = Make<WipeCamera>("WipeCamera", transitioner);
        transitioner.WipeScreen = Make<WipeScreen>("WipeScreen", transitioner);
        game.soundManager = Make<SoundManager>("SoundManager");
        game.soundManager.gameObject.AddComponent<AudioSource>();
        game.backgroundManager = Make<BackgroundManager>("BackgroundManager");
        game.spellManager = Make<SpellManager>("SpellManager");
        game.researchManager = Make<ResearchManager>("ResearchManager");
        game.perkManager = Make<PerkManager>("PerkManager");
        game.itemManager = Make<ItemManager>("ItemManager");
        game.conversationManager = Make<ConversationManager>("ConversationManager");
        game.achievementManager = Make<AchievementManager>("AchievementManager");
        game.cheatManager = Make<CheatManager>("CheatManager");
        game.messageManager = Make<MessageManager>("MessageManager");
        game.questManager = Make<QuestManager>("QuestManager");
        game.advertManager = Make<AdvertManager>("AdvertManager");
        game.playGameServices = Make<PlayGameServicesScript>("PlayGameServices");
        game.weeklyEventManager = Make<WeeklyEventManager>("WeeklyEventManager");
        game.chestManager = Make<ChestManager>("ChestManager");
        game.iapManager = Make<CompleteProject.IAPManager>("IAPManager");
        game.gameCenter = Make<GameCenter>("GameCenter");
    }

    /// <summary>
    /// A full-screen panel: the script on its object, what it shows under its main panel. The main panel is
    /// the panel's own Expandable, which UIManager grows in from half size. The wiring, when given, sets the
    /// panel's own objects before the blanks fill the rest.
    /// </summary>
    public static T Panel<T>(string name, System.Action<T> wiring = null) where T : UIMaster, new()
    {
        T panel = Make<T>(name, ui);
        Expandable grow = Make<Expandable>(name + "Panel", panel);
        panel.mainPanel = grow.transform;
        typeof(T).GetField("expandable")?.SetValue(panel, grow);
        wiring?.Invoke(panel);
        Parts(panel, panel.mainPanel);
        return Blanks(panel, panel.mainPanel);
    }

    /// <summary>The RectTransform of a UI object, which the scripts move by its anchored position.</summary>
    public static RectTransform Rect(Component part) => part.gameObject.AddComponent<RectTransform>();

    /// <summary>A tab of the core UI: the script on its object, what it shows under its panel.</summary>
    public static T Tab<T>(string name, string title) where T : UITab, new()
    {
        T tab = Make<T>(name, core.main);
        tab.tabName = title;
        tab.panel = Node(name + "Panel", tab);
        Parts(tab, tab.panel);
        return Blanks(tab, tab.panel);
    }

    static void Interface()
    {
        ui = Make<UIManager>("UIManager");
        game.uiManager = ui;
        ui.chatUI = Node("ChatUI", ui);
        core = Make<CoreUI>("CoreUI", ui);
        ui.coreUI = core;
        CoreParts();
        Parts(core, core.mainPanel);
        Blanks(core, core.mainPanel);
        Tutorial();
        ui.confirmUI = Panel<ConfirmUI>("ConfirmUI", ConfirmParts);
        ui.playerUI = Panel<PlayerUI>("PlayerUI");
        ui.perkUI = Panel<PerkUI>("PerkUI");
        ui.mtxUI = Panel<MTXUI>("MTXUI");
        ui.videoUI = Panel<VideoUI>("VideoUI");
        ui.bossKillUI = Panel<BossKillUI>("BossKillUI");
        ui.newsUI = Panel<NewsUI>("NewsUI");
        ui.criticalText = Prefab<CriticalText>("CriticalText");

        core.heroUI = Tab<HeroUI>("HeroUI", "Heroes");
        core.researchUI = Tab<ResearchUI>("ResearchUI", "Research");
        core.travelUI = Tab<TravelUI>("TravelUI", "Travel");
        core.gemUI = Tab<GemUI>("GemUI", "Gem Powers");
        core.optionsUI = Tab<OptionsUI>("OptionsUI", "Options");
        core.homeUI = Tab<HomeUI>("HomeUI", "Home");
        core.itemUI = Tab<ItemUI>("ItemUI", "Items");
        core.achievementsUI = Tab<AchievementsUI>("AchievementsUI", "Achievements");
        core.unlockCharacterUI = Tab<UnlockCharacterUI>("UnlockCharacterUI", "Prison");
        core.cheatUI = Tab<CheatUI>("CheatUI", "Hermit");
        core.battleUI = Tab<BattleUI>("BattleUI", "Battle");
        core.mineClaimUI = Tab<MineClaimUI>("MineClaimUI", "Mines");
        core.prestigeUI = Tab<PrestigeUI>("PrestigeUI", "Victories");
        core.shopUI = Tab<ShopUI>("ShopUI", "Shop");
        core.codeUI = Tab<CodeUI>("CodeUI", "Codes");
        core.eventUI = Tab<EventUI>("EventUI", "Event");
        core.eventInAppUI = Tab<EventInAppUI>("EventInAppUI", "Event Offer");
        core.seasonalUI = Tab<SeasonalUI>("SeasonalUI", "Seasonal");
        core.chestUI = Tab<ChestUI>("ChestUI", "Chests");
        core.activeTab = core.heroUI;
    }

    /// <summary>
    /// The core UI's own objects, where a script shows or hides one object with another inside it, or grows,
    /// pulses or moves the object itself. The rest are blanks under the main panel.
    /// </summary>
    static void CoreParts()
    {
        core.expandable = Make<Expandable>("CoreUIPanel", core);
        Transform p = core.mainPanel = core.expandable.transform;
        core.main = Node("Tabs", p);

        // Counters: gold; gems, hidden until the gem button opens; boss points, which move into the gems' slot.
        core.goldExpandable = Make<Expandable>("goldCounter", p);
        core.coinAmountText = Make<Text>("coinAmountText", core.goldExpandable);
        core.gemExpandable = Make<Expandable>("gemHolder", p);
        core.gemHolder = Rect(core.gemExpandable);
        core.gemAmountText = Make<Text>("gemAmountText", core.gemHolder);
        core.gemButtonExpandable = Make<Expandable>("gemButton", p);
        core.gemButton = core.gemButtonExpandable.gameObject.AddComponent<Image>();
        core.bossPointExpandable = Make<Expandable>("bossPointholder", p);
        core.bossPointholder = Rect(core.bossPointExpandable);
        core.bossPointAmountText = Make<Text>("bossPointAmountText", core.bossPointholder);

        // The top row, hidden in boss mode: quest, army swap, event, store and seasonal buttons.
        core.top = Node("top", p);
        core.questPanel = Rect(Node("questPanel", core.top));
        core.questIcon = Make<UICharacterIcon>("questIcon", core.questPanel);
        core.questTarget = Make<Text>("questTarget", core.questPanel);
        core.swapArmy = Rect(Node("swapArmy", core.top));
        core.swapHolder = Node("swapHolder", core.swapArmy);
        core.killCountTarget = Make<Text>("killCountTarget", core.swapHolder);
        Text swapText = Make<Text>("swapText", core.swapArmy);
        swapText.text = "Swap Armies";
        core.swapText = swapText.transform;
        core.eventButton = Make<Image>("eventButton", core.top);
        core.eventButtonAnchor = Rect(core.eventButton);
        core.mtxPanelButton = Rect(Node("mtxPanelButton", core.top));
        core.seasonalButton = Node("seasonalButton", core.top);

        // The boss bar, which grows in from nothing when a boss fight starts.
        core.bossExpandable = Make<Expandable>("boss", p);
        core.boss = core.bossExpandable.transform;
        core.bossName = Make<Text>("bossName", core.boss);
        core.bossTime = Make<Text>("bossTime", core.boss);
        core.bossHealth = Make<ProgressBar>("bossHealth", core.boss);
        core.bossIcon = Make<UICharacterIcon>("bossIcon", core.boss);

        // Spell buttons with their icon and cooldown; boost and item buttons that pulse until seen.
        core.spell1 = Make<Button>("spell1", p);
        core.spell1Image = Make<Image>("spell1Image", core.spell1);
        core.spell1Cooldown = Make<Text>("spell1Cooldown", core.spell1);
        core.spell2 = Make<Button>("spell2", p);
        core.spell2Image = Make<Image>("spell2Image", core.spell2);
        core.spell2Cooldown = Make<Text>("spell2Cooldown", core.spell2);
        core.spell3 = Make<Button>("spell3", p);
        core.spell3Image = Make<Image>("spell3Image", core.spell3);
        core.spell3Cooldown = Make<Text>("spell3Cooldown", core.spell3);
        core.dpsBoostButton = Make<Button>("dpsBoostButton", p);
        core.dpsBoostExpand = core.dpsBoostButton.gameObject.AddComponent<Expandable>();
        core.dpsBoostTime = Make<Text>("dpsBoostTime", core.dpsBoostButton);
        core.goldBoostButton = Make<Button>("goldBoostButton", p);
        core.goldBoostExpand = core.goldBoostButton.gameObject.AddComponent<Expandable>();
        core.goldBoostTime = Make<Text>("goldBoostTime", core.goldBoostButton);
        core.itemButton = Make<Button>("itemButton", p);
        core.itemExpand = core.itemButton.gameObject.AddComponent<Expandable>();

        // The page arrows and number, which a tab may hide.
        core.movePanel = Node("movePanel", p);
        core.pageNumberText = Make<Text>("pageNumberText", core.movePanel);

        // Menu buttons: the persistent ones, the main location's, and one set a location kind.
        core.persistantMenuButtons = Node("persistantMenuButtons", p);
        core.mainButton = Make<Image>("mainButton", core.persistantMenuButtons);
        core.swapButtonExpand = Make<Expandable>("swapButton", core.persistantMenuButtons);
        core.swapButton = core.swapButtonExpand.gameObject.AddComponent<Image>();
        core.travelButtonExpand = Make<Expandable>("travelButton", core.persistantMenuButtons);
        core.achieveButtonExpand = Make<Expandable>("achieveButton", core.persistantMenuButtons);
        core.coreMenuButtons = Node("coreMenuButtons", p);
        core.spellButtonExpand = Make<Expandable>("spellButton", core.coreMenuButtons);
        core.powersButtonExpand = Make<Expandable>("powersButton", core.coreMenuButtons);
        core.eventMenuButtons = Node("eventMenuButtons", p);
        core.eventAmountText = Make<Text>("eventAmountText", core.eventMenuButtons);
        core.weeklyEventButton = Make<Image>("weeklyEventButton", core.eventMenuButtons);
        core.seasonalMenuButtons = Node("seasonalMenuButtons", p);
        core.seasonalAmountText = Make<Text>("seasonalAmountText", core.seasonalMenuButtons);
    }

    /// <summary>The tap hint over the road, shown after 5 s until the player has tapped 5 times.</summary>
    static void Tutorial()
    {
        TutorialText tutorial = Make<TutorialText>("TutorialText", core.mainPanel);
        Text hint = Make<Text>("tutorialText", tutorial);
        hint.text = "Tap the enemies to attack!";
        tutorial.tutorialText = hint.gameObject;
    }

    /// <summary>The confirm panel's own objects: each panel with its texts and icons, and the texts and buttons it moves.</summary>
    static void ConfirmParts(ConfirmUI confirm)
    {
        Transform p = confirm.mainPanel;
        confirm.currencyHolder = Node("currencyHolder", p);
        confirm.currencyIcon = Make<Image>("currencyIcon", confirm.currencyHolder);
        confirm.currencyAmount = Make<Text>("currencyAmount", confirm.currencyHolder);
        confirm.costPanel = Make<Image>("costPanel", p);
        confirm.costIcon = Make<Image>("costIcon", confirm.costPanel);
        confirm.costAmount = Make<Text>("costAmount", confirm.costPanel);
        confirm.costAmountAnchor = Rect(confirm.costAmount);
        confirm.confirm = Make<Text>("confirm", p);
        confirm.confirmAnchor = Rect(confirm.confirm);
        confirm.yesButton = Make<Button>("yesButton", p);
        confirm.yesButtonAnchor = Rect(confirm.yesButton);
        confirm.rankPanel = Node("rankPanel", p);
        confirm.rankDesc = Make<Text>("rankDesc", confirm.rankPanel);
        confirm.corePanel = Node("corePanel", p);
        confirm.coreName = Make<Text>("coreName", confirm.corePanel);
        confirm.coreDesc = Make<Text>("coreDesc", confirm.corePanel);
        confirm.coreStat1 = Make<Text>("coreStat1", confirm.corePanel);
        confirm.coreStat2 = Make<Text>("coreStat2", confirm.corePanel);
        confirm.coreCharacterIcon = Make<UICharacterIcon>("coreCharacterIcon", confirm.corePanel);
        confirm.coreIcon = Make<Image>("coreIcon", confirm.corePanel);
        confirm.coreCharacterIcon2 = Make<UICharacterIcon>("coreCharacterIcon2", confirm.corePanel);
        confirm.coreIcon2 = Make<Image>("coreIcon2", confirm.corePanel);
        confirm.coreCharacterIcon3 = Make<UICharacterIcon>("coreCharacterIcon3", confirm.corePanel);
        confirm.coreIcon3 = Make<Image>("coreIcon3", confirm.corePanel);
        confirm.generalPanel = Node("generalPanel", p);
        confirm.generalDesc = Make<Text>("generalDesc", confirm.generalPanel);
    }

    static readonly string[] bodyParts =
        { "Head", "HurtFace", "Helm", "Shoulder", "Body", "MainHand", "MainItem", "OffHand", "OffItem", "Legs", "MainFoot", "OffFoot" };

    /// <summary>A body of 12 sprite parts, named as Skeleton.SetSkeleton looks them up.</summary>
    public static void Body(Component owner)
    {
        foreach (string part in bodyParts)
            Make<SpriteRenderer>(part, owner);
    }
}
