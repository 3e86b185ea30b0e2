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
        PlayerEntity evilMain = Hero(EntityID.EvilMain, "Max", "Villain", 10, 0);
        evilMain.main = true;
        evilMain.evil = true;
        PlayerEntity evilCyclops = Hero(EntityID.EvilCyclops, "Cyclops", "Brute", 5, 50);
        evilCyclops.evil = true;
        entities.goodPlayers = new[] { goodMain, Hero(EntityID.GoodAdventurer, "Adventurer", "Fighter", 5, 50) };
        entities.evilPlayers = new[] { evilMain, evilCyclops };
    }
}
