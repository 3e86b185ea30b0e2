/*
 * Builds the Main scene's item catalogue, shop cards, seasonal chest and achievements under their
 * managers. Economy runs Items, Shop, SeasonalChest and Achievements in that order, and the order
 * matters: SeasonalChest looks its items up in evilAllItems, which Items fills. The shared
 * itemRewards list gathers the reward of every item made through Item, here and in SeasonalItem,
 * and ItemManager.rewardItems is copied from it each time. Shop and SeasonalChest look up
 * locations in LevelManager's good and evil lists, so those must already hold the shop and
 * seasonal grounds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>
/// The Main scene's items, shop offers, victory items, chests and achievements, and their tabs' entries: the item
/// cards itemButton1-4 (their use buttons useButton1-4), the shop cards shopButton1-2 and the achievement rows
/// achievementButton1-3 (PressButton). The buttons that call a manager are wired in MainScene.Buttons.cs.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// Holds one reward for each item made through Item, in creation order; SeasonalItem takes the
    /// entry at the end as the reward of the item it just made.
    /// </summary>
    static readonly List<Reward> itemRewards = new List<Reward>();

    /// <summary>
    /// An item: what bonus it gives (effect values are percent; a potion's grows with each one used), and the
    /// reward in ItemManager.rewardItems that sells or grants it. A gold price is the day's price, not costAmount.
    /// </summary>
    public static Item Item(ItemID id, string name, ItemType type, ItemRarity rarity, BonusID bonus, double effect,
        CostsType costType = CostsType.None, int cost = 0, bool affectsBoth = false)
    {
        Item item = Make<Item>(id.ToString(), game.itemManager);
        item.itemID = id;
        item.itemName = name;
        // The text comes from the bonus name: BonusTapDamage with effect 15 loses "Bonus", the
        // regex puts a space before each capital that follows a lower-case letter, and the result
        // is "+15% Tap Damage"; BonusDPS stays "+10% DPS", since no capital there follows a
        // lower-case letter.
        item.itemDesc = "+" + effect + "% " + System.Text.RegularExpressions.Regex.Replace(bonus.ToString().Replace("Bonus", ""), "(?<=[a-z])([A-Z])", " $1");
        item.itemType = type;
        item.itemRarity = rarity;
        // Only the item type picks the class, so a consumable such as the Boss Trophy is a Potion,
        // and every passive item is a Trinket.
        item.itemClass = type == ItemType.Consumable ? ItemClass.Potion : ItemClass.Trinket;
        item.bonusID = bonus;
        item.effectValue = effect;
        item.affectsBoth = affectsBoth;
        Reward reward = ItemReward(item, id + "Reward", costType, cost);
        // Only gold-priced items are flagged, so the Wins-priced crowns and banners and the
        // unpriced items are never offered as the day's item.
        reward.itemOfTheDay = costType == CostsType.Gold;
        itemRewards.Add(reward);
        return item;
    }

    /// <summary>A reward that gives the item to its own side (an item for both armies goes to the army in play).</summary>
    static Reward ItemReward(Item item, string name, CostsType costType = CostsType.None, int cost = 0, int rarity = 0)
    {
        // The reward gives one of the item and sits under the item's own object, priced in the
        // given currency.
        Reward reward = Reward(item.transform, name, RewardType.Item, 1, costType, cost);
        reward.rewardItem = item;
        // The side comes from affectsBoth first, then from the id's name: LuckyCharm gives Both,
        // EvilAxe gives Evil, and any id not starting with "Evil", GoodLantern for one, gives
        // Good.
        reward.rewardItemSide = item.affectsBoth ? ItemSide.Both : item.itemID.ToString().StartsWith("Evil") ? ItemSide.Evil : ItemSide.Good;
        // Stays 0 for catalogue items; the seasonal chest passes 5 as its draw weight.
        reward.rarityValue = rarity;
        return reward;
    }

    static partial void Economy()
    {
        Items();
        Shop();
        SeasonalChest();
        Achievements();
    }

    static void Items()
    {
        ItemManager items = game.itemManager;
        // Cleared first, so rewardItems holds only the items of this build, even if Items runs
        // again.
        itemRewards.Clear();
        // Gold items pass no cost, so their costAmount stays 0; the crown and banner cost 1 and 2
        // Wins; the trophies pass no currency at all.
        Item goodSword = Item(ItemID.GoodSword, "Sword", ItemType.Passive, ItemRarity.Common, BonusID.BonusDPS, 10, CostsType.Gold);
        Item goodShield = Item(ItemID.GoodShield, "Shield", ItemType.Passive, ItemRarity.Rare, BonusID.BonusTapDamage, 15, CostsType.Gold);
        Item goodAmulet = Item(ItemID.GoodAmulet, "Amulet", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 20, CostsType.Gold);
        Item goodRing = Item(ItemID.GoodRing, "Ring", ItemType.Passive, ItemRarity.Rare, BonusID.BonusCriticalChance, 5, CostsType.Gold);
        Item goodGoldPotion = Item(ItemID.GoodGoldPotion, "Gold Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusGold, 10, CostsType.Gold);
        Item goodDamagePotion = Item(ItemID.GoodDamagePotion, "Damage Potion", ItemType.Consumable, ItemRarity.Rare, BonusID.BonusDPS, 10, CostsType.Gold);
        Item goodCrown = Item(ItemID.GoodCrown, "Crown", ItemType.Passive, ItemRarity.Epic, BonusID.BonusDPS, 25, CostsType.Wins, 1);
        Item goodBanner = Item(ItemID.GoodBanner, "Banner", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 25, CostsType.Wins, 2);
        Item goodTrophy = Item(ItemID.GoodBossTrophy, "Boss Trophy", ItemType.Consumable, ItemRarity.Epic, BonusID.BonusBossDamage, 10);
        Item evilAxe = Item(ItemID.EvilAxe, "Axe", ItemType.Passive, ItemRarity.Common, BonusID.BonusDPS, 10, CostsType.Gold);
        Item evilShield = Item(ItemID.EvilSkullShield, "Skull Shield", ItemType.Passive, ItemRarity.Rare, BonusID.BonusTapDamage, 15, CostsType.Gold);
        Item evilAmulet = Item(ItemID.EvilAmulet, "Dark Amulet", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 20, CostsType.Gold);
        Item evilRing = Item(ItemID.EvilRing, "Bone Ring", ItemType.Passive, ItemRarity.Rare, BonusID.BonusCriticalChance, 5, CostsType.Gold);
        Item evilGoldPotion = Item(ItemID.EvilGoldPotion, "Greed Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusGold, 10, CostsType.Gold);
        Item evilDamagePotion = Item(ItemID.EvilDamagePotion, "Rage Potion", ItemType.Consumable, ItemRarity.Rare, BonusID.BonusDPS, 10, CostsType.Gold);
        Item evilCrown = Item(ItemID.EvilCrown, "Dark Crown", ItemType.Passive, ItemRarity.Epic, BonusID.BonusDPS, 25, CostsType.Wins, 1);
        Item evilBanner = Item(ItemID.EvilBanner, "War Banner", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 25, CostsType.Wins, 2);
        Item evilTrophy = Item(ItemID.EvilBossTrophy, "Skull Trophy", ItemType.Consumable, ItemRarity.Epic, BonusID.BonusBossDamage, 10);
        // The last true marks the charm for both armies; the one object goes into both side lists
        // below.
        Item luckyCharm = Item(ItemID.LuckyCharm, "Lucky Charm", ItemType.Passive, ItemRarity.Epic, BonusID.BonusCriticalChance, 5, CostsType.None, 0, true);
        // The gold doubling works through GameManager.IsGoldDoubled (its good-side unlock), not through a bonus.
        game.goldenDevil = Item(ItemID.GoldenDevil, "Golden Devil", ItemType.Passive, ItemRarity.Epic, BonusID.None, 0, CostsType.None, 0, true);
        // Replaces the text Item built from BonusID.None and effect 0, which would read "+0%
        // None".
        game.goldenDevil.itemDesc = "Doubles the gold of both armies.";
        // affectsBoth made this reward's side Both; it is set back to Good here. Find cannot miss,
        // since Item has just added this reward.
        itemRewards.Find(r => r.rewardItem == game.goldenDevil).rewardItemSide = ItemSide.Good;

        // Items for both armies are in both lists, so either side's unlock counts; the last one is left out of the page count.
        items.goodAllItems = new[] { goodSword, goodShield, goodAmulet, goodRing, goodGoldPotion, goodDamagePotion, goodCrown, goodBanner, goodTrophy, luckyCharm, game.goldenDevil };
        // Both lists end in luckyCharm and goldenDevil, in the same order; SeasonalItem inserts
        // before the last entry, so goldenDevil stays last.
        items.evilAllItems = new[] { evilAxe, evilShield, evilAmulet, evilRing, evilGoldPotion, evilDamagePotion, evilCrown, evilBanner, evilTrophy, luckyCharm, game.goldenDevil };
        // The day's offers draw on the four gold trinkets of each side, while the potions and the
        // Wins-priced items get lists of their own.
        items.goodItemsOfTheDay = new[] { goodSword, goodShield, goodAmulet, goodRing };
        items.evilItemsOfTheDay = new[] { evilAxe, evilShield, evilAmulet, evilRing };
        items.goodPotionsOfTheDay = new[] { goodGoldPotion, goodDamagePotion };
        items.evilPotionsOfTheDay = new[] { evilGoldPotion, evilDamagePotion };
        items.goodPrestigeItems = new[] { goodCrown, goodBanner };
        items.evilPrestigeItems = new[] { evilCrown, evilBanner };
        items.goodBossKillItem = goodTrophy;
        items.evilBossKillItem = evilTrophy;
        // A snapshot of the list as it stands; SeasonalItem replaces it after adding seasonal
        // items.
        items.rewardItems = itemRewards.ToArray();

        ItemUI itemUI = core.itemUI;
        // The item tab's message for an empty inventory, kept on itemUI as a transform.
        Text empty = Make<Text>("emptyText", itemUI.panel);
        empty.text = "No items yet. Buy them in the shop.";
        itemUI.emptyText = empty.transform;
    }

    /// <summary>The shop tab's two cards (item, potion), and the two offers on the shops' counters.</summary>
    static void Shop()
    {
        // Each card gets a cost holder with its price text and a "Bought" text, and the card
        // itself becomes its own click, calling its PressButton.
        foreach (ShopButton button in new[] { core.shopUI.shopButton1, core.shopUI.shopButton2 })
        {
            button.costHolder = Node("costHolder", button);
            button.itemCost = Make<Text>("itemCost", button.costHolder);
            button.boughtText = Make<Text>("boughtText", button);
            button.boughtText.text = "Bought";
            Wire(button, button, nameof(ShopButton.PressButton));
        }
        // Adds one Shop under each shop location's background; a location found in neither list
        // would give null here and throw.
        foreach (LocationID id in new[] { LocationID.GoodShop, LocationID.EvilShop })
            Make<Shop>("Shop", FindLocation(id).locationBackground);
    }

    /// <summary>
    /// Returns null when no evil-side item has the id; LuckyCharm is found because it sits in both
    /// side lists.
    /// </summary>
    static Item FindEvilItem(ItemID id) => System.Array.Find(game.itemManager.evilAllItems, i => i.itemID == id);

    /// <summary>
    /// The good list is searched first, then the evil one; the result is null if neither holds the
    /// id.
    /// </summary>
    static Location FindLocation(LocationID id) =>
        System.Array.Find(game.levelManager.goodLocations, l => l.locationID == id) ?? System.Array.Find(game.levelManager.evilLocations, l => l.locationID == id);

    /// <summary>A skin for the chest (+25% DPS), after the hero's others; returns its number.</summary>
    static int ChestSkin(PlayerEntity hero, string name, string desc)
    {
        // The look is named without spaces, so "Angel Aimee" yields the look "AngelAimee" and
        // sprites named from it.
        AltSkin skin = Skin(hero, name, desc, Look(name.Replace(" ", "")));
        skin.bonusDamage = 25;
        // Appending and returning the last index gives the skin's number: a hero with two alt
        // skins gets this one as number 2.
        hero.altSkins = hero.altSkins.Append(skin).ToArray();
        return hero.altSkins.Length - 1;
    }

    /// <summary>The seasonal chest: bought with the season's notes at rising prices, opened for a weighted random reward.</summary>
    static void SeasonalChest()
    {
        Chest chest = Make<Chest>("SeasonalChest", game.chestManager);
        game.chestManager.seasonalChest = chest;
        chest.chestID = ChestID.SeasonalChest;
        chest.chestName = "Love Chest";
        chest.chestDesc = "Open it for gems, boss points, items and skins.";
        chest.costType = CostsType.SeasonalCurrency;
        // The first price matches the first entry of the rising price list (2, then 3, then 5).
        chest.costAmount = 2;
        chest.increasedCost = true;
        chest.costAmountIncreased = new double[] { 2, 3, 5 };

        // Each side's first player gets the chest's skin reward.
        PlayerEntity goodHero = game.entityManager.goodPlayers[0];
        PlayerEntity evilHero = game.entityManager.evilPlayers[0];
        // A skin reward priced 3 in ChestCount, linked back to this chest at the end of the block.
        chest.chestCounterReward = Reward(chest.transform, "CounterReward", RewardType.Skin, 1, CostsType.ChestCount, 3);
        chest.chestCounterReward.rewardPlayerEntity = goodHero;
        chest.chestCounterReward.rewardAltSkinNumber = ChestSkin(goodHero, "Angel Aimee", "Wings and a halo.");
        chest.chestCounterReward.rewardChest = chest;

        // The draw weights are gems 40, hearts 20, skulls 20, and 5 each for the two items and the
        // skin, 95 in all, so gems carry 40 of the 95.
        Reward gems = Reward(chest.transform, "Gems", RewardType.Gem, 10, CostsType.None);
        gems.rarityValue = 40;
        Reward hearts = Reward(chest.transform, "Hearts", RewardType.Heart, 25, CostsType.None);
        hearts.rarityValue = 20;
        Reward skulls = Reward(chest.transform, "Skulls", RewardType.Skull, 25, CostsType.None);
        skulls.rarityValue = 20;
        Reward skin = Reward(chest.transform, "CupidSkin", RewardType.Skin, 1, CostsType.None);
        skin.rewardPlayerEntity = evilHero;
        skin.rewardAltSkinNumber = ChestSkin(evilHero, "Cupid Max", "A bow of love arrows.");
        skin.rarityValue = 5;
        chest.rewards = new[]
        {
            gems, hearts, skulls,
            ItemReward(FindEvilItem(ItemID.LuckyCharm), "ChestLuckyCharm", CostsType.None, 0, 5),
            ItemReward(FindEvilItem(ItemID.EvilAmulet), "ChestDarkAmulet", CostsType.None, 0, 5),
            skin,
        };

        // One icon for each of the six rewards, numbered 0 to 5, with no price shown; each may
        // show "Claimed".
        core.chestUI.rewardIcons = RewardIcons("rewardIcon", core.chestUI.panel, chest.rewards.Length, false);
        foreach (RewardIcon icon in core.chestUI.rewardIcons)
            icon.showClaimed = true;

        // The chest on the seasonal grounds: it opens and lifts the reward out when a chest is opened.
        foreach (LocationID id in new[] { LocationID.GoodSeasonal, LocationID.EvilSeasonal })
        {
            // Both seasonal grounds get the same opener: a chest renderer with one open and one
            // closed sprite, and a reward holder with an icon and a skeleton for a skin reward.
            ChestOpener opener = Make<ChestOpener>("ChestOpener", FindLocation(id).locationBackground);
            opener.chest = new[] { Make<SpriteRenderer>("chest", opener) };
            opener.openChest = new[] { new Sprite() };
            opener.closedChest = new[] { new Sprite() };
            opener.rewardHolder = Node("rewardHolder", opener);
            opener.rewardIcon = Make<SpriteRenderer>("rewardIcon", opener.rewardHolder);
            opener.rewardIcon.sprite = new Sprite();
            opener.rewardSkeleton = Make<Skeleton>("rewardSkeleton", opener.rewardHolder);
        }
    }

    /// <summary>An achievement: its goals, level by level, the gems each level pays, and the sign-in service's id for each.</summary>
    public static Achievement Achievement(AchievementID id, AchievementType type, double[] goals, int[] gems, params string[] services)
    {
        // The goals, gem amounts and service ids are parallel arrays: level i needs goals[i] and
        // pays gems[i]; the distance achievement has four of each.
        Achievement achievement = Make<Achievement>(id.ToString(), game.achievementManager);
        achievement.achievementID = id;
        achievement.achievementType = type;
        achievement.goals = goals;
        achievement.rewardAmount = gems;
        achievement.playServicesString = services;
        return achievement;
    }

    /// <summary>Unlocking the location completes it (the location names its achievement).</summary>
    static Achievement LocationAchievement(AchievementID id, LocationID location, string service)
    {
        // A single level: reaching 1 pays 10 gems.
        Achievement achievement = Achievement(id, AchievementType.AchievementLocation, new double[] { 1 }, new[] { 10 }, service);
        achievement.locationID = location;
        return achievement;
    }

    /// <summary>The hero's levels complete it (the hero names its achievement).</summary>
    static Achievement HeroAchievement(AchievementID id, EntityID hero, params string[] services)
    {
        // Three levels at 50, 100 and 250 hero levels, paying 10, 20 and 50 gems, so each hero
        // passes three service ids.
        Achievement achievement = Achievement(id, AchievementType.AchievementCharacterLevels, new double[] { 50, 100, 250 }, new[] { 10, 20, 50 }, services);
        achievement.entityID = hero;
        return achievement;
    }

    static void Achievements()
    {
        AchievementManager achievements = game.achievementManager;
        // These five count for either army; the two lists below belong to one side each.
        achievements.allAchievements = new[]
        {
            Achievement(AchievementID.AchievementDistance, AchievementType.AchievementDistance, new double[] { 10, 75, 500, 1500 }, new[] { 5, 10, 20, 50 },
                "achievement_10_steps", GPGSIds.achievement_75_steps, GPGSIds.achievement_500_steps, GPGSIds.achievement_1500_steps),
            Achievement(AchievementID.AchievementEnemiesKilled, AchievementType.AchievementEnemiesKilled, new double[] { 500, 1000, 2500 }, new[] { 10, 20, 50 },
                GPGSIds.achievement_500_enemy_kills, GPGSIds.achievement_1000_enemy_kills, GPGSIds.achievement_2500_enemy_kills),
            Achievement(AchievementID.AchievementBossesKilled, AchievementType.AchievementBossesKilled, new double[] { 1, 10, 25, 50 }, new[] { 5, 10, 20, 50 },
                GPGSIds.achievement_1_boss_kill, GPGSIds.achievement_10_boss_kills, GPGSIds.achievement_25_boss_kills, GPGSIds.achievement_50_boss_kills),
            Achievement(AchievementID.AchievementBattles, AchievementType.AchievementBattles, new double[] { 1, 3, 5, 10 }, new[] { 10, 20, 30, 50 },
                GPGSIds.achievement_1_battle, GPGSIds.achievement_3_battles, GPGSIds.achievement_5_battles, GPGSIds.achievement_10_battles),
            Achievement(AchievementID.AchievementGold, AchievementType.AchievementGold, new double[] { 1e6, 1e15, 1e21, 1e39 }, new[] { 10, 20, 50, 100 },
                GPGSIds.achievement_1_million_gold, GPGSIds.achievement_1_quadrillion_gold, GPGSIds.achievement_1_sextillion_gold, GPGSIds.achievement_1_duodecillion_gold),
        };
        // Each side has one hero-level achievement, one total-level achievement and five location
        // unlocks.
        achievements.goodAchievements = new[]
        {
            HeroAchievement(AchievementID.AchievementGoodCharacter1, EntityID.GoodMain, "achievement_bob_lvl_50", "achievement_bob_lvl_100", "achievement_bob_lvl_250"),
            Achievement(AchievementID.AchievementGoodTotalLevels, AchievementType.AchievementGoodTotal, new double[] { 500, 1000, 2500, 5000 }, new[] { 10, 20, 50, 100 },
                GPGSIds.achievement_500_good_total_lvls, GPGSIds.achievement_1000_good_total_lvls, GPGSIds.achievement_2500_good_total_lvls, GPGSIds.achievement_5000_good_total_level),
            LocationAchievement(AchievementID.AchievementGoodLocationCastle, LocationID.GoodHome, GPGSIds.achievement_unlock_good_castle),
            LocationAchievement(AchievementID.AchievementGoodLocationArmy, LocationID.GoodBarracks, GPGSIds.achievement_unlock_barracks),
            LocationAchievement(AchievementID.AchievementGoodLocationPrison, LocationID.GoodPrison, GPGSIds.achievement_unlock_good_prison),
            LocationAchievement(AchievementID.AchievementGoodLocationLab, LocationID.GoodLab, GPGSIds.achievement_unlock_lab),
            LocationAchievement(AchievementID.AchievementGoodLocationBattlefield, LocationID.GoodBattle, GPGSIds.achievement_unlock_good_battle),
        };
        achievements.evilAchievements = new[]
        {
            HeroAchievement(AchievementID.AchievementEvilCharacter1, EntityID.EvilMain, GPGSIds.achievement_max_lvl_50, GPGSIds.achievement_max_lvl_100, GPGSIds.achievement_max_lvl_250),
            Achievement(AchievementID.AchievementEvilTotalLevels, AchievementType.AchievementEvilTotal, new double[] { 500, 1000, 2500, 5000 }, new[] { 10, 20, 50, 100 },
                GPGSIds.achievement_500_evil_total_lvls, GPGSIds.achievement_1000_evil_total_lvls, GPGSIds.achievement_2500_evil_total_lvls, GPGSIds.achievement_5000_evil_total_levels),
            LocationAchievement(AchievementID.AchievementEvilLocationCastle, LocationID.EvilHome, GPGSIds.achievement_unlock_evil_castle),
            LocationAchievement(AchievementID.AchievementEvilLocationCurses, LocationID.EvilCurses, GPGSIds.achievement_unlock_temple),
            LocationAchievement(AchievementID.AchievementEvilLocationPrison, LocationID.EvilPrison, GPGSIds.achievement_unlock_evil_prison),
            LocationAchievement(AchievementID.AchievementEvilLocationPits, LocationID.EvilPit, GPGSIds.achievement_unlock_pits),
            LocationAchievement(AchievementID.AchievementEvilLocationBattlefield, LocationID.EvilBattle, GPGSIds.achievement_unlock_evil_battle),
        };

        // The claim button is on the row's own object; the gem count sits by the gem icon.
        foreach (AchievementButton button in new[] { core.achievementsUI.achievementButton1, core.achievementsUI.achievementButton2, core.achievementsUI.achievementButton3 })
        {
            // The row gets an Image and a Button on its own object, wired to its PressButton and
            // kept as upgradeButton.
            button.gameObject.AddComponent<Image>();
            button.upgradeButton = Wire(button.gameObject.AddComponent<Button>(), button, nameof(AchievementButton.PressButton));
            // The gem count text is made under the gem icon, so the two share one parent.
            button.gemIcon = Node("gemIcon", button);
            button.achievementRewardAmount = Make<Text>("achievementRewardAmount", button.gemIcon);
        }
    }
}
