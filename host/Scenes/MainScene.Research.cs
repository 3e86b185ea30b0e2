using UnityEngine;
using static Scene;

/// <summary>The Main scene's spells, research lists, army shots and mines.</summary>
public static partial class MainScene
{
    /// <summary>A projectile prefab: its sprite and a trigger collider that hits what it reaches.</summary>
    public static Projectile Projectile(string name, bool curved, float lifeTime)
    {
        Projectile projectile = Prefab<Projectile>(name);
        projectile.curved = curved;
        projectile.lifeTime = lifeTime;
        projectile.destroyOnCollide = true;
        projectile.projectile = projectile.gameObject.AddComponent<SpriteRenderer>();
        BoxCollider2D collider = projectile.gameObject.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(0.3f, 0.3f);
        return projectile;
    }

    /// <summary>A research or spell: what it raises, its effect per level and the price of each level.</summary>
    public static Research Research(Transform list, ResearchID id, string name, BonusID bonus, BonusType side,
        double[] effect, double[] cost, double unlockCost = 0, int[] time = null, int unlockTime = 0)
    {
        Research research = Make<Research>(id.ToString(), list);
        research.researchID = id;
        research.researchName = name;
        research.bonusID = bonus;
        research.bonusType = side;
        research.effectValue = effect;
        research.cost = cost;
        research.unlockCost = unlockCost;
        research.researchInstantly = time == null;
        research.researchTime = time ?? new int[effect.Length];
        research.unlockResearchTime = unlockTime;
        return research;
    }

    static partial void SpellsAndResearch()
    {
        SpellManager spells = game.spellManager;
        spells.fireBall = Projectile("FireBall", true, 1);
        spells.soul = Projectile("Soul", true, 1);
        spells.thunderBolt = Projectile("ThunderBolt", false, 0.5f);
        spells.cloud = Node("ThunderCloud", spells);
        Transform s = spells.transform;
        spells.goodSpells = new[]
        {
            Research(s, ResearchID.GoodSpellFireBall, "Fireball", BonusID.BonusFireball, BonusType.GoodArmy, new double[] { 5, 10, 15 }, new double[] { 100, 500, 2500 }),
            Research(s, ResearchID.GoodSpellFrost, "Frost", BonusID.None, BonusType.GoodArmy, new double[] { 10, 15, 20 }, new double[] { 200, 1000, 5000 }),
            Research(s, ResearchID.GoodSpellThunder, "Thunder", BonusID.BonusThunderbolt, BonusType.GoodArmy, new double[] { 5, 10, 15 }, new double[] { 300, 1500, 7500 }),
        };
        spells.evilSpells = new[]
        {
            Research(s, ResearchID.EvilSpellAutoTap, "Auto Tap", BonusID.None, BonusType.EvilArmy, new double[] { 10, 15, 20 }, new double[] { 100, 500, 2500 }),
            Research(s, ResearchID.EvilSpellSoulBlast, "Soul Blast", BonusID.None, BonusType.EvilArmy, new double[] { 5, 10, 15 }, new double[] { 200, 1000, 5000 }),
            Research(s, ResearchID.EvilSpellGiant, "Giant", BonusID.None, BonusType.EvilArmy, new double[] { 10, 15, 20 }, new double[] { 300, 1500, 7500 }),
        };

        ResearchManager research = game.researchManager;
        research.arrows = Projectile("Arrows", true, 1);
        research.fireArrows = Projectile("FireArrows", true, 1);
        research.potion = Projectile("Potion", true, 1);
        research.rocks = Projectile("Rocks", true, 1.5f);
        research.cannonball = Projectile("Cannonball", false, 0.8f);
        Transform r = research.transform;
        research.homeGood = new[]
        {
            Research(r, ResearchID.GoodHomeGreatHall, "Great Hall", BonusID.BonusDPS, BonusType.GoodArmy, new double[] { 0, 10, 20, 30 }, new double[] { 500, 2000, 8000, 0 }, 200, new[] { 60, 120, 240, 0 }, 30),
            Research(r, ResearchID.GoodHomeKitchens, "Kitchens", BonusID.BonusGold, BonusType.GoodArmy, new double[] { 0, 10, 20, 30 }, new double[] { 500, 2000, 8000, 0 }, 200),
            Research(r, ResearchID.GoodHomeTreasury, "Treasury", BonusID.BonusOfflineGold, BonusType.GoodArmy, new double[] { 0, 25, 50 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.GoodHomeThroneRoom, "Throne Room", BonusID.BonusCriticalChance, BonusType.GoodArmy, new double[] { 0, 5, 10 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.GoodHomeCourtyard, "Courtyard", BonusID.BonusTapDamage, BonusType.GoodArmy, new double[] { 0, 10, 20 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.GoodHomePortal, "Portal", BonusID.BonusSpeed, BonusType.GoodArmy, new double[] { 0, 10, 20 }, new double[] { 2000, 8000, 0 }, 800),
        };
        research.homeEvil = new[]
        {
            Research(r, ResearchID.EvilHomeDungeons, "Dungeons", BonusID.BonusDPS, BonusType.EvilArmy, new double[] { 0, 10, 20, 30 }, new double[] { 500, 2000, 8000, 0 }, 200, new[] { 60, 120, 240, 0 }, 30),
            Research(r, ResearchID.EvilHomeCrypts, "Crypts", BonusID.BonusGold, BonusType.EvilArmy, new double[] { 0, 10, 20, 30 }, new double[] { 500, 2000, 8000, 0 }, 200),
            Research(r, ResearchID.EvilHomeAltar, "Altar", BonusID.BonusOfflineGold, BonusType.EvilArmy, new double[] { 0, 25, 50 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.EvilHomeSecretChamber, "Secret Chamber", BonusID.BonusCriticalChance, BonusType.EvilArmy, new double[] { 0, 5, 10 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.EvilHomeSpikeTrap, "Spike Trap", BonusID.BonusTapDamage, BonusType.EvilArmy, new double[] { 0, 10, 20 }, new double[] { 1000, 5000, 0 }, 400),
            Research(r, ResearchID.EvilHomeBattleArena, "Battle Arena", BonusID.BonusSpeed, BonusType.EvilArmy, new double[] { 0, 10, 20 }, new double[] { 2000, 8000, 0 }, 800),
        };
        research.armyGood = new[]
        {
            Research(r, ResearchID.GoodArmyArchers, "Archers", BonusID.None, BonusType.GoodArmy, new double[] { 5, 4, 3 }, new double[] { 1000, 5000, 0 }, 500),
            Research(r, ResearchID.GoodArmyPotioneers, "Potioneers", BonusID.None, BonusType.GoodArmy, new double[] { 8, 6, 4 }, new double[] { 2000, 8000, 0 }, 1000),
            Research(r, ResearchID.GoodArmyCatapulteers, "Catapulteers", BonusID.None, BonusType.GoodArmy, new double[] { 12, 10, 8 }, new double[] { 4000, 16000, 0 }, 2000),
        };
        research.cursesEvil = new[]
        {
            Research(r, ResearchID.EvilCursesPoison, "Poison", BonusID.BonusPoisonDamage, BonusType.EvilArmy, new double[] { 0, 5, 10 }, new double[] { 1000, 5000, 0 }, 500),
            Research(r, ResearchID.EvilCursesSheep, "Sheep", BonusID.BonusChanceOfSheep, BonusType.EvilArmy, new double[] { 0, 5, 10 }, new double[] { 1000, 5000, 0 }, 500),
            Research(r, ResearchID.EvilCursesFreeze, "Freeze", BonusID.BonusChanceOfCurses, BonusType.EvilArmy, new double[] { 0, 5, 10 }, new double[] { 1000, 5000, 0 }, 500),
        };
        research.labGood = new[]
        {
            Research(r, ResearchID.GoodLabResearch, "Quick Study", BonusID.BonusResearchHalve, BonusType.BothArmies, new double[] { 0, 1 }, new double[] { 5, 0 }, 5),
            Research(r, ResearchID.GoodLabSpellCooldown, "Focus", BonusID.BonusSpellCooldown, BonusType.BothArmies, new double[] { 0, 10, 20 }, new double[] { 5, 10, 0 }, 5),
            Research(r, ResearchID.GoodLabBossTime, "Slow Time", BonusID.BonusBossFightLength, BonusType.BothArmies, new double[] { 0, 5, 10 }, new double[] { 5, 10, 0 }, 5),
        };
        research.pitsEvil = new[]
        {
            Research(r, ResearchID.EvilPitsMineGold, "Gold Mine", BonusID.BonusGoldMine, BonusType.EvilArmy, new double[] { 0, 10, 20 }, new double[] { 1000, 5000, 0 }, 500),
            Research(r, ResearchID.EvilPitsEnemyGold, "Enemy Gold", BonusID.BonusGold, BonusType.EvilArmy, new double[] { 0, 10, 20 }, new double[] { 1000, 5000, 0 }, 500),
            Research(r, ResearchID.EvilPitsMineSpeed, "Mine Speed", BonusID.None, BonusType.EvilArmy, new double[] { 0, 1 }, new double[] { 2000, 0 }, 1000),
        };
        foreach (Research lab in research.labGood)
            lab.costBossPoints = true;
    }
}
