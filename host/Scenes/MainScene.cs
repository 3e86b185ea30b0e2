using UnityEngine;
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
    }

    static partial void World();
    static partial void Heroes();
    static partial void Fighting();
    static partial void SpellsAndResearch();
    static partial void Economy();
    static partial void Events();
    static partial void Services();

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
        transitioner.goodTextures = new[] { new Texture2D(), new Texture2D() };
        transitioner.evilTextures = new[] { new Texture2D(), new Texture2D() };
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
        game.messageManager.messageLength = 3;
        game.messageManager.coolDownLength = 1;
        game.questManager = Make<QuestManager>("QuestManager");
        game.advertManager = Make<AdvertManager>("AdvertManager");
        game.playGameServices = Make<PlayGameServicesScript>("PlayGameServices");
        game.weeklyEventManager = Make<WeeklyEventManager>("WeeklyEventManager");
        game.chestManager = Make<ChestManager>("ChestManager");
        game.iapManager = Make<CompleteProject.IAPManager>("IAPManager");
        game.gameCenter = Make<GameCenter>("GameCenter");
    }

    /// <summary>A full-screen panel: the script on its object, what it shows under its main panel.</summary>
    public static T Panel<T>(string name) where T : UIMaster, new()
    {
        T panel = Make<T>(name, ui);
        panel.mainPanel = Node(name + "Panel", panel);
        Parts(panel, panel.mainPanel);
        return Blanks(panel, panel.mainPanel);
    }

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
        core.mainPanel = Node("CoreUIPanel", core);
        core.main = Node("Tabs", core.mainPanel);
        Parts(core, core.mainPanel);
        Blanks(core, core.mainPanel);
        ui.confirmUI = Panel<ConfirmUI>("ConfirmUI");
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

    static readonly string[] bodyParts =
        { "Head", "HurtFace", "Helm", "Shoulder", "Body", "MainHand", "MainItem", "OffHand", "OffItem", "Legs", "MainFoot", "OffFoot" };

    /// <summary>A body of 12 sprite parts, named as Skeleton.SetSkeleton looks them up.</summary>
    public static void Body(Component owner)
    {
        foreach (string part in bodyParts)
            Make<SpriteRenderer>(part, owner);
    }
}
