/*
 * Drives the game through its UI from a fresh start and checks the economy rules: item pages and
 * potions, the daily shop, victory items, the seasonal chest and achievements. Each test builds a
 * new Play, which sets Play.Game; the static helpers below read that shared game, so they are only
 * valid after the Play is built. The later tests call Reward.CanAfford and GiveReward directly to
 * check costs, payouts and refusals by reward type. Gem totals start at 100, so 105 or 110 mean a
 * +5 or +10 payout.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Items, the daily shop, victory items, chests and achievements, run from the start; then the reward rules.</summary>
public class EconomyTests
{
    /// <summary>
    /// Shorthands over the shared game. They must be read after new Play(), or they point at a game
    /// from an earlier test.
    /// </summary>
    static ItemManager Items => Play.Game.itemManager;
    static Chest Chest => Play.Game.chestManager.seasonalChest;
    /// <summary>
    /// Searches the Good list first, then the Evil list, and takes the first item with the id.
    /// First throws if neither list has it.
    /// </summary>
    static Item FindItem(ItemID id) => Items.goodAllItems.Concat(Items.evilAllItems).First(i => i.itemID == id);
    /// <summary>
    /// The flag picks the side: true reads the Evil bonus, false the Good one.
    /// </summary>
    static double Bonus(BonusID id, bool evil) => evil ? Play.Game.levelManager.GetEvilBonus(id) : Play.Game.levelManager.GetGoodBonus(id);

    [Fact]
    public void ItemPagesShowOwnedItemsAndAUsedPotionGivesItsBonus()
    {
        Play play = new Play();
        foreach (ItemID id in new[] { ItemID.GoodSword, ItemID.GoodShield, ItemID.GoodAmulet, ItemID.GoodRing })
            FindItem(id).Unlock(false);
        // The item button shows from 200 steps on.
        Play.Game.SetDistance(200);
        // Four items fill one page, with no empty page after it.
        Assert.Contains("pageNumberText: 1/1", play.Do("wait 0.2", "tap itemButton PressItemTab", "tap nextPageButton ChangePageNumber", "show CoreUI"));
        // A fifth owned entry, so the tab should now need a second page.
        FindItem(ItemID.GoodGoldPotion).AddItemQuantity(2, false);

        string page1 = play.Do("tap itemButton PressItemTab", "show CoreUI");
        Assert.Contains("itemName: Sword", page1);
        Assert.Contains("itemName: Ring", page1);
        Assert.Contains("itemDesc: +5% Critical Chance", page1);
        Assert.Contains("itemDesc: +10% DPS", page1);
        Assert.DoesNotContain("Gold Potion", page1);
        Assert.Contains("pageNumberText: 1/2", page1);

        string page2 = play.Do("tap nextPageButton ChangePageNumber", "show CoreUI");
        Assert.Contains("itemName: Gold Potion", page2);
        Assert.Contains("itemQuantity: x2", page2);
        Assert.Contains("pageNumberText: 2/2", page2);

        // useButton1 is the first slot on the page now shown, which is page 2, so it is the
        // potion.
        Assert.Contains("confirm: Consume?", play.Do("tap useButton1 PressButton", "show ConfirmUI"));
        string used = play.Do("tap yesButton PressYesButton", "show ItemUI");
        Assert.Contains("itemQuantity: x1", used);
        // One use drops the quantity from 2 to 1 and raises the potion's power from 0 to 1.
        Assert.Equal(1, FindItem(ItemID.GoodGoldPotion).GetItemPower(false));
        // Written as a sum: 20 from what was already owned, plus 10 for one potion level. The last
        // test shows an Evil potion at power 2 giving 20, which is 10 per level.
        Assert.Equal(20 + 10, Bonus(BonusID.BonusGold, false));

        // The last potion used empties page 2, and the tab goes back to page 1 with its items.
        string back = play.Do("tap useButton1 PressButton", "tap yesButton PressYesButton", "show CoreUI");
        Assert.Contains("pageNumberText: 1/1", back);
        Assert.Contains("itemName: Sword", back);
    }

    [Fact]
    public void DailyShopSellsTheItemAndPotionOfTheDayRefreshesForGemsAndEachNewDay()
    {
        Play play = new Play();
        // The market opens at its distance; then its button on the travel map takes the army there.
        play.Travel(LocationID.GoodShop);
        Assert.Equal(LocationID.GoodShop, Play.Game.levelManager.activeLocation.locationID);
        // true asks for the potion of the day and false for the item. Each must come from its own
        // Good pool.
        Reward item = Items.GetRewardOfTheDay(false), potion = Items.GetRewardOfTheDay(true);
        Assert.Contains(item.rewardItem, Items.goodItemsOfTheDay);
        Assert.Contains(potion.rewardItem, Items.goodPotionsOfTheDay);
        string shop = play.Do("show CoreUI");
        Assert.Contains("tabTitle: Shop", shop);
        Assert.Contains("itemName: " + item.rewardItem.itemName, shop);
        Assert.Contains("itemCost: 10K", shop);

        // Without the gold the dialog's buy button is greyed out.
        Assert.Contains("yesButton is not interactable", play.Do("tap shopButton1 PressButton", "tap yesButton PressYesButton"));
        Assert.False(item.rewardItem.IsUnlocked(false));

        // Both goods need 25000: 10000 for the item and 10000 for the potion, leaving the 5000
        // checked below.
        Play.Game.AddGold(25000);
        string bought = play.Do("tap noButton PressNoButton", "tap shopButton1 PressButton", "tap yesButton PressYesButton",
            "tap shopButton2 PressButton", "tap yesButton PressYesButton", "show ShopUI");
        Assert.True(item.rewardItem.IsUnlocked(false));
        Assert.Equal(1, potion.rewardItem.GetItemQuantity(false));
        Assert.Equal(5000, Play.Game.GetGold());
        // Splitting on the marker gives one more piece than it has matches, so 2 means both shop
        // slots show as bought.
        Assert.Equal(2, bought.Split("boughtText: Bought").Length - 1);
        Assert.DoesNotContain("itemCost", bought);

        // The refresh costs gems and clears the bought flags. 100 gems minus 25 gives the 75
        // checked next.
        string refreshed = play.Do("tap refreshShopButton StartRefreshItemOfTheDay", "tap yesButton PressYesButton", "show ShopUI");
        Assert.Equal(75, Play.Game.GetGems());
        Assert.False(Items.ItemOfTheDayBought(true));
        Assert.Contains("itemCost: 10K", refreshed);

        // The 5000 left plus this makes the 10000 the potion costs.
        Play.Game.AddGold(5000);
        play.Do("tap shopButton2 PressButton", "tap yesButton PressYesButton");
        Assert.True(Items.ItemOfTheDayBought(true));
        // Writes yesterday's date as a DateTime binary, so the restart treats today as a new day.
        Play.Game.saveManager.SaveDataString("LastDaily", DateTime.Now.Date.AddDays(-1).ToBinary().ToString());
        // Restart returns a new Play. Keeping it matters, because the later calls go through the
        // game it loads.
        play = play.Restart();
        Assert.False(Items.ItemOfTheDayBought(true));
        // The restart is expected to store today's date again, so a second restart on the same day
        // does not reset.
        Assert.Equal(DateTime.Now.Date, DateTime.FromBinary(long.Parse(Play.Game.saveManager.GetSaveDataString("LastDaily"))));
        Assert.Contains(Items.GetRewardOfTheDay(true).rewardItem, Items.goodPotionsOfTheDay);

        // A new day begun while Evil is played clears Good's purchase as well.
        Items.ButItemOfTheDay(true);
        Play.Game.saveManager.SaveData("VillainMode", 1);
        Play.Game.saveManager.SaveDataString("LastDaily", DateTime.Now.Date.AddDays(-1).ToBinary().ToString());
        play.Restart();
        // Read from the save key, since the game now plays Evil while this is Good's flag.
        Assert.Equal(0, Play.Game.saveManager.GetSaveData("ItemOfTheDayBoughtGoodPotion"));
    }

    [Fact]
    public void PrestigeTabSellsTheNextVictoryItemForVictories()
    {
        Play play = new Play();
        // One stored Good victory, exactly what the first prestige item costs.
        Play.Game.saveManager.SaveData("GoodVictories", 1);
        play.Travel(LocationID.GoodHome);
        string tab = play.Do("tap victoriesButton PressPrestigeTab", "show PrestigeUI");
        Assert.Contains("itemName: Crown", tab);
        Assert.Contains("victoryCount: 1/1", tab);
        Assert.True(Play.Game.uiManager.coreUI.prestigeUI.itemButton.interactable);

        string dialog = play.Do("tap victoryItemButton PurchaseNextPrestigeItem", "show ConfirmUI");
        Assert.Contains("coreName: Crown", dialog);
        Assert.Contains("costAmount: 1 battles", dialog);
        string next = play.Do("tap yesButton PressYesButton", "show PrestigeUI");
        Assert.True(FindItem(ItemID.GoodCrown).IsUnlocked(false));
        // Only the Crown is owned here, so the whole Good DPS bonus of 25 comes from it.
        Assert.Equal(25, Bonus(BonusID.BonusDPS, false));
        // Buying spends no victories: the count stays 1, and the next item asks for 2, as "1/2"
        // shows.
        Assert.Equal(1, Play.Game.GetVictoryCount(false));
        Assert.Contains("itemName: Banner", next);
        Assert.Contains("victoryCount: 1/2", next);
        Assert.False(Play.Game.uiManager.coreUI.prestigeUI.itemButton.interactable);
    }

    /// <summary>Opens a chest and lets the opener lift the reward out; returns the reward and what the dialog then shows.</summary>
    static (Reward, string) OpenChest(Play play)
    {
        play.Do("tap openChestButton OpenChest");
        // Searches the scene for the ChestOpener that the tap turned on, since the test holds no
        // reference to it.
        ChestOpener opener = EngineLoop.SceneObjects.Select(g => g.GetComponent<ChestOpener>()).First(o => o != null && o.isActiveAndEnabled);
        Assert.True(opener.rewardHolder.gameObject.activeSelf);
        // Takes the icon shown during the lift now, because after the wait the holder is hidden
        // again.
        Sprite lifted = opener.rewardIcon.sprite;
        // Waits just past 3 seconds, so the lift ends and the result dialog opens.
        string shown = play.Do("wait 3.1", "show ConfirmUI");
        Reward reward = Play.Game.uiManager.confirmUI.storedReward;
        Assert.Contains(reward, Chest.rewards);
        // Only rewards that have an icon are compared, since a null icon would not match the
        // lifted sprite.
        if (reward.GetRewardIcon() != null)
            Assert.Same(reward.GetRewardIcon(), lifted);
        Assert.False(opener.rewardHolder.gameObject.activeSelf);
        // Closes the dialog so the chest tab is active for the next tap.
        play.Do("tap yesButton PressYesButton");
        return (reward, shown);
    }

    [Fact]
    public void SeasonalChestIsBoughtOpenedForARandomRewardAndItsCounterPaysASkin()
    {
        Play play = new Play();
        play.Travel(LocationID.GoodSeasonal);
        Assert.Equal(LocationID.GoodSeasonal, Play.Game.levelManager.activeLocation.locationID);
        string tab = play.Do("show CoreUI");
        Assert.Contains("tabTitle: Love Chest", tab);
        Assert.Contains("chestAmount: 1", tab);
        // 0 notes held against a first chest cost of 2.
        Assert.Contains("costAmount: 0/2", tab);
        Assert.Contains("rewardName: 10 Gems", tab);
        Assert.Contains("rewardName: Cupid Max Skin", tab);

        (Reward first, string shown) = OpenChest(play);
        Assert.Contains(first.GetRewardName(), shown.Split('\n').First(l => l.StartsWith("coreName: ")));
        Assert.Equal(0, Chest.GetChestAmount());
        Assert.Contains("Not enough Chests", play.Do("tap openChestButton OpenChest", "show ConfirmUI"));
        // The first open moved the chest counter to 1 of the 3 it needs.
        Assert.Contains("1/3.", play.Do("tap noButton PressNoButton", "tap chestCounterButton CheckCounterChestReward", "show ConfirmUI"));

        // With 5 notes: the first chest costs 2 and leaves 3, which matches the next cost of 3
        // ("3/3"). The second leaves 0 against a cost of 5.
        Play.Game.IncreaseSeasonCurrency(5);
        string bought = play.Do("tap yesButton PressYesButton", "tap buyChestButton BuyChest", "show ChestUI");
        Assert.Contains("costAmount: 3/3", bought);
        bought = play.Do("tap buyChestButton BuyChest", "show ChestUI");
        Assert.Contains("chestAmount: 2", bought);
        Assert.Contains("costAmount: 0/5", bought);
        Assert.Contains("Not enough Notes", play.Do("tap buyChestButton BuyChest", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton");

        OpenChest(play);
        OpenChest(play);
        // Three opens in all fill the counter to its goal of 3.
        Assert.Equal(3, Chest.GetChestCounter());
        Reward counter = Chest.chestCounterReward;
        Assert.Contains("coreName: Angel Aimee Skin", play.Do("tap chestCounterButton CheckCounterChestReward", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton");
        Assert.True(counter.rewardPlayerEntity.IsAltSkinUnlocked(counter.rewardAltSkinNumber));
        Assert.Equal(counter.rewardAltSkinNumber, counter.rewardPlayerEntity.GetCurrentSkinNumber());
        // Leaves for the road, waits out the 2.5-second travel, then opens the first hero's
        // portrait to read the skin bonuses.
        string panel = play.Do("tap mainButton TravelToMainGame", "wait 2.5", "tap heroButton PressHeroTab", "tap portraitButton1 PressPortrait", "show PlayerUI");
        Assert.Contains("skinBonus" + counter.rewardAltSkinNumber + ": +25% DPS", panel);
        // The last alt skin index is also listed on the panel.
        Assert.Contains("skinBonus" + (counter.rewardPlayerEntity.altSkins.Length - 1) + ":", panel);
    }

    [Fact]
    public void AchievementProgressesFromPlayAndItsFinishedLevelPaysGems()
    {
        Play play = new Play();
        // The player taps the enemies in the way while the army walks its first steps.
        for (int i = 0; i < 600 && Play.Game.GetDistance() < 10; i++)
            play.Do("tap tapArea MainPlayerTap", "wait 0.2");
        string tab = play.Do("tap achieveButton PressAchievementsTab", "show AchievementsUI");
        Assert.Contains("achievementDesc: Reach 10 steps.", tab);
        Assert.Contains("achievementRewardAmount: +5", tab);
        AchievementButton row = Play.Game.uiManager.coreUI.achievementsUI.achievementButton1;
        // The row can be claimed only after the 10-step goal is reached.
        Assert.True(row.upgradeButton.interactable);

        string claimed = play.Do("tap achievementButton1 PressButton", "show AchievementsUI");
        Assert.Equal(105, Play.Game.GetGems());
        Assert.Contains("achievementDesc: Reach 75 steps.", claimed);
        Assert.Contains("achievementRewardAmount: +10", claimed);
        // The next level, 75 steps, is not reached, so its button refuses and the gems stay at
        // 105.
        Assert.Contains("not interactable", play.Do("tap achievementButton1 PressButton"));
        Assert.Equal(105, Play.Game.GetGems());
    }

    [Fact]
    public void RewardCostsAreCheckedAndPaidByType()
    {
        new Play();
        Reward sword = Items.FindRewardById(ItemID.GoodSword);
        // At 0 gold the sword cannot be afforded, and GiveReward returns false and gives nothing.
        Assert.False(sword.CanAfford());
        Assert.False(sword.GiveReward());
        Play.Game.AddGold(15000);
        Assert.True(sword.CanAfford());
        Assert.True(sword.GiveReward());
        // 15000 minus the 10000 sword cost.
        Assert.Equal(5000, Play.Game.GetGold());

        Reward crown = Items.FindRewardById(ItemID.GoodCrown);
        Assert.False(crown.CanAfford());
        Play.Game.saveManager.SaveData("GoodVictories", 1);
        // A victory-cost reward is paid for by holding victories, not by spending them: the count
        // stays 1.
        Assert.True(crown.GiveReward());
        Assert.Equal(1, Play.Game.GetVictoryCount(false));

        Reward counter = Chest.chestCounterReward;
        // The counter reward pays only at 3. At 2 it refuses.
        Chest.SetChestCounter(2);
        Assert.False(counter.GiveReward());
        Chest.SetChestCounter(3);
        Assert.True(counter.GiveReward());
        Assert.True(counter.rewardPlayerEntity.IsAltSkinUnlocked(counter.rewardAltSkinNumber));
    }

    [Fact]
    public void ChestRewardsPayEachType()
    {
        new Play();
        Reward Of(RewardType type) => Chest.rewards.First(r => r.rewardType == type);
        Assert.True(Of(RewardType.Gem).GiveReward());
        // The gem reward adds 10 to the starting 100.
        Assert.Equal(110, Play.Game.GetGems());
        Assert.True(Of(RewardType.Heart).GiveReward());
        Assert.True(Of(RewardType.Skull).GiveReward());
        // One Heart and one Skull leave both the Good and Evil boss-point totals at 25.
        Assert.Equal(25, Play.Game.GetEarnedGoodBossPoints());
        Assert.Equal(25, Play.Game.GetEarnedEvilBossPoints());
        // Found by item id, not by type, because the test needs the Evil amulet entry.
        Reward amulet = Chest.rewards.First(r => r.rewardItem != null && r.rewardItem.itemID == ItemID.EvilAmulet);
        Assert.True(amulet.GiveReward());
        Assert.True(amulet.rewardItem.IsUnlocked(true));
        Assert.True(Of(RewardType.Skin).GiveReward());
        // A skin from the chest is put on the first Evil player at once.
        Assert.Equal(Of(RewardType.Skin).rewardAltSkinNumber, Play.Game.entityManager.evilPlayers[0].GetCurrentSkinNumber());
    }

    [Fact]
    public void OwnedItemOrSkinIsNotGivenTwice()
    {
        new Play();
        Play.Game.AddGold(30000);
        Reward sword = Items.FindRewardById(ItemID.GoodSword);
        Assert.True(sword.GiveReward());
        Assert.False(sword.GiveReward());
        // 30000 minus a single 10000 charge. The refused second give costs nothing.
        Assert.Equal(20000, Play.Game.GetGold());

        // Each item or skin reward is given once here, so all of them are owned when the random
        // draws below run.
        foreach (Reward reward in Chest.rewards.Where(r => r.rewardType == RewardType.Item || r.rewardType == RewardType.Skin))
        {
            Assert.True(reward.GiveReward());
            Assert.False(reward.GiveReward());
        }
        // With every item and skin owned, 200 draws should only ever return the repeatable types.
        for (int i = 0; i < 200; i++)
            Assert.Contains(Chest.GetRandomReward().rewardType, new[] { RewardType.Gem, RewardType.Heart, RewardType.Skull });
    }

    [Fact]
    public void ItemBonusCountsOnItsOwnSideAndOnBothWhenItAffectsBoth()
    {
        new Play();
        FindItem(ItemID.GoodSword).Unlock(false);
        FindItem(ItemID.EvilGoldPotion).AddItemPower(2, true);
        // Bonuses are recalculated before reading, so the unlocked sword and the raised potion
        // power are counted.
        Play.Game.levelManager.CalculateBonuses();
        Assert.Equal(10, Bonus(BonusID.BonusDPS, false));
        Assert.Equal(0, Bonus(BonusID.BonusDPS, true));
        // Power 2 on the Evil gold potion gives 20 on Evil only. Good's gold bonus stays 0.
        Assert.Equal(20, Bonus(BonusID.BonusGold, true));
        Assert.Equal(0, Bonus(BonusID.BonusGold, false));
        Assert.Equal(0, Bonus(BonusID.BonusCriticalChance, true));

        // Unlocked on Good's side only, but its critical chance is expected on both sides: 5 each.
        FindItem(ItemID.LuckyCharm).Unlock(false);
        Play.Game.levelManager.CalculateBonuses();
        Assert.Equal(5, Bonus(BonusID.BonusCriticalChance, false));
        Assert.Equal(5, Bonus(BonusID.BonusCriticalChance, true));
    }
}
