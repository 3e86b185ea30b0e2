using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>The Main scene's spells, research lists, army shots, the ground they land on, and the research, home and mine tabs.</summary>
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

    /// <summary>
    /// A research or spell: what it raises and its effect per level (level 0 is the first level once unlocked),
    /// the price of each next level (the last is 0: maxed), the unlock price, and for a timed one the seconds
    /// of each next level and of the unlock (none: it happens at once).
    /// </summary>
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

    /// <summary>A spell: instant, bought with gold, cast from the core UI and then cooling down for the given seconds.</summary>
    public static Research Spell(ResearchID id, string name, AchievementID achievement, int coolDown, double[] effect, double[] cost, double unlockCost)
    {
        Research spell = Research(game.spellManager.transform, id, name, BonusID.None, id.ToString().StartsWith("Evil") ? BonusType.EvilArmy : BonusType.GoodArmy, effect, cost, unlockCost);
        spell.coolDown = coolDown;
        spell.achievementID = achievement;
        return spell;
    }

    /// <summary>Each location's timed researches share one slot: each is linked to the other timed ones of its list, so one counts down at a time.</summary>
    static void OneAtATime(params Research[][] lists)
    {
        foreach (Research[] list in lists)
            foreach (Research research in list)
                if (!research.researchInstantly)
                    research.linkedResearch = System.Array.FindAll(list, other => other != research && !other.researchInstantly);
    }

    /// <summary>The button a player presses on the given panel entry: its own object takes the click and shows the button's image.</summary>
    static Button OwnButton(Component entry)
    {
        entry.gameObject.AddComponent<Image>();
        return entry.gameObject.AddComponent<Button>();
    }

    /// <summary>A research entry of a tab: its button, and each holder with the texts it shows or hides.</summary>
    static void ResearchEntry(ResearchButton entry)
    {
        entry.upgradeButton = Wire(OwnButton(entry), entry, nameof(ResearchButton.PressButton));
        entry.speedPanel = Node("speedPanel", entry);
        entry.researchSpeedCost = Make<Text>("researchSpeedCost", entry.speedPanel);
        entry.researchTextHolder = Node("researchTextHolder", entry);
        entry.researchText = Make<Text>("researchText", entry.researchTextHolder);
        entry.researchTimeHolder = Node("researchTimeHolder", entry);
        entry.researchTimeTitle = Make<Text>("researchTimeTitle", entry.researchTimeHolder);
        entry.researchTime = Make<Text>("researchTime", entry.researchTimeHolder);
    }

    static partial void SpellsAndResearch()
    {
        SpellManager spells = game.spellManager;
        spells.fireBall = Projectile("FireBall", true, 1);
        spells.soul = Projectile("Soul", true, 1);
        spells.thunderBolt = Projectile("ThunderBolt", false, 0.5f);
        spells.cloudDestination = new Vector3(10, 2.5f, 0);
        spells.cloud = Make<SpriteRenderer>("ThunderCloud", spells).transform;
        spells.cloud.position = spells.cloudDestination;
        spells.cloud.gameObject.SetActive(false);
        spells.goodSpells = new[]
        {
            Spell(ResearchID.GoodSpellFireBall, "Fireball", AchievementID.AchievementGoodSpell1, 60, new double[] { 200, 300, 400 }, new double[] { 1000, 5000, 0 }, 100),
            Spell(ResearchID.GoodSpellFrost, "Frost", AchievementID.AchievementGoodSpell2, 120, new double[] { 10, 15, 20 }, new double[] { 2000, 10000, 0 }, 500),
            Spell(ResearchID.GoodSpellThunder, "Thunder", AchievementID.AchievementGoodSpell3, 180, new double[] { 5, 7, 10 }, new double[] { 4000, 20000, 0 }, 1000),
        };
        spells.evilSpells = new[]
        {
            Spell(ResearchID.EvilSpellAutoTap, "Frenzy", AchievementID.AchievementEvilSpell1, 60, new double[] { 5, 8, 10 }, new double[] { 1000, 5000, 0 }, 100),
            Spell(ResearchID.EvilSpellGiant, "Giant", AchievementID.AchievementEvilSpell2, 120, new double[] { 10, 15, 20 }, new double[] { 2000, 10000, 0 }, 500),
            Spell(ResearchID.EvilSpellSoulBlast, "Soul Blast", AchievementID.AchievementEvilSpell3, 180, new double[] { 100, 150, 200 }, new double[] { 4000, 20000, 0 }, 1000),
        };

        ResearchManager research = game.researchManager;
        research.arrows = Projectile("Arrows", true, 1);
        research.fireArrows = Projectile("FireArrows", true, 1);
        research.potion = Projectile("Potion", true, 1);
        research.rocks = Projectile("Rocks", true, 1.5f);
        research.cannonball = Projectile("Cannonball", false, 0.8f);
        Transform r = research.transform;
        double[] percents = { 10, 20, 30 }, homeCost = { 2500, 10000, 0 };
        int[] homeTime = { 120, 300, 0 };
        // Home research is timed and paid in gold; its effects are read through the bonus of each.
        research.homeGood = new[]
        {
            Research(r, ResearchID.GoodHomeGreatHall, "Great Hall", BonusID.None, BonusType.GoodArmy, percents, homeCost, 500, homeTime, 60),
            Research(r, ResearchID.GoodHomeKitchens, "Kitchens", BonusID.BonusArmyDamage, BonusType.GoodArmy, percents, homeCost, 500, homeTime, 60),
            Research(r, ResearchID.GoodHomeTreasury, "Treasury", BonusID.BonusGold, BonusType.GoodArmy, percents, homeCost, 1000, homeTime, 60),
            Research(r, ResearchID.GoodHomeThroneRoom, "Throne Room", BonusID.BonusBossPointsForWin, BonusType.GoodArmy, new double[] { 30, 40, 50 }, homeCost, 1000, homeTime, 60),
            Research(r, ResearchID.GoodHomeCourtyard, "Courtyard", BonusID.BonusDPS, BonusType.GoodArmy, percents, homeCost, 1000, homeTime, 60),
            Research(r, ResearchID.GoodHomePortal, "Portal", BonusID.None, BonusType.GoodArmy, new double[] { 50, 100, 150 }, homeCost, 2000, homeTime, 60),
        };
        research.homeEvil = new[]
        {
            Research(r, ResearchID.EvilHomeDungeons, "Dungeons", BonusID.BonusCriticalChance, BonusType.EvilArmy, new double[] { 25, 50, 100 }, homeCost, 500, homeTime, 60),
            Research(r, ResearchID.EvilHomeCrypts, "Crypts", BonusID.BonusGold, BonusType.EvilArmy, percents, homeCost, 500, homeTime, 60),
            Research(r, ResearchID.EvilHomeAltar, "Altar", BonusID.BonusChanceOfCurses, BonusType.EvilArmy, percents, homeCost, 1000, homeTime, 60),
            Research(r, ResearchID.EvilHomeSecretChamber, "Secret Chamber", BonusID.BonusBossPointsForWin, BonusType.EvilArmy, new double[] { 30, 40, 50 }, homeCost, 1000, homeTime, 60),
            Research(r, ResearchID.EvilHomeSpikeTrap, "Spike Trap", BonusID.BonusTapDamage, BonusType.EvilArmy, percents, homeCost, 1000, homeTime, 60),
            // The arena's cannon fires from the evil side (ResearchManager.CannonIEnumerator waits on this bonus).
            Research(r, ResearchID.EvilHomeBattleArena, "Battle Arena", BonusID.BonusCannonball, BonusType.EvilArmy, new double[] { 1, 5, 10 }, homeCost, 2000, homeTime, 60),
        };
        // Barracks hires: level 0 is none hired; each hire is timed. The effect is the seconds between shots.
        int[] hireTime = { 60, 120, 300, 0 };
        research.armyGood = new[]
        {
            Research(r, ResearchID.GoodArmyArchers, "Archers", BonusID.None, BonusType.GoodArmy, new double[] { 5, 5, 4, 3 }, new double[] { 1000, 5000, 20000, 0 }, 0, hireTime),
            Research(r, ResearchID.GoodArmyPotioneers, "Potioneers", BonusID.None, BonusType.GoodArmy, new double[] { 8, 8, 6, 4 }, new double[] { 2000, 8000, 30000, 0 }, 0, hireTime),
            Research(r, ResearchID.GoodArmyCatapulteers, "Catapulteers", BonusID.None, BonusType.GoodArmy, new double[] { 12, 12, 10, 8 }, new double[] { 4000, 16000, 50000, 0 }, 0, hireTime),
            // The archers' arrows burn: ResearchManager shoots fire arrows, their bonus added to the arrows' damage.
            Research(r, ResearchID.GoodArmyFireArrows, "Fire Arrows", BonusID.BonusFireArrows, BonusType.GoodArmy, new double[] { 25 }, new double[] { 0 }, 5000),
        };
        // Curses are instant; PlayerEntity reads each one's effect as its chance on a tap.
        double[] chance = { 5, 7.5, 10 }, curseCost = { 2000, 8000, 0 };
        research.cursesEvil = new[]
        {
            Research(r, ResearchID.EvilCursesPoison, "Poison", BonusID.None, BonusType.EvilArmy, chance, curseCost, 500),
            Research(r, ResearchID.EvilCursesSheep, "Sheep", BonusID.None, BonusType.EvilArmy, chance, curseCost, 500),
            Research(r, ResearchID.EvilCursesFreeze, "Freeze", BonusID.None, BonusType.EvilArmy, chance, curseCost, 500),
        };
        // The lab is paid in boss points and serves both armies.
        research.labGood = new[]
        {
            Research(r, ResearchID.GoodLabResearch, "Researcher", BonusID.BonusResearchHalve, BonusType.BothArmies, new double[] { 1 }, new double[] { 0 }, 10, new[] { 0 }, 600),
            Research(r, ResearchID.GoodLabSpellCooldown, "Time Warp", BonusID.BonusSpellCooldown, BonusType.BothArmies, new double[] { 10, 20, 30 }, new double[] { 20, 40, 0 }, 10, new[] { 600, 1200, 0 }, 300),
            Research(r, ResearchID.GoodLabBossTime, "Slowness", BonusID.BonusBossFightLength, BonusType.BothArmies, new double[] { 5, 10, 15 }, new double[] { 20, 40, 0 }, 10, new[] { 600, 1200, 0 }, 300),
            // 16+ taps in 2 s in double mode give triple damage (LevelManager.CheckTapsPerSecond).
            Research(r, ResearchID.GoodLabTripleDamage, "Triple Tap", BonusID.BonusTripleDamage, BonusType.BothArmies, new double[] { 1 }, new double[] { 0 }, 10, new[] { 0 }, 300),
        };
        foreach (Research lab in research.labGood)
            lab.costBossPoints = true;
        // The pits: prisoners captured (level 0 is none) raise the gold mine; the mine speed is bought with gems.
        research.pitsEvil = new[]
        {
            Research(r, ResearchID.EvilPitsMineGold, "Prisoners", BonusID.BonusGoldMine, BonusType.EvilArmy, new double[] { 0, 10, 20, 30 }, new double[] { 1000, 5000, 20000, 0 }, 0, hireTime),
            Research(r, ResearchID.EvilPitsEnemyGold, "Plunder", BonusID.BonusGold, BonusType.EvilArmy, percents, new double[] { 5000, 20000, 0 }, 1000),
            Research(r, ResearchID.EvilPitsMineSpeed, "Chains", BonusID.BonusMineLength, BonusType.EvilArmy, new double[] { 1 }, new double[] { 0 }, 50),
        };
        research.armyGood[0].alwaysUnlocked = research.armyGood[1].alwaysUnlocked = research.armyGood[2].alwaysUnlocked = true;
        research.pitsEvil[0].alwaysUnlocked = true;
        research.pitsEvil[2].costsGems = true;
        OneAtATime(research.homeGood, research.homeEvil, research.armyGood, research.labGood, research.pitsEvil);

        // Shots that miss land on the ground below the fight and stop there.
        BoxCollider2D ground = Make<BoxCollider2D>("Ground");
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(0, -0.8f, 0);
        ground.size = new Vector2(40, 0.6f);

        ResearchEntry(core.researchUI.researchButton);
        ResearchEntry(core.homeUI.researchButton1);
        ResearchEntry(core.homeUI.researchButton2);
        foreach (MineButton mine in new[] { core.mineClaimUI.gemMine, core.mineClaimUI.goldMine })
            mine.mineButton = Wire(OwnButton(mine), mine, nameof(MineButton.PressButton));
    }
}
