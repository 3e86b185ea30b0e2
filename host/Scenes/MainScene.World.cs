using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>
/// The Main scene's world: locations, the travel map, biomes and backgrounds, the camera holder, the
/// transitions' textures and the mascots.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// A location: its id, name, the distance at which it opens (a boss every 100 steps unlocks the
    /// location at its distance, with its second one), achievement, where the hero stands there, and
    /// its background, sky and music.
    /// </summary>
    public static Location Location(LocationID id, string name, int distance, Vector3 start, AchievementID achievement = AchievementID.None, Location second = null)
    {
        Location location = Make<Location>(id.ToString(), game.levelManager);
        location.locationID = id;
        location.locationName = name;
        location.locationDistance = distance;
        location.startPosition = start;
        location.achievementID = achievement;
        location.secondLocation = second;
        location.locationBackground = Background(id + "Background");
        location.sky = new Sprite { name = id + "Sky" };
        location.locationClip = new AudioClip { name = id + "Music" };
        return location;
    }

    /// <summary>
    /// Both sides alike: home opens at the first victory, the battlefield at the battle distance, the
    /// seasonal site with the first location. Distances avoid the battle distances (300, 500, 700...)
    /// so each boss finds one location.
    /// </summary>
    static void Locations()
    {
        LevelManager level = game.levelManager;
        Vector3 good = new Vector3(0.8f, -1, 0), evil = new Vector3(-3.2f, -1, 0);
        Location goodSeasonal = Location(LocationID.GoodSeasonal, "Festival", 0, good);
        level.goodLocations = new[]
        {
            Location(LocationID.GoodMain, "The Road", 0, Vector3.zero),
            Location(LocationID.GoodHome, "Castle", 0, good, AchievementID.AchievementGoodLocationCastle),
            Location(LocationID.GoodBattle, "Battlefield", 0, new Vector3(-1.5f, -1, 0), AchievementID.AchievementGoodLocationBattlefield),
            Location(LocationID.GoodBarracks, "Barracks", 100, good, AchievementID.AchievementGoodLocationArmy, goodSeasonal),
            Location(LocationID.GoodPrison, "Dungeon", 200, good, AchievementID.AchievementGoodLocationPrison),
            Location(LocationID.GoodLab, "Laboratory", 400, good, AchievementID.AchievementGoodLocationLab),
            Location(LocationID.GoodEvent, "Tournament", 600, good),
            Location(LocationID.GoodShop, "Market", 800, good),
            Location(LocationID.GoodHermit, "Hermit's Hut", 1000, good),
            goodSeasonal,
        };
        Location evilSeasonal = Location(LocationID.EvilSeasonal, "Dark Festival", 0, evil);
        level.evilLocations = new[]
        {
            Location(LocationID.EvilMain, "The Dark Road", 0, Vector3.zero),
            Location(LocationID.EvilHome, "Fortress", 0, evil, AchievementID.AchievementEvilLocationCastle),
            Location(LocationID.EvilBattle, "Battlefield", 0, new Vector3(5.7f, -1, 0), AchievementID.AchievementEvilLocationBattlefield),
            Location(LocationID.EvilCurses, "Curse Tower", 100, evil, AchievementID.AchievementEvilLocationCurses, evilSeasonal),
            Location(LocationID.EvilPrison, "Torture Cells", 200, evil, AchievementID.AchievementEvilLocationPrison),
            Location(LocationID.EvilPit, "The Pits", 400, evil, AchievementID.AchievementEvilLocationPits),
            Location(LocationID.EvilEvent, "Arena", 600, evil),
            Location(LocationID.EvilShop, "Black Market", 800, evil),
            Location(LocationID.EvilHermit, "Witch's Hut", 1000, evil),
            evilSeasonal,
        };
    }

    /// <summary>A button on the travel map, named after its location (e.g. GoodShopTravel), with its lock and here marks.</summary>
    public static TravelButton TravelButton(Location location, Transform map)
    {
        TravelButton button = Make<TravelButton>(location.locationID + "Travel", map);
        button.locationID = location.locationID;
        button.locationButton = Wire(button.gameObject.AddComponent<Button>(), button, nameof(button.Travel));
        button.icon = button.gameObject.AddComponent<Image>();
        button.expandable = button.gameObject.AddComponent<Expandable>();
        button.locationName = Make<Text>("locationName", button);
        Text lockIcon = Make<Text>("lockIcon", button);
        lockIcon.text = "locked";
        button.lockIcon = lockIcon.transform;
        Text hereIcon = Make<Text>("hereIcon", button);
        hereIcon.text = "you are here";
        button.hereIcon = hereIcon.transform;
        return button;
    }

    /// <summary>
    /// One map a side, a button for each location. The event site sits under the event button (shown
    /// while events can be played), the seasonal site under the seasonal dressing (shown while a
    /// seasonal event runs).
    /// </summary>
    static TravelButton[] Map(Location[] locations, Transform map, Transform eventButton, Transform seasonal)
    {
        return System.Array.ConvertAll(locations, location => TravelButton(location,
            location.locationID is LocationID.GoodEvent or LocationID.EvilEvent ? eventButton
            : location.locationID is LocationID.GoodSeasonal or LocationID.EvilSeasonal ? seasonal : map));
    }

    static void TravelMap()
    {
        TravelUI travel = core.travelUI;
        travel.goodEventButton.SetParent(travel.goodMap, false);
        travel.evilEventButton.SetParent(travel.evilMap, false);
        travel.goodSeasonalBackground.SetParent(travel.goodMap, false);
        travel.evilSeasonalBackground.SetParent(travel.evilMap, false);
        travel.goodTravelButtons = Map(game.levelManager.goodLocations, travel.goodMap, travel.goodEventButton, travel.goodSeasonalBackground);
        travel.evilTravelButtons = Map(game.levelManager.evilLocations, travel.evilMap, travel.evilEventButton, travel.evilSeasonalBackground);
    }

    /// <summary>A background piece prefab: a sprite that scrolls.</summary>
    public static Background Background(string name, bool connector = false)
    {
        Background background = Prefab<Background>(name);
        background.connector = connector;
        background.gameObject.AddComponent<SpriteRenderer>();
        return background;
    }

    /// <summary>A cloud prefab: a sprite that drifts across the sky.</summary>
    public static Cloud Cloud(string name)
    {
        Cloud cloud = Prefab<Cloud>(name);
        cloud.gameObject.AddComponent<SpriteRenderer>();
        return cloud;
    }

    /// <summary>A biome: the backgrounds, blend piece, sky and clouds of one stretch of road.</summary>
    public static Biome Biome(string name, BiomeType type, double distance)
    {
        Biome biome = Make<Biome>(name, game.backgroundManager);
        biome.biomeType = type;
        biome.backgroundDistance = distance;
        biome.backgrounds = new[] { Background(name + "Background1"), Background(name + "Background2") };
        biome.blendBackground = Background(name + "Blend", true);
        biome.sky = new Sprite { name = name + "Sky" };
        biome.clouds = new[] { Cloud(name + "Cloud1"), Cloud(name + "Cloud2") };
        return biome;
    }

    static void Biomes()
    {
        BackgroundManager backgrounds = game.backgroundManager;
        backgrounds.sky = Make<SpriteRenderer>("Sky", backgrounds);
        backgrounds.skyBackground = Make<SpriteRenderer>("SkyBackground", backgrounds);
        backgrounds.goodBiomes = new[] { Biome("Grassland", BiomeType.Grassland, 0), Biome("Forest", BiomeType.Forest, 500) };
        backgrounds.evilBiomes = new[] { Biome("Desert", BiomeType.Desert, 0), Biome("Snow", BiomeType.Snow, 500) };
    }

    static Texture2D[] Textures(params string[] names) =>
        System.Array.ConvertAll(names, name => new Texture2D { name = name });

    /// <summary>The camera rides on a holder that eases to each location; the transitions get their textures and wipe masks.</summary>
    static void CameraAndTransitions()
    {
        CameraManager cameras = game.cameraManager;
        cameras.cameraHolder = Node("CameraHolder", cameras);
        cameras.mainCamera.transform.SetParent(cameras.cameraHolder, false);

        Transitioner transitioner = game.levelManager.transitioner;
        transitioner.goodTextures = Textures("GoodTransition1", "GoodTransition2");
        transitioner.evilTextures = Textures("EvilTransition1", "EvilTransition2");
        transitioner.battleTexture = new Texture2D { name = "BattleTransition" };
        transitioner.WipeTextures = Textures("WipeLeft", "WipeCircle", "WipeDiamond");
    }

    /// <summary>A mascot prefab: walks beside the army once a mascot bonus is owned.</summary>
    public static Mascot Mascot(string name, bool evil)
    {
        Mascot mascot = Prefab<Mascot>(name);
        mascot.entityName = name;
        mascot.evil = evil;
        mascot.animator = mascot.gameObject.AddComponent<Animator>();
        mascot.gameObject.AddComponent<SpriteRenderer>();
        return mascot;
    }

    /// <summary>The map's buttons take the army to their location (`tap GoodShopTravel Travel`, from the travel tab).</summary>
    static partial void World()
    {
        Locations();
        TravelMap();
        Biomes();
        CameraAndTransitions();
        game.entityManager.goodMascot = Mascot("GoodMascot", false);
        game.entityManager.evilMascot = Mascot("EvilMascot", true);
    }
}
