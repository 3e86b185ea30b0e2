/*
 * Builds the heroes of both armies as prefabs and puts them in the entity manager, then adds the
 * hero panel's skin slots, the hero rows' buttons and the prison cages. Each hero comes from the
 * long Hero overload. It calls the short one for the prefab, animator and body, then fills five
 * parallel rank arrays and three skins. PowerRank then lengthens those rank arrays by one entry
 * for some heroes. Skins and caged prisoners get their skeleton through Rig, which builds the body
 * before the skeleton binds to it. Element 0 of each army's array is its main hero, the one the
 * seasonal track reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>The Main scene's heroes of both armies, their ranks and skins, the hero panel's skin row and the prison cages.</summary>
public static partial class MainScene
{
    /// <summary>A hero prefab: its script, animator and body.</summary>
    public static PlayerEntity Hero(EntityID id, string name, string playerClass, double baseDamage, double unlockCost)
    {
        // The prefab takes the id's enum name, so EntityID.GoodKnight gives "GoodKnight".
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

    /// <summary>A hero of one side with its description, gem price, ranks (rank 0 the base) and skins (skin 0 its own look).</summary>
    static PlayerEntity Hero(EntityID id, string name, string playerClass, double baseDamage, double unlockCost, int gemCost,
        bool evil, AchievementID achievement, string skinName, float skinBonus)
    {
        PlayerEntity hero = Hero(id, name, playerClass, baseDamage, unlockCost);
        hero.evil = evil;
        hero.gemCost = gemCost;
        hero.desc = name + " fights for the " + (evil ? "evil" : "good") + " army.";
        hero.unlockMessage1 = name + " has joined your army!";
        hero.unlockMessage2 = "Level " + name + " up in the hero tab.";
        hero.levelAchievement = achievement;
        // The five rank arrays are parallel: entry n of each describes rank n, and rank 0 is a
        // free base with no bonus. Anything that adds a rank must append to all five, as PowerRank
        // does, or the arrays fall out of step.
        hero.ranks = new[] { BonusID.None, BonusID.BonusDPS, BonusID.BonusGold, BonusID.BonusCriticalChance };
        hero.ranksBonusAmount = new double[] { 0, 10, 10, 50 };
        // Rank prices scale with the unlock cost. Sir Lance, unlocked at 500, pays 0, 5000, 50000
        // and 500000 gold for ranks 0 to 3.
        hero.ranksGoldCost = new[] { 0, unlockCost * 10, unlockCost * 100, unlockCost * 1000 };
        hero.ranksLevel = new[] { 0, 5, 10, 25 };
        hero.ranksDescription = new[] { "", "+10% DPS", "+10% Gold", "+50% Critical Chance" };
        // Skin 0 is the hero's own look with no bonus. The other two give the skin bonus and twice
        // it, so Golden Bob gives 25 and Ghost Sir Bob gives 50. Prefab names join the enum name
        // and a suffix, such as GoodMainSkin1. The string first argument selects this file's Skin
        // overload rather than the one that takes a PlayerEntity.
        hero.altSkins = new[]
        {
            Skin(id + "Skin0", name, hero.desc, 0),
            Skin(id + "Skin1", skinName, "A new look for " + name + ".", skinBonus),
            Skin(id + "Skin2", "Ghost " + name, "A ghostly look for " + name + ".", skinBonus * 2),
        };
        return hero;
    }

    /// <summary>A last rank, at level 50, that raises the damage of the hero's own kind (its gender, race or class) by 25%.</summary>
    static void PowerRank(PlayerEntity hero, BonusID power, string description)
    {
        // Appends one entry to every parallel array, so the hero gains a fifth rank at level 50
        // with a 25 bonus. Its price is the unlock cost times 10000, which comes to 5000000 for
        // Sir Lance. Each call adds another rank, so a hero should get at most one.
        hero.ranks = hero.ranks.Append(power).ToArray();
        hero.ranksBonusAmount = hero.ranksBonusAmount.Append(25).ToArray();
        hero.ranksGoldCost = hero.ranksGoldCost.Append(hero.baseUnlockCost * 10000).ToArray();
        hero.ranksLevel = hero.ranksLevel.Append(50).ToArray();
        hero.ranksDescription = hero.ranksDescription.Append(description).ToArray();
    }

    /// <summary>An alternative skin: a name, a description, a damage bonus and the body it lends the hero.</summary>
    static AltSkin Skin(string prefabName, string name, string desc, float bonusDamage)
    {
        AltSkin skin = Prefab<AltSkin>(prefabName);
        skin.altSkinName = name;
        skin.altSkinDesc = desc;
        skin.bonusDamage = bonusDamage;
        // Rig puts the skeleton on the skin's own object, so the skin carries a whole body of its
        // own.
        skin.skeleton = Rig(skin);
        return skin;
    }

    /// <summary>A skeleton of 12 body parts on the given object, bound to them by name.</summary>
    static Skeleton Rig(Component owner)
    {
        // Body runs first so the parts exist by the time SetSkeleton binds them by name.
        Body(owner);
        Skeleton skeleton = owner.gameObject.AddComponent<Skeleton>();
        skeleton.SetSkeleton();
        return skeleton;
    }

    /// <summary>A conversation of a new hero with the main hero.</summary>
    static void UnlockConversation(PlayerEntity hero, EntityID main, string line1, string line2)
    {
        Conversation conversation = Prefab<Conversation>(hero.entityID + "Unlock");
        // Speakers and lines pair up by index: the new hero says line1 and the main hero answers
        // with line2.
        conversation.speakers = new[] { hero.entityID, main };
        conversation.lines = new[] { line1, line2 };
        hero.unlockConversation = conversation;
    }

    /// <summary>The prison's cages: one for the next hero to free with gems, one for the premium hero.</summary>
    static void Cages(Location[] locations, LocationID prisonID)
    {
        // The prison must be among the given locations. Find returns null otherwise, and the lines
        // below read its background.
        Location prison = System.Array.Find(locations, l => l.locationID == prisonID);
        // The false pass makes the plain "Cage" first, then the true pass makes "PremiumCage";
        // both sit on the prison's background.
        foreach (bool purchasable in new[] { false, true })
        {
            Cage cage = Make<Cage>(purchasable ? "PremiumCage" : "Cage", prison.locationBackground);
            cage.purchasableCage = purchasable;
            // The prisoner is a child node of the cage, with its own rigged skeleton.
            cage.prisoner = Rig(Node("Prisoner", cage));
        }
    }

    static partial void Heroes()
    {
        EntityManager entities = game.entityManager;

        // After the name come the class, base damage, unlock cost, gem price, side, level
        // achievement, and the second skin's name and bonus.
        PlayerEntity goodMain = Hero(EntityID.GoodMain, "Sir Bob", "Hero", 10, 100, 0, false, AchievementID.AchievementGoodCharacter1, "Golden Bob", 25);
        goodMain.main = true;
        goodMain.weaponType = WeaponType.Sword;
        // Both messages replace the ones Hero wrote, since the main hero is the start of the road
        // rather than a recruit.
        goodMain.unlockMessage1 = "Sir Bob sets out on the road";
        goodMain.unlockMessage2 = "Tap the enemies to fight";
        PlayerEntity knight = Hero(EntityID.GoodKnight, "Sir Lance", "Knight", 5, 500, 20, false, AchievementID.AchievementGoodCharacter2, "Black Knight", 20);
        knight.weaponType = WeaponType.Sword;
        knight.creatureClass = CreatureClass.Melee;
        PlayerEntity ranger = Hero(EntityID.GoodRanger, "Robin", "Ranger", 25, 5000, 40, false, AchievementID.AchievementGoodCharacter3, "Hooded Robin", 20);
        ranger.weaponType = WeaponType.Bow;
        ranger.creatureClass = CreatureClass.Ranged;
        ranger.gender = CreatureGender.Female;
        PlayerEntity wizard = Hero(EntityID.GoodWizard, "Merlin", "Wizard", 150, 100000, 100, false, AchievementID.AchievementGoodCharacter4, "Frost Merlin", 30);
        wizard.weaponType = WeaponType.Staff;
        wizard.creatureClass = CreatureClass.Magic;
        PlayerEntity ninja = Hero(EntityID.GoodNinja, "Kage", "Ninja", 0, 1000, 0, false, AchievementID.AchievementGoodCharacter5, "Shadow Kage", 50);
        // Kage here, and Taurus below, start unbought with no base damage. Neither gets a power
        // rank or an unlock conversation.
        ninja.purchased = false;
        ninja.weaponType = WeaponType.Sword;
        goodMain.gender = CreatureGender.Male;
        // Only seven heroes get a fifth rank. Max, Kage and Taurus keep four.
        PowerRank(goodMain, BonusID.BonusBoyPower, "+25% Boy Power");
        PowerRank(knight, BonusID.BonusMelee, "+25% Melee");
        PowerRank(ranger, BonusID.BonusGirlPower, "+25% Girl Power");
        PowerRank(wizard, BonusID.BonusMagic, "+25% Magic");
        UnlockConversation(knight, EntityID.GoodMain, "At your service, Sir Bob!", "Welcome, Sir Lance. Onwards!");
        UnlockConversation(ranger, EntityID.GoodMain, "My bow is yours.", "Glad to have you, Robin.");

        // The evil side mirrors the good one: the same costs, damage and achievement order, with
        // the evil flag set.
        PlayerEntity evilMain = Hero(EntityID.EvilMain, "Max", "Villain", 10, 100, 0, true, AchievementID.AchievementEvilCharacter1, "Crimson Max", 25);
        evilMain.main = true;
        evilMain.weaponType = WeaponType.Sword;
        evilMain.unlockMessage1 = "Max marches out of the dark";
        evilMain.unlockMessage2 = "Tap the enemies to fight";
        PlayerEntity zombie = Hero(EntityID.EvilZombie, "Groan", "Zombie", 5, 500, 20, true, AchievementID.AchievementEvilCharacter2, "Rotten Groan", 20);
        zombie.race = CreatureRace.Undead;
        zombie.creatureClass = CreatureClass.Melee;
        PlayerEntity archer = Hero(EntityID.EvilSkeletonArcher, "Rattle", "Skeleton Archer", 25, 5000, 40, true, AchievementID.AchievementEvilCharacter3, "Bone Rattle", 20);
        archer.weaponType = WeaponType.Bow;
        archer.race = CreatureRace.Undead;
        archer.creatureClass = CreatureClass.Ranged;
        PlayerEntity orcWizard = Hero(EntityID.EvilOrcWizard, "Grak", "Orc Wizard", 150, 100000, 100, true, AchievementID.AchievementEvilCharacter4, "Storm Grak", 30);
        orcWizard.weaponType = WeaponType.Staff;
        orcWizard.race = CreatureRace.Orc;
        orcWizard.creatureClass = CreatureClass.Magic;
        PlayerEntity minotaur = Hero(EntityID.EvilMinotaur, "Taurus", "Minotaur", 0, 1000, 0, true, AchievementID.AchievementEvilCharacter5, "Iron Taurus", 50);
        minotaur.purchased = false;
        minotaur.weaponType = WeaponType.Sword;
        PowerRank(zombie, BonusID.BonusUndeadDamage, "+25% Undead Damage");
        PowerRank(archer, BonusID.BonusRanger, "+25% Ranger");
        PowerRank(orcWizard, BonusID.BonusOrcDamage, "+25% Orc Damage");
        UnlockConversation(zombie, EntityID.EvilMain, "Braaains... for Max!", "Follow me, Groan.");
        UnlockConversation(archer, EntityID.EvilMain, "My arrows never miss.", "Then shoot, Rattle.");

        // Element 0 of each array must stay the main hero, because Seasonal reads goodPlayers[0]
        // and evilPlayers[0] to give them their seasonal skins.
        entities.goodPlayers = new[] { goodMain, knight, ranger, wizard, ninja };
        entities.evilPlayers = new[] { evilMain, zombie, archer, orcWizard, minotaur };

        // The hero panel: a rank icon for each rank, and a skin slot (button, bonus, portrait, lock) for each skin.
        ui.rankSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        PlayerUI panel = ui.playerUI;
        int slots = 5; // three skins a hero, and a chest one and a seasonal one for the main heroes
        // The four slot arrays are parallel by index: button i holds bonus text i, portrait i and
        // lock i as its children.
        panel.skinButtons = new Button[slots];
        panel.skinBonusText = new Text[slots];
        panel.skinCharacters = new UICharacterIcon[slots];
        panel.skinLocks = new Transform[slots];
        for (int i = 0; i < slots; i++)
        {
            panel.skinButtons[i] = Make<Button>("skinButton" + i, panel.skinPanel);
            panel.skinBonusText[i] = Make<Text>("skinBonus" + i, panel.skinButtons[i]);
            panel.skinCharacters[i] = Make<UICharacterIcon>("skinCharacter" + i, panel.skinButtons[i]);
            panel.skinLocks[i] = Node("skinLock" + i, panel.skinButtons[i]);
        }

        // Each hero row's rank marker, shown while a rank can be bought, and its two buttons: level up, and the portrait that opens the hero panel.
        UpgradeButton[] rows = { core.heroUI.upgradeButton1, core.heroUI.upgradeButton2, core.heroUI.upgradeButton3 };
        for (int i = 0; i < rows.Length; i++)
        {
            // Each row gets its own "Rank up!" text as a child of the row.
            rows[i].rankUp = Make<Text>("rankUp", rows[i]);
            rows[i].rankUp.text = "Rank up!";
            Button("levelUpButton" + (i + 1), rows[i], rows[i], nameof(UpgradeButton.PressButton));
            // The portrait is renamed before it is wired so it can be tapped by that name, such as
            // portraitButton2 for the second row.
            rows[i].characterIcon.gameObject.name = "portraitButton" + (i + 1);
            Wire(rows[i].characterIcon, rows[i], nameof(UpgradeButton.PressPortrait));
        }

        // The cages go into each side's prison, so both location arrays must already be filled
        // when this runs.
        Cages(game.levelManager.goodLocations, LocationID.GoodPrison);
        Cages(game.levelManager.evilLocations, LocationID.EvilPrison);
    }
}
