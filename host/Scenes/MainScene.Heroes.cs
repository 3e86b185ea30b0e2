using UnityEngine;
using static Scene;

/// <summary>The Main scene's heroes of both armies.</summary>
public static partial class MainScene
{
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

    static partial void Heroes()
    {
        EntityManager entities = game.entityManager;
        PlayerEntity goodMain = Hero(EntityID.GoodMain, "Sir Bob", "Hero", 10, 0);
        goodMain.main = true;
        goodMain.evil = false;
        goodMain.unlockMessage1 = "Sir Bob sets out on the road";
        goodMain.unlockMessage2 = "Tap the enemies to fight";
        PlayerEntity evilMain = Hero(EntityID.EvilMain, "Max", "Villain", 10, 0);
        evilMain.main = true;
        evilMain.evil = true;
        evilMain.unlockMessage1 = "Max marches out of the dark";
        evilMain.unlockMessage2 = "Tap the enemies to fight";
        PlayerEntity goodAdventurer = Hero(EntityID.GoodAdventurer, "Ada", "Adventurer", 5, 50);
        goodAdventurer.unlockMessage1 = "Ada joins the march";
        goodAdventurer.unlockMessage2 = "Ada fights on her own";
        PlayerEntity evilCyclops = Hero(EntityID.EvilCyclops, "Cy", "Cyclops", 5, 50);
        evilCyclops.evil = true;
        evilCyclops.unlockMessage1 = "Cy joins the march";
        evilCyclops.unlockMessage2 = "Cy fights on his own";
        entities.goodPlayers = new[] { goodMain, goodAdventurer };
        entities.evilPlayers = new[] { evilMain, evilCyclops };
    }
}
