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
        Locations();
        Biomes();
        Heroes();
        Cheats();
        Fighting();
        SpellsAndResearch();
        World();
        Economy();
        Events();
        Services();
    }

    static partial void Fighting();
    static partial void SpellsAndResearch();
    static partial void World();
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

    /// <summary>A location: its id, name and the distance at which it opens.</summary>
    public static Location Location(LocationID id, string name, int distance, Location second = null)
    {
        Location location = Make<Location>(id.ToString(), game.levelManager);
        location.locationID = id;
        location.locationName = name;
        location.locationDistance = distance;
        location.secondLocation = second;
        return location;
    }

    static void Locations()
    {
        LevelManager level = game.levelManager;
        level.goodLocations = new[]
        {
            Location(LocationID.GoodMain, "The Road", 0),
            Location(LocationID.GoodHome, "Castle", 0),
            Location(LocationID.GoodShop, "Market", 20),
            Location(LocationID.GoodLab, "Laboratory", 50),
            Location(LocationID.GoodBarracks, "Barracks", 100),
            Location(LocationID.GoodPrison, "Dungeon", 150),
            Location(LocationID.GoodHermit, "Hermit's Hut", 200),
            Location(LocationID.GoodEvent, "Tournament", 250),
            Location(LocationID.GoodSeasonal, "Festival", 250),
            Location(LocationID.GoodBattle, "Battlefield", 0),
        };
        level.evilLocations = new[]
        {
            Location(LocationID.EvilMain, "The Dark Road", 0),
            Location(LocationID.EvilHome, "Fortress", 0),
            Location(LocationID.EvilShop, "Black Market", 20),
            Location(LocationID.EvilCurses, "Curse Tower", 50),
            Location(LocationID.EvilPit, "The Pits", 100),
            Location(LocationID.EvilPrison, "Torture Cells", 150),
            Location(LocationID.EvilHermit, "Witch's Hut", 200),
            Location(LocationID.EvilEvent, "Arena", 250),
            Location(LocationID.EvilSeasonal, "Dark Festival", 250),
            Location(LocationID.EvilBattle, "Battlefield", 0),
        };
    }

    static readonly string[] bodyParts =
        { "Head", "HurtFace", "Helm", "Shoulder", "Body", "MainHand", "MainItem", "OffHand", "OffItem", "Legs", "MainFoot", "OffFoot" };

    /// <summary>A body of 12 sprite parts, named as Skeleton.SetSkeleton looks them up.</summary>
    public static void Body(Component owner)
    {
        foreach (string part in bodyParts)
            Make<SpriteRenderer>(part, owner);
    }

    /// <summary>A hero prefab: its script, animator and body.</summary>
    public static PlayerEntity Hero(EntityID id, string name, string playerClass, double baseDamage, double unlockCost)
    {
        PlayerEntity hero = Prefab<PlayerEntity>(id.ToString());
        hero.entityID = id;
        hero.entityName = name;
        hero.playerClass = playerClass;
        hero.baseDamage = baseDamage;
        hero.baseUnlockCost = unlockCost;
        hero.animator = hero.gameObject.AddComponent<Animator>();
        Body(hero);
        return hero;
    }

    static void Heroes()
    {
        EntityManager entities = game.entityManager;
        PlayerEntity goodMain = Hero(EntityID.GoodMain, "Sir Bob", "Hero", 10, 0);
        goodMain.main = true;
        goodMain.evil = false;
        PlayerEntity evilMain = Hero(EntityID.EvilMain, "Max", "Villain", 10, 0);
        evilMain.main = true;
        evilMain.evil = true;
        entities.goodPlayers = new[] { goodMain };
        entities.evilPlayers = new[] { evilMain };
    }

    /// <summary>A background piece prefab: a sprite that scrolls.</summary>
    public static Background Background(string name, bool connector = false)
    {
        Background background = Prefab<Background>(name);
        background.connector = connector;
        background.gameObject.AddComponent<SpriteRenderer>();
        return background;
    }

    /// <summary>A biome: the backgrounds, blend piece, sky and clouds of one stretch of road.</summary>
    public static Biome Biome(string name, BiomeType type, double distance)
    {
        Biome biome = Make<Biome>(name, game.backgroundManager);
        biome.biomeType = type;
        biome.backgroundDistance = distance;
        biome.backgrounds = new[] { Background(name + "Background1"), Background(name + "Background2") };
        biome.blendBackground = Background(name + "Blend", true);
        Cloud cloud = Prefab<Cloud>(name + "Cloud");
        cloud.gameObject.AddComponent<SpriteRenderer>();
        biome.clouds = new[] { cloud };
        return biome;
    }

    static void Biomes()
    {
        BackgroundManager backgrounds = game.backgroundManager;
        backgrounds.sky = Make<SpriteRenderer>("Sky", backgrounds);
        backgrounds.skyBackground = Make<SpriteRenderer>("SkyBackground", backgrounds);
        backgrounds.goodBiomes = new[] { Biome("Grassland", BiomeType.Grassland, 0), Biome("Forest", BiomeType.Forest, 500) };
        backgrounds.evilBiomes = new[] { Biome("Desert", BiomeType.Desert, 0), Biome("Snow", BiomeType.Snow, 500) };
        foreach (Location location in game.levelManager.goodLocations)
            location.locationBackground = Background(location.name + "Background");
        foreach (Location location in game.levelManager.evilLocations)
            location.locationBackground = Background(location.name + "Background");
    }

    /// <summary>A cosmetic cheat: its id, name and gem price.</summary>
    public static Cheat Cheat(CheatID id, string name, int cost, string desc)
    {
        Cheat cheat = Make<Cheat>(id.ToString(), game.cheatManager);
        cheat.cheatID = id;
        cheat.itemName = name;
        cheat.itemCost = cost;
        cheat.desc = desc;
        cheat.effectValue = new double[] { 1 };
        return cheat;
    }

    static void Cheats()
    {
        game.cheatManager.cheats = new[]
        {
            Cheat(CheatID.CheatBigHead, "Big Heads", 50, "Every hero gets a big head."),
            Cheat(CheatID.CheatTiny, "Tiny Heroes", 50, "Every hero shrinks."),
            Cheat(CheatID.CheatSheep, "Sheep", 75, "Every enemy looks like a sheep."),
            Cheat(CheatID.CheatUpsideDown, "Upside Down", 75, "The world turns over."),
            Cheat(CheatID.CheatCrown, "Crowns", 100, "Every hero wears a crown."),
            Cheat(CheatID.CheatFurries, "Furries", 100, "Every hero wears fur."),
            Cheat(CheatID.CheatStarwars, "Light Swords", 150, "Swords glow."),
            Cheat(CheatID.CheatCheekyMode, "Cheeky", 150, "A cheeky look."),
        };
    }
}
