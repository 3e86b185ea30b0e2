/*
 * Builds the Main scene's fighting content and stores it in the game's managers: enemy, boss,
 * quest giver and tower prefabs with their skins and skeletons, coin and flyer prefabs,
 * conversations, perks, the boss-kill slots and ambient chatter. Fighting chains the small
 * factories above it. Each factory creates an object through Prefab or Make, then adds components
 * and sets fields. Order matters inside Fighting: the conversation text must be set before Chatter
 * copies it, and the three perk lists must exist before they are joined into allPerks.
 */
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>The Main scene's enemies, bosses, quest givers, towers, coins, perks and conversations.</summary>
public static partial class MainScene
{
    /// <summary>A skeleton over the owner's body parts (Body first), allowed from the given distance.</summary>
    public static Skeleton SkeletonOf(Component owner, int minDistance = 0)
    {
        // Each call adds a new Skeleton component, so a second call on the same owner gives it a
        // second one. SetSkeleton runs while minDistance still holds its default, and the given
        // value is written only afterwards.
        Skeleton skeleton = owner.gameObject.AddComponent<Skeleton>();
        skeleton.SetSkeleton();
        skeleton.minDistance = minDistance;
        return skeleton;
    }

    /// <summary>An enemy prefab of the given kind: its body on the "Enemy" layer with a collider that shots can reach.</summary>
    public static T Enemy<T>(string name) where T : EnemyEntity, new()
    {
        // The collider gets a fixed 0.8 by 1.6 size, unlike Flying's collider. Body must run
        // before SkeletonOf, because the skeleton is set over the body parts Body adds.
        T enemy = Prefab<T>(name);
        enemy.gameObject.layer = LayerMask.NameToLayer("Enemy");
        enemy.animator = enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
        Body(enemy);
        enemy.skeleton = SkeletonOf(enemy);
        return enemy;
    }

    /// <summary>A kind of enemy: its type, look, and the race and role that damage bonuses look for.</summary>
    public static EnemySkin EnemyKind(EnemyID id, int minDistance, CreatureRace race = CreatureRace.None, CreatureRole role = CreatureRole.None)
    {
        // The prefab is named after the enum member's name, so EnemyID.GoodBasic1 loads
        // "GoodBasic1". Race and role stay None unless given, and the same id can back several
        // skins, as QuestGiver does below.
        EnemySkin skin = Prefab<EnemySkin>(id.ToString());
        skin.enemyID = id;
        skin.race = race;
        skin.role = role;
        Body(skin);
        skin.skeleton = SkeletonOf(skin, minDistance);
        return skin;
    }

    /// <summary>A coin prefab: what it pays is set when it drops.</summary>
    public static Coin CoinPrefab(string name, RewardType rewardType)
    {
        // The SpriteRenderer is added with no sprite. The reward type is fixed per prefab, so
        // Gold, Gem, Heart and Skull each need their own prefab.
        Coin coin = Prefab<Coin>(name);
        coin.rewardType = rewardType;
        coin.gameObject.AddComponent<SpriteRenderer>();
        return coin;
    }

    /// <summary>A prefab that flies across the screen; a tap on it is the engine's click on its collider (OnMouseDown).</summary>
    public static T Flying<T>(string name) where T : Component, new()
    {
        // The collider is left at its default size and no layer is set, so these flyers stay on
        // the prefab's own layer.
        T flyer = Prefab<T>(name);
        flyer.gameObject.AddComponent<SpriteRenderer>();
        flyer.gameObject.AddComponent<BoxCollider2D>();
        return flyer;
    }

    /// <summary>A conversation: speakers and their lines, in turn.</summary>
    public static Conversation Talk(string name, Component parent, params (EntityID speaker, string line)[] lines)
    {
        // The tuples are split into two parallel arrays of equal length: speakers[i] says
        // lines[i]. With no tuples, both arrays are empty.
        Conversation conversation = Make<Conversation>(name, parent);
        conversation.speakers = System.Array.ConvertAll(lines, l => l.speaker);
        conversation.lines = System.Array.ConvertAll(lines, l => l.line);
        return conversation;
    }

    /// <summary>A boss: a character of the other side with the conversation it opens the fight with.</summary>
    public static PlayerEntity Boss(EntityID id, string name, bool evil, params (EntityID speaker, string line)[] lines)
    {
        // The conversation object's name is the id plus "Conversation", so EntityID.EvilOgre gives
        // "EvilOgreConversation", parented under the conversation manager. The skeleton is added
        // after Hero returns, on the boss component itself.
        PlayerEntity boss = Hero(id, name, "Boss", 0, 0);
        boss.evil = evil;
        boss.skeleton = SkeletonOf(boss);
        boss.bossConversation = Talk(id + "Conversation", game.conversationManager, lines);
        return boss;
    }

    /// <summary>
    /// A perk named after its id, placed under the perk manager. The effect is stored as given and
    /// is not derived from the description text, so changing one does not change the other.
    /// </summary>
    public static Perk Perk(PerkID id, string name, string desc, BonusID bonus, double effect)
    {
        Perk perk = Make<Perk>(id.ToString(), game.perkManager);
        perk.perkID = id;
        perk.perkName = name;
        perk.perkDesc = desc;
        perk.bonusID = bonus;
        perk.effectValue = effect;
        return perk;
    }

    /// <summary>Ambient talk at a location: it runs while the location's background is on screen.</summary>
    public static void Chatter(Location location, EntityID[] speakers, Vector3[] offsets, params Conversation[] conversations)
    {
        // The manager is added to the background object of the location passed in, and each call
        // adds another. speakers and offsets pair up by index, and mainText is read from the
        // conversation manager at call time.
        BackgroundConversationalManager chatter = location.locationBackground.gameObject.AddComponent<BackgroundConversationalManager>();
        chatter.mainText = game.conversationManager.mainText;
        chatter.entityIDs = speakers;
        chatter.positionOffsets = offsets;
        chatter.conversations = conversations;
    }

    /// <summary>
    /// Steps run top to bottom. Later steps read fields that earlier steps set, such as
    /// conversationManager.mainText before Chatter.
    /// </summary>
    static partial void Fighting()
    {
        EntityManager entities = game.entityManager;
        // One enemy prefab serves every basic enemy, and the skin arrays pick its look per side.
        // The third skin of each side gets minDistance 100; the others get 0.
        entities.enemyBase = Enemy<EnemyEntity>("Enemy");
        entities.enemyBase.goodSkins = new[]
        {
            EnemyKind(EnemyID.GoodBasic1, 0, CreatureRace.Goblin),
            EnemyKind(EnemyID.GoodBasic2, 0, CreatureRace.Orc),
            EnemyKind(EnemyID.GoodBasic3, 100, CreatureRace.Brute),
        };
        entities.enemyBase.evilSkins = new[]
        {
            EnemyKind(EnemyID.EvilBasic1, 0, CreatureRace.Human, CreatureRole.Farmer),
            EnemyKind(EnemyID.EvilBasic2, 0, CreatureRace.Human, CreatureRole.Peasant),
            EnemyKind(EnemyID.EvilBasic3, 100, CreatureRace.Human, CreatureRole.Soldier),
        };
        // Bosses, quest givers and towers all share Enemy's layer, collider and skeleton setup.
        // They are marked indestructable here.
        entities.bossBase = Enemy<BossEntity>("Boss");
        entities.bossBase.indestructable = true;
        // The quest giver uses one id for both skins; only the race differs, Human on the good
        // side and Undead on the evil side.
        entities.questGiverBase = Enemy<QuestGiver>("QuestGiver");
        entities.questGiverBase.enemyID = EnemyID.QuestGiver;
        entities.questGiverBase.indestructable = true;
        entities.questGiverBase.goodSkins = new[] { EnemyKind(EnemyID.QuestGiver, 0, CreatureRace.Human) };
        entities.questGiverBase.evilSkins = new[] { EnemyKind(EnemyID.QuestGiver, 0, CreatureRace.Undead) };
        // The two towers differ only in their prefab name. Both carry EnemyID.Tower.
        entities.goodTower = Enemy<TowerEntity>("GoodTower");
        entities.goodTower.enemyID = EnemyID.Tower;
        entities.goodTower.indestructable = true;
        entities.evilTower = Enemy<TowerEntity>("EvilTower");
        entities.evilTower.enemyID = EnemyID.Tower;
        entities.evilTower.indestructable = true;
        // The health bar sits under the core main panel with a bar length of 200.
        entities.enemyHealthBar = Make<ProgressBar>("EnemyHealthBar", core.mainPanel);
        entities.enemyHealthBar.barlength = 200;
        entities.flyingCoin = Flying<FlyingCoin>("FlyingCoin");
        entities.flyingBomb = Flying<FlyingBomb>("FlyingBomb");
        // The sheep is a plain object, not an enemy, so it gets Body and a skeleton directly on
        // its transform, with no collider or layer.
        GameObject sheep = GameObject.Prefab("Sheep");
        Body(sheep.transform);
        entities.sheepSkeleton = SkeletonOf(sheep.transform);

        LevelManager level = game.levelManager;
        level.coin = CoinPrefab("Coin", RewardType.Gold);
        level.gem = CoinPrefab("Gem", RewardType.Gem);
        level.goodBossPoint = CoinPrefab("GoodBossPoint", RewardType.Heart);
        level.evilBossPoint = CoinPrefab("EvilBossPoint", RewardType.Skull);
        // Both tap animations are parented under the level manager.
        level.goodTap = Make<FingerTouchAnim>("GoodTap", level);
        level.evilTap = Make<FingerTouchAnim>("EvilTap", level);

        // The RectTransform is added explicitly before the text is handed to the conversation
        // manager. Chatter copies this reference later, so this step must come first.
        Text conversationText = Make<Text>("mainText", ui.chatUI);
        conversationText.gameObject.AddComponent<RectTransform>();
        game.conversationManager.mainText = conversationText;

        // The good army meets the evil side's monsters as bosses, the evil army the good side's champions.
        entities.goodBosses = new[]
        {
            Boss(EntityID.EvilOgre, "Grug the Ogre", true,
                (EntityID.GoodMain, "Stand aside, brute. The road goes on."),
                (EntityID.EvilOgre, "Grug smash little hero!")),
            Boss(EntityID.EvilDemon, "Azrath the Demon", true,
                (EntityID.EvilDemon, "Your march ends in fire, mortal."),
                (EntityID.GoodMain, "Then I brought the right boots.")),
        };
        // The evil army's bosses pass evil = false, mirroring the good army's list above.
        entities.evilBosses = new[]
        {
            Boss(EntityID.GoodKnight, "Sir Lancel", false,
                (EntityID.GoodKnight, "Halt, villain! No further!"),
                (EntityID.EvilMain, "Out of my way, tin can.")),
            Boss(EntityID.GoodWizard, "Archmage Orin", false,
                (EntityID.EvilMain, "Another do-gooder with a stick."),
                (EntityID.GoodWizard, "This stick has ended greater evils than you.")),
        };

        // The main heroes open the game with a word when they first take the road.
        entities.goodPlayers[0].unlockConversation = Talk("GoodMainConversation", game.conversationManager,
            (EntityID.GoodMain, "The road to the dark lands starts here."),
            (EntityID.GoodMain, "Tap the enemies to help me fight!"));
        // This assumes goodPlayers[0] and evilPlayers[0] already exist when Fighting runs.
        entities.evilPlayers[0].unlockConversation = Talk("EvilMainConversation", game.conversationManager,
            (EntityID.EvilMain, "Time to spread a little evil."),
            (EntityID.EvilMain, "Tap the fools in my way!"));

        // Exactly two slots are made; the three arrays are parallel and indexed alike.
        BossKillUI kills = ui.bossKillUI;
        kills.characterIcons = new UICharacterIcon[2];
        kills.characterText = new Text[2];
        kills.characterExpandable = new Expandable[2];
        for (int i = 0; i < 2; i++)
        {
            // Names are 1-based, so i = 0 gives "BossIcon1", "BossText1" and "BossExpandable1".
            kills.characterIcons[i] = Make<UICharacterIcon>("BossIcon" + (i + 1), kills.mainPanel);
            kills.characterText[i] = Make<Text>("BossText" + (i + 1), kills.mainPanel);
            kills.characterExpandable[i] = Make<Expandable>("BossExpandable" + (i + 1), kills.mainPanel);
        }

        // General perks come first. Each list is built separately so the side-specific lists can
        // be read on their own.
        PerkManager perks = game.perkManager;
        perks.perks = new[]
        {
            Perk(PerkID.PerkGold, "Greed", "+25% gold from all sources.", BonusID.BonusGold, 25),
            Perk(PerkID.PerkDPS, "Fury", "+25% army DPS.", BonusID.BonusDPS, 25),
            Perk(PerkID.PerkTapDamage, "Strong Arm", "+50% tap damage.", BonusID.BonusTapDamage, 50),
            Perk(PerkID.PerkCriticalChance, "Keen Eye", "+100% chance of a critical strike.", BonusID.BonusCriticalChance, 100),
            Perk(PerkID.PerkFlyingCoins, "Lucky Skies", "Flying coins come twice as often.", BonusID.BonusFlyingCoins, 1),
            Perk(PerkID.PerkFlyingBomb, "Bombardier", "Flying bombs cross the road. Tap them!", BonusID.BonusFlyingBomb, 1),
            Perk(PerkID.PerkMascot, "Mascot", "A mascot marches beside the army.", BonusID.BonusMascot, 1),
            Perk(PerkID.PerkMidasTouch, "Midas Touch", "A gold rain may fall as gems.", BonusID.BonusFreeMidasTouch, 1),
            Perk(PerkID.PerkBossTapDamage, "Giant Slayer", "+50% tap damage to bosses.", BonusID.BossTapDamage, 50),
            Perk(PerkID.PerkDashLength, "Long Stride", "Dash lasts 5 s longer.", BonusID.BonusDashLength, 5),
            Perk(PerkID.PerkDoomLength, "Doomsday", "Doom lasts 5 s longer.", BonusID.BonusDoomLength, 5),
            Perk(PerkID.PerkOfflineGold, "Night Shift", "+25% gold while away.", BonusID.BonusOfflineGold, 25),
            Perk(PerkID.PerkSnowZone, "Fur Coats", "+25% DPS in the snow, from 600 steps.", BonusID.SnowZoneBoost, 25),
            Perk(PerkID.PerkWinnerBattlePoints, "Champion", "+10 boss points for a battle won.", BonusID.WinnerBattlePoints, 10),
        };
        perks.perksGood = new[]
        {
            Perk(PerkID.PerkGoodArcherDamage, "Sharp Arrows", "+25% archer damage.", BonusID.BonusArcherDamage, 25),
            Perk(PerkID.PerkGoodFireball, "Hot Hands", "+25% fireball damage.", BonusID.BonusFireball, 25),
            Perk(PerkID.PerkGoodThunderbolt, "Storm Caller", "+25% thunder bolt damage.", BonusID.BonusThunderbolt, 25),
            Perk(PerkID.PerkGoodPotioneerDamage, "Strong Brew", "+25% potioneer damage.", BonusID.BonusPotioneerDamage, 25),
            Perk(PerkID.PerkGoodCatapulteerDamage, "Heavy Rocks", "+25% catapulteer damage.", BonusID.BonusCatapulteerDamage, 25),
            Perk(PerkID.PerkGoodDamageToOrcs, "Orc Slayer", "+25% damage to orcs.", BonusID.BonusDamageToOrcs, 25),
        };
        perks.perksEvil = new[]
        {
            Perk(PerkID.PerkEvilGoblinDamage, "Goblin Rage", "+25% goblin damage.", BonusID.BonusGoblinDamage, 25),
            Perk(PerkID.PerkEvilSoulSplit, "Soul Split", "Soul blasts split in two.", BonusID.BonusSoulSplit, 1),
            Perk(PerkID.PerkEvilFrenzyLength, "Berserk", "Frenzy lasts 5 s longer.", BonusID.BonusFrenzyLength, 5),
            Perk(PerkID.PerkEvilPoisonDamage, "Venom", "+25% poison damage.", BonusID.BonusPoisonDamage, 25),
            Perk(PerkID.PerkEvilChanceOfSheep, "Shepherd", "+25% chance of the sheep curse.", BonusID.BonusChanceOfSheep, 25),
            Perk(PerkID.PerkEvilDamageToFarmers, "Farmer Bane", "+25% damage to farmers.", BonusID.BonusDamageToFarmers, 25),
        };
        // Each perk button is wired to its own PressButton, with the button as both source and
        // target.
        foreach (PerkButton choice in new[] { ui.perkUI.perkButton1, ui.perkUI.perkButton2 })
            Wire(choice, choice, nameof(PerkButton.PressButton));
        // With 14 general, 6 good and 6 evil perks, allPerks has 26 entries. Good perks start at
        // index 14 and evil perks at index 20, so the copy offsets must follow the list lengths.
        perks.allPerks = new Perk[perks.perks.Length + perks.perksGood.Length + perks.perksEvil.Length];
        perks.perks.CopyTo(perks.allPerks, 0);
        perks.perksGood.CopyTo(perks.allPerks, perks.perks.Length);
        perks.perksEvil.CopyTo(perks.allPerks, perks.perks.Length + perks.perksGood.Length);

        // Ambient talks go under their own node, apart from the boss and unlock conversations
        // parented directly on the manager.
        Transform chats = Node("AmbientConversations", game.conversationManager);
        // Speaker i stands at offset i. The good home puts GoodMain at -150 and the adventurer at
        // 150, and the evil home mirrors this, putting EvilMain at 150.
        Chatter(level.FindLocationById(LocationID.GoodHome), new[] { EntityID.GoodMain, EntityID.GoodAdventurer },
            new[] { new Vector3(-150, 200, 0), new Vector3(150, 200, 0) },
            Talk("CastleChat1", chats, (EntityID.GoodMain, "Home at last."), (EntityID.GoodAdventurer, "The kitchens smell of pie.")),
            Talk("CastleChat2", chats, (EntityID.GoodAdventurer, "Any news from the road?"), (EntityID.GoodMain, "Only that it is long.")));
        Chatter(level.FindLocationById(LocationID.EvilHome), new[] { EntityID.EvilMain, EntityID.EvilCyclops },
            new[] { new Vector3(150, 200, 0), new Vector3(-150, 200, 0) },
            Talk("FortressChat1", chats, (EntityID.EvilMain, "Who left the drawbridge down?"), (EntityID.EvilCyclops, "I only have one eye, boss.")),
            Talk("FortressChat2", chats, (EntityID.EvilCyclops, "The dungeons are full again."), (EntityID.EvilMain, "Then build more dungeons.")));
    }
}
