using UnityEngine;
using static Scene;

/// <summary>The Main scene's locations, biomes and backgrounds.</summary>
public static partial class MainScene
{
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

    static partial void World()
    {
        Locations();
        Biomes();
    }
}
