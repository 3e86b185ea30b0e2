/*
 * Drives the hero screens through Play's commands and checks gold and gem costs, unlocks, ranks,
 * skins and the swap between armies. Hero looks up active player entities by ID, and FindCage
 * reads the prisoner a prison cage currently holds. Most tests give gold or gems directly, tap
 * through the UI, and then check both the managers and the printed screen text, so the worked
 * costs can be read off the balances: 1000 − 64 = 936, 100 − 20 = 80, and so on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Heroes: the hero list, the hero panel, gem and premium unlocks, and the army swap.</summary>
public class HeroTests
{
    static EntityManager Entities => Play.Game.entityManager;

    /// <summary>
    /// Only active player entities are searched, so a hero must be in the army's active list to be
    /// found.
    /// </summary>
    static PlayerEntity Hero(EntityID id) => Entities.FindActivePlayerEntityByID(id);

    /// <summary>
    /// The first active scene object with the given name; First throws if there is none, which
    /// fails the test.
    /// </summary>
    static Cage FindCage(string name) => EngineLoop.SceneObjects.First(g => g.name == name && g.activeInHierarchy).GetComponent<Cage>();

    [Fact]
    public void HeroListLevelsUpUnlocksAndOpensThePanel()
    {
        Play play = new Play();
        string screen = play.Do("show HeroUI");
        Assert.Contains("heroName: Sir Bob", screen);
        Assert.Contains("heroName: Sir Lance", screen);
        Assert.Contains("heroLevel: Locked", screen);

        // No gold yet: the level-up shows the shortage and changes nothing.
        string refused = play.Do("tap levelUpButton1 PressButton", "show ConfirmUI");
        Assert.Contains("coreName: Not enough Gold", refused);
        play.Do("tap yesButton PressYesButton");
        Assert.Equal(0, Hero(EntityID.GoodMain).GetLevel());

        Play.Game.SetGold(1000, false);
        string levelled = play.Do("tap levelUpButton1 PressButton", "show CoreUI");
        Assert.Contains("heroLevel: Lvl 2", levelled);
        // The first level-up costs 50 × 1.28 = 64, as the upgrade cost test pins, so 1000 − 64 =
        // 936.
        Assert.Contains("coinAmountText: 936", levelled);

        // Sir Lance is still locked, so his button asks to unlock rather than to level up. After
        // yes, 936 − 500 = 436, where 500 is the knight's cost.
        string dialog = play.Do("tap levelUpButton2 PressButton", "show ConfirmUI");
        Assert.Contains("coreName: Sir Lance", dialog);
        Assert.Contains("confirm: Unlock?", dialog);
        string unlocked = play.Do("tap yesButton PressYesButton", "show CoreUI");
        Assert.Contains("coinAmountText: 436", unlocked);
        Assert.True(Hero(EntityID.GoodKnight).IsUnlocked());
        Assert.True(Hero(EntityID.GoodKnight).gameObject.activeSelf);

        // The portrait opens the hero panel for that list slot.
        string panel = play.Do("tap portraitButton2 PressPortrait", "show PlayerUI");
        Assert.Contains("playerName: Sir Lance", panel);
        Assert.Contains("playerClass: Knight", panel);
    }

    [Fact]
    public void HeroPanelRanksUpShowsHistoryAndChangesSkin()
    {
        Play play = new Play();
        Play.Game.SetGold(5000, false);
        play.Do("tap levelUpButton1 PressButton", "tap levelUpButton1 PressButton", "tap levelUpButton1 PressButton", "tap levelUpButton1 PressButton");
        // Four level-ups make the rank available, which the upgrade button then shows.
        Assert.Contains("rankUp: Rank up!", play.Do("show upgradeButton1"));
        double gold = Play.Game.GetGold();
        // A skin reward writes this unlock; the panel then offers the skin.
        Play.Game.saveManager.SaveData("GoodMainAltSkin1Unlocked", 1);

        // Rank 1 costs 1000 gold and adds 10 to the DPS bonus. The panel then shows the next
        // rank's level requirement and reward.
        string ranked = play.Do("tap portraitButton1 PressPortrait", "tap nextRankButton IncreaseRank", "show PlayerUI");
        Assert.Equal(1, Hero(EntityID.GoodMain).GetRankNumber());
        Assert.Equal(gold - 1000, Play.Game.GetGold(), 6);
        Assert.Equal(10, Play.Game.levelManager.GetBonus(BonusID.BonusDPS));
        Assert.Contains("levelRequirement: Lvl 10", ranked);
        Assert.Contains("rankDesc: +10% Gold", ranked);

        // The history lists the rewards of every rank at once. Yes closes it and returns to the
        // hero panel.
        string history = play.Do("tap rankHistoryButton ShowRankHistory", "show ConfirmUI");
        Assert.Contains("rankDesc: +10% DPS / +10% Gold / +50% Critical Chance", history);
        Assert.Contains("playerName: Sir Bob", play.Do("tap yesButton PressYesButton", "show PlayerUI"));

        // The active skin's own button becomes non-interactable while the default skin's stays
        // usable. Skin 2 has no unlock saved, so its lock is still shown.
        string skinned = play.Do("tap skinButton1 ChangeSkin", "show PlayerUI");
        Assert.Contains("playerName: Golden Bob", skinned);
        Assert.Equal(1, Hero(EntityID.GoodMain).GetCurrentSkinNumber());
        Assert.False(Play.Game.uiManager.playerUI.skinButtons[1].interactable);
        Assert.True(Play.Game.uiManager.playerUI.skinButtons[0].interactable);
        Assert.True(Play.Game.uiManager.playerUI.skinLocks[2].gameObject.activeSelf);
        // The hero list takes its name from the current skin.
        Assert.Contains("heroName: Golden Bob", play.Do("tap heroCloseButton ReturnToGame", "show HeroUI"));
    }

    [Fact]
    public void PrisonUnlocksWithGemsAndSellsThePremiumHero()
    {
        Play play = new Play();
        play.Travel(LocationID.GoodPrison);
        string prison = play.Do("show UnlockCharacterUI");
        Assert.Contains("characterName: Kage", prison);
        Assert.Contains("nextCharacterName: Sir Lance", prison);
        // The prison shows the next hero's price in gems as a negative change: the unlock takes
        // 100 → 80.
        Assert.Contains("nextCharacterCost: -20", prison);
        Assert.Equal("Sir Lance", FindCage("Cage").currentPlayerEntity.entityName);

        // The short wait lets the cage update; it then holds the next locked hero.
        string freed = play.Do("tap unlockHeroButton UnlockNextPlayerCharacter", "wait 0.2", "show UnlockCharacterUI");
        Assert.Equal(80, Play.Game.GetGems());
        Assert.True(Hero(EntityID.GoodKnight).IsUnlocked());
        Assert.Contains("nextCharacterName: Robin", freed);
        Assert.Equal("Robin", FindCage("Cage").currentPlayerEntity.entityName);

        // 80 gems is too few for the premium hero. The refusal leaves the gems alone.
        string refused = play.Do("tap buyHeroButton PurchaseEntity", "show ConfirmUI");
        Assert.Contains("coreName: Not enough Gems", refused);
        Assert.Equal(80, Play.Game.GetGems());
        play.Do("tap noButton PressNoButton");

        Play.Game.SetGems(600);
        string bought = play.Do("tap buyHeroButton PurchaseEntity", "wait 0.2", "show UnlockCharacterUI");
        // 600 → 100, so the premium hero costs 500 gems; the premium cage's prisoner is then
        // hidden.
        Assert.Equal(100, Play.Game.GetGems());
        Assert.Contains("characterDesc: Kage has been freed.", bought);
        Assert.False(FindCage("PremiumCage").prisoner.gameObject.activeSelf);

        // The freed hero is listed on the hero screen's second page and is active in the army.
        string heroes = play.Do("tap mainButton TravelToMainGame", "wait 2", "tap nextPageButton ChangePageNumber", "show HeroUI");
        Assert.Contains("heroName: Kage", heroes);
        Assert.True(Hero(EntityID.GoodNinja).gameObject.activeSelf);
    }

    [Fact]
    public void ArmySwapKeepsEachArmysGoldAndDistance()
    {
        Play play = new Play();
        Play.Game.SetGold(500, false);
        play.Do("wait 3");
        // The kill target reached through the save, as enemy deaths would reach it.
        Play.Game.SetKillCount(40);
        string offer = play.Do("tap swapButton OpenSwapNotification", "show ConfirmUI");
        Assert.Contains("coreName: Swap Armies?", offer);
        // The evil army starts with no gold and a kill target of 80.
        string evil = play.Do("tap yesButton PressYesButton", "wait 3", "show CoreUI");
        Assert.True(Play.Game.IsInVillainMode());
        Assert.Contains("tabTitle: Villains", evil);
        Assert.Contains("heroName: Max", evil);
        Assert.Contains("coinAmountText: 0", evil);
        Assert.Contains("killCountTarget: 0/80", evil);

        double goodDistance = Play.Game.GetGoodDistance();
        // AddGold goes to the army in play, evil here, which is why 77 later turns up in the evil
        // save key.
        Play.Game.AddGold(77);
        play.Do("wait 3");
        // The good army's distance is frozen while the evil army plays.
        Assert.Equal(goodDistance, Play.Game.GetGoodDistance());
        double evilDistance = Play.Game.GetEvilDistance();

        // Back for 50 gems, before the next target (offered once the gem counter is shown).
        Play.Game.saveManager.SaveData("NewPlayerButton", 1);
        string back = play.Do("tap swapButton OpenSwapNotification", "tap gemSwapButton PressCheatbutton", "wait 3", "show CoreUI");
        Assert.False(Play.Game.IsInVillainMode());
        // The paid swap took 50 of the starting 100 gems and restored the good army's 500 gold.
        Assert.Equal(50, Play.Game.GetGems());
        Assert.Contains("coinAmountText: 500", back);
        Assert.Contains("heroName: Sir Bob", back);
        Assert.Equal(77, Play.Game.saveManager.GetSaveDataDouble("EvilGold"));
        // Allows for the little walking the evil army does between the snapshot and the swap
        // taking effect.
        Assert.InRange(Play.Game.GetEvilDistance() - evilDistance, 0, 2);
    }

    [Fact]
    public void UpgradeCostGrowsBy128ForTheMainHeroAnd130ForOthers()
    {
        new Play();
        PlayerEntity main = Hero(EntityID.GoodMain);
        PlayerEntity knight = Hero(EntityID.GoodKnight);
        // At level 0 the cost is the base price times one growth step: 50 × 1.28 = 64 for the main
        // hero and 250 × 1.30 = 325 for the knight.
        Assert.Equal(50 * 1.28, main.GetUpgradeCost(), 4);
        Assert.Equal(250 * 1.30, knight.GetUpgradeCost(), 4);
        main.SetLevel(10);
        knight.SetLevel(10);
        double mainCost = main.GetUpgradeCost();
        double knightCost = knight.GetUpgradeCost();
        main.SetLevel(11);
        knight.SetLevel(11);
        // The ratio between consecutive levels is checked at 10 → 11, so the growth is per level
        // and compounding. GetCost is a separate unlock price of 500.
        Assert.Equal(1.28, main.GetUpgradeCost() / mainCost, 5);
        Assert.Equal(1.30, knight.GetUpgradeCost() / knightCost, 5);
        Assert.Equal(500, knight.GetCost());
    }

    [Fact]
    public void RankNeedsItsLevelAndItsGold()
    {
        Play play = new Play();
        Play.Game.SetGold(100000, false);
        play.Do("tap portraitButton1 PressPortrait");
        // At level 0 the rank is refused for level before gold is even looked at, though there is
        // plenty of gold.
        Assert.Contains("generalDesc: Your hero must be a higher level.", play.Do("tap nextRankButton IncreaseRank", "show ConfirmUI"));
        Assert.Equal(0, Hero(EntityID.GoodMain).GetRankNumber());

        // Level 4 meets the first rank's requirement, so 999 gold is one short of the 1000 it
        // costs. CanRankUp and the button must both refuse.
        Hero(EntityID.GoodMain).SetLevel(4);
        Play.Game.SetGold(999, false);
        Assert.False(Hero(EntityID.GoodMain).CanRankUp());
        string poor = play.Do("tap yesButton PressYesButton", "tap nextRankButton IncreaseRank", "show ConfirmUI");
        Assert.Contains("coreName: Not enough Gold", poor);
        Assert.Equal(0, Hero(EntityID.GoodMain).GetRankNumber());
        Assert.Equal(999, Play.Game.GetGold());

        // Exactly 1000 is enough, and paying it leaves 0.
        Play.Game.SetGold(1000, false);
        Assert.True(Hero(EntityID.GoodMain).CanRankUp());
        play.Do("tap yesButton PressYesButton", "tap nextRankButton IncreaseRank");
        Assert.Equal(1, Hero(EntityID.GoodMain).GetRankNumber());
        Assert.Equal(0, Play.Game.GetGold());
    }

    [Fact]
    public void SwapWaitsForTheKillTargetAndThePaidSwapChargesOnlyWhenItHappens()
    {
        Play play = new Play();
        // One kill short of the good army's target of 40, so the swap dialog's yes button is not
        // interactable, and tapping it does nothing.
        Play.Game.SetKillCount(39);
        play.Do("tap swapButton OpenSwapNotification");
        Assert.False(Play.Game.uiManager.confirmUI.yesButton.interactable);
        play.Do("tap yesButton PressYesButton", "tap noButton PressNoButton", "wait 3");
        Assert.False(Play.Game.IsInVillainMode());

        // The paid swap is offered once the gem counter is shown.
        Play.Game.saveManager.SaveData("NewPlayerButton", 1);
        // One gem short of the 50 the paid swap costs.
        Play.Game.SetGems(49);
        Assert.Contains("coreName: Not enough Gems", play.Do("tap swapButton OpenSwapNotification", "tap gemSwapButton PressCheatbutton", "wait 3", "show ConfirmUI"));
        Assert.Equal(49, Play.Game.GetGems());
        Assert.False(Play.Game.IsInVillainMode());

        Play.Game.SetGems(100);
        // In boss mode the paid swap does not take place, and no gems are charged for it.
        Play.Game.SetBossMode();
        play.Do("tap swapButton OpenSwapNotification", "tap gemSwapButton PressCheatbutton", "wait 3");
        Assert.Equal(100, Play.Game.GetGems());
        Assert.False(Play.Game.IsInVillainMode());
        Play.Game.FinishBossMode();

        // Half a second after the tap nothing is charged. The charge only lands when the swap
        // completes, after ChangeArmyCheat and the three-second wait: 100 − 50 = 50.
        play.Do("tap swapButton OpenSwapNotification", "tap gemSwapButton PressCheatbutton", "wait 0.5");
        Assert.Equal(100, Play.Game.GetGems());
        Play.Game.ChangeArmyCheat();
        play.Do("wait 3");
        Assert.True(Play.Game.IsInVillainMode());
        Assert.Equal(50, Play.Game.GetGems());
    }
}
