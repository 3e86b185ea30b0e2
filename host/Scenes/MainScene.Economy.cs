using System.Collections.Generic;
using UnityEngine;
using static Scene;

/// <summary>The Main scene's items, shop offers, victory items, chests and achievements.</summary>
public static partial class MainScene
{
    static readonly List<Reward> itemRewards = new List<Reward>();

    /// <summary>An item: what bonus it gives, and the reward that sells or grants it.</summary>
    public static Item Item(ItemID id, string name, ItemType type, ItemRarity rarity, BonusID bonus, double effect,
        CostsType costType = CostsType.Gold, int cost = 0, bool affectsBoth = false)
    {
        Item item = Make<Item>(id.ToString(), game.itemManager);
        item.itemID = id;
        item.itemName = name;
        item.itemDesc = "+" + effect + " " + bonus;
        item.itemType = type;
        item.itemRarity = rarity;
        item.itemClass = type == ItemType.Consumable ? ItemClass.Potion : ItemClass.Trinket;
        item.bonusID = bonus;
        item.effectValue = effect;
        item.affectsBoth = affectsBoth;
        Reward reward = Reward(item.transform, id + "Reward", RewardType.Item, 1, costType, cost);
        reward.rewardItem = item;
        reward.rewardItemSide = affectsBoth ? ItemSide.Both : id.ToString().StartsWith("Evil") ? ItemSide.Evil : ItemSide.Good;
        itemRewards.Add(reward);
        return item;
    }

    static partial void Economy()
    {
        ItemManager items = game.itemManager;
        itemRewards.Clear();
        Item goodSword = Item(ItemID.GoodSword, "Sword", ItemType.Passive, ItemRarity.Common, BonusID.BonusDPS, 10, CostsType.Gold, 1000);
        Item goodShield = Item(ItemID.GoodShield, "Shield", ItemType.Passive, ItemRarity.Rare, BonusID.BonusTapDamage, 15, CostsType.Gold, 2000);
        Item goodAmulet = Item(ItemID.GoodAmulet, "Amulet", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 20, CostsType.Gold, 4000);
        Item goodRing = Item(ItemID.GoodRing, "Ring", ItemType.Passive, ItemRarity.Rare, BonusID.BonusCriticalChance, 5, CostsType.Gold, 3000);
        Item goodGoldPotion = Item(ItemID.GoodGoldPotion, "Gold Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusGold, 50, CostsType.Gold, 500);
        Item goodDamagePotion = Item(ItemID.GoodDamagePotion, "Damage Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusDPS, 50, CostsType.Gold, 500);
        Item goodCrown = Item(ItemID.GoodCrown, "Crown", ItemType.Passive, ItemRarity.Epic, BonusID.BonusDPS, 25, CostsType.Wins, 1);
        Item goodBanner = Item(ItemID.GoodBanner, "Banner", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 25, CostsType.Wins, 2);
        Item goodTrophy = Item(ItemID.GoodBossTrophy, "Boss Trophy", ItemType.Passive, ItemRarity.Epic, BonusID.BonusBossDamage, 25);
        Item evilAxe = Item(ItemID.EvilAxe, "Axe", ItemType.Passive, ItemRarity.Common, BonusID.BonusDPS, 10, CostsType.Gold, 1000);
        Item evilShield = Item(ItemID.EvilSkullShield, "Skull Shield", ItemType.Passive, ItemRarity.Rare, BonusID.BonusTapDamage, 15, CostsType.Gold, 2000);
        Item evilAmulet = Item(ItemID.EvilAmulet, "Dark Amulet", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 20, CostsType.Gold, 4000);
        Item evilRing = Item(ItemID.EvilRing, "Bone Ring", ItemType.Passive, ItemRarity.Rare, BonusID.BonusCriticalChance, 5, CostsType.Gold, 3000);
        Item evilGoldPotion = Item(ItemID.EvilGoldPotion, "Greed Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusGold, 50, CostsType.Gold, 500);
        Item evilDamagePotion = Item(ItemID.EvilDamagePotion, "Rage Potion", ItemType.Consumable, ItemRarity.Common, BonusID.BonusDPS, 50, CostsType.Gold, 500);
        Item evilCrown = Item(ItemID.EvilCrown, "Dark Crown", ItemType.Passive, ItemRarity.Epic, BonusID.BonusDPS, 25, CostsType.Wins, 1);
        Item evilBanner = Item(ItemID.EvilBanner, "War Banner", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 25, CostsType.Wins, 2);
        Item evilTrophy = Item(ItemID.EvilBossTrophy, "Skull Trophy", ItemType.Passive, ItemRarity.Epic, BonusID.BonusBossDamage, 25);
        game.goldenDevil = Item(ItemID.GoldenDevil, "Golden Devil", ItemType.Passive, ItemRarity.Epic, BonusID.BonusGold, 100, CostsType.None, 0, true);

        items.goodAllItems = new[] { goodSword, goodShield, goodAmulet, goodRing, goodGoldPotion, goodDamagePotion, goodCrown, goodBanner, goodTrophy, game.goldenDevil };
        items.evilAllItems = new[] { evilAxe, evilShield, evilAmulet, evilRing, evilGoldPotion, evilDamagePotion, evilCrown, evilBanner, evilTrophy, game.goldenDevil };
        items.goodItemsOfTheDay = new[] { goodSword, goodShield, goodAmulet, goodRing };
        items.evilItemsOfTheDay = new[] { evilAxe, evilShield, evilAmulet, evilRing };
        items.goodPotionsOfTheDay = new[] { goodGoldPotion, goodDamagePotion };
        items.evilPotionsOfTheDay = new[] { evilGoldPotion, evilDamagePotion };
        items.goodPrestigeItems = new[] { goodCrown, goodBanner };
        items.evilPrestigeItems = new[] { evilCrown, evilBanner };
        items.goodBossKillItem = goodTrophy;
        items.evilBossKillItem = evilTrophy;
        items.rewardItems = itemRewards.ToArray();
    }
}
