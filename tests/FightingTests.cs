/*
 * Drives whole games through Play's typed commands and checks combat from end to end: taps, waves,
 * bosses, quests, perk towers, flying pickups, conversations and which army a drop pays. Strong
 * and KillGroupAt are shared set-up helpers, also called from ResearchTests: one starts a game
 * with a very high main hero level and pushes the quest giver and tower far away, the other jumps
 * to a distance and taps the group there away. Entities and Front read through Play.Game on every
 * access, so they always see the game that was started last, including after a restart. Assertions
 * read state both from the managers and from the text that the show commands print.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Fighting, run from the start: taps, waves, bosses, quests, perk towers, flying coin and bomb, conversations.</summary>
public class FightingTests
{
    /// <summary>
    /// Not cached: each access goes through Play.Game, so after play.Restart it sees the newly
    /// started game.
    /// </summary>
    static EntityManager Entities => Play.Game.entityManager;
    /// <summary>
    /// Re-evaluated on each access. Once the front enemy dies this returns the next one, so tests
    /// that must follow a single enemy keep it in a local.
    /// </summary>
    static EnemyEntity Front => Entities.GetFirstActiveEnemy();

    /// <summary>A new game whose main hero is strong enough to kill anything with one tap; quest givers and towers held off.</summary>
    internal static Play Strong(int level = 600)
    {
        Play play = new Play();
        // Written after the game has started, under the main hero's level key; the tests then
        // expect single taps to kill.
        Play.Game.saveManager.SaveData("GoodMainLevel", level);
        // 5000 sits far beyond the distances these tests walk to (at most about 1700). Tests that
        // want a quest giver or tower save a negative value instead, such as -75 or -50.
        Entities.SaveLastQuestGiver(5000);
        Entities.SaveLastTower(5000);
        return play;
    }

    /// <summary>Walks to the distance and taps the group in front away until the next event stands there.</summary>
    internal static void KillGroupAt(Play play, double distance)
    {
        Play.Game.SetDistance(distance);
        // At most four taps, one per command. The loop stops early once the front entity is
        // indestructable, which is how the boss, quest giver and tower that stand at the end of a
        // group come to be Front when this returns.
        for (int i = 0; i < 4 && !Front.indestructable; i++)
            play.Do("tap tapArea MainPlayerTap");
    }

    [Fact]
    public void TapHurtsTheFrontEnemyCriticalsShowAndFastTapsGiveDoubleAndWithTheResearchTripleDamage()
    {
        Play play = new Play();
        EnemyEntity front = Front;
        // One tap's damage is measured as the drop in the front enemy's temporary health. Later
        // taps are compared against this figure.
        double health = front.GetTempHealth();
        play.Do("tap tapArea MainPlayerTap");
        double tap = health - front.GetTempHealth();
        Assert.True(tap > 0);

        // Twenty-four quick taps, one per frame, are enough to switch the tap mode to double
        // damage.
        string shown = Taps(play, 24);
        Assert.Contains("mode: Double Damage", shown);
        health = Front.GetTempHealth();
        play.Do("tap tapArea MainPlayerTap");
        // Compared to six decimal places so that floating-point rounding in the damage sums does
        // not fail the check.
        Assert.Equal(2 * tap, health - Front.GetTempHealth(), 6);

        // A chance bonus this large makes the next tap critical, so the critical text can be
        // checked on a single tap.
        Play.Game.levelManager.IncreaseBonusAmount(BonusID.BonusCriticalChance, 10000, false);
        // The expected text runs through the game's own ConvertNumberToNiceNumber, so the check
        // does not depend on how large numbers are abbreviated; a critical is expected to show ten
        // times the measured tap.
        Assert.Contains("damageText: " + Play.Game.ConvertNumberToNiceNumber(tap * 10), play.Do("tap tapArea MainPlayerTap", "show CriticalText"));

        // 16+ taps in double mode stay double until the lab's Triple Tap is researched; then they triple the taps and the DPS readout (the last second's ten taps).
        Assert.Contains("mode: Double Damage", Taps(play, 40));
        // The lab is paid in earned boss points, so ten are added before travelling there.
        Play.Game.AddEarnedBossPoints(10);
        play.Travel(LocationID.GoodLab);
        // Three page turns reach the Triple Tap research, which the description check confirms
        // before anything is bought.
        Assert.Contains("researchDesc: Keep up 16 taps in 2 seconds in double damage mode to deal triple damage.",
            play.Do("tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "tap nextPageButton ChangePageNumber", "show ResearchUI"));
        // Two presses on the research button, then the confirm dialog's yes; the return trip and
        // the wait let the research run before tapping resumes.
        play.Do("tap researchButton PressButton", "tap researchButton PressButton", "tap yesButton PressYesButton", "tap mainButton TravelToMainGame", "wait 30");
        shown = Taps(play, 60);
        Assert.Contains("mode: Triple Damage", shown);
        Assert.Contains("dpsText: " + Play.Game.ConvertNumberToNiceNumber(3 * 10 * tap) + " DPS", shown);
        // Kept in a local because Front may move on to another enemy if this one dies.
        EnemyEntity enemy = Front;
        health = enemy.GetTempHealth();
        play.Do("tap tapArea MainPlayerTap");
        Assert.Equal(3 * tap, health - enemy.GetTempHealth(), 6);
    }

    /// <summary>Taps the front enemy the given number of times, one a frame, and returns the core UI after the last.</summary>
    static string Taps(Play play, int taps)
    {
        // Runs taps − 1 plain taps and then one more together with the show, so the returned text
        // holds only the last tap's output and the core UI. For taps = 24 that makes 23 + 1 taps.
        for (int i = 1; i < taps; i++)
            play.Do("tap tapArea MainPlayerTap");
        return play.Do("tap tapArea MainPlayerTap", "show CoreUI");
    }

    [Fact]
    public void EnemiesComeInWavesStopTheArmyDieAndPay()
    {
        Play play = Strong();
        // After six seconds the army has met the first wave and stopped. Three more seconds must
        // leave the distance unchanged.
        play.Do("wait 6");
        double distance = Play.Game.GetDistance();
        play.Do("wait 3");
        Assert.Equal(distance, Play.Game.GetDistance());

        // Snapshot the wave before any taps, because activeEnemies changes as enemies die.
        EnemyEntity[] wave = Entities.activeEnemies.ToArray();
        foreach (EnemyEntity enemy in wave)
            play.Do("tap tapArea MainPlayerTap");
        // Expected gold is worked out before anything is paid: base gold per enemy times the wave
        // size. The second of waiting gives the drops time to be paid.
        double gold = Play.Game.CalculateBaseGoldPerEnemy() * wave.Length;
        play.Do("wait 1");
        Assert.All(wave, enemy => Assert.True(enemy.IsDead()));
        Assert.Equal(gold, Play.Game.GetGold(), 6);
        // The kill counter, the level manager's enemy kills and the core UI's count all agree. The
        // good army's kill target is shown as 40.
        Assert.Equal(wave.Length, Play.Game.GetKillCount());
        Assert.Equal(wave.Length, Play.Game.levelManager.GetEnemyKills());
        Assert.Contains("killCountTarget: " + wave.Length + "/40", play.Do("show CoreUI"));

        // A fresh wave stands in front, none of it from the old wave, and the army has walked on.
        Assert.NotEmpty(Entities.activeEnemies);
        Assert.DoesNotContain(Front, wave);
        Assert.True(Play.Game.GetDistance() > distance);

        // With the next wave's front enemy killed, a reload brings the others back as they were.
        play.Do("wait 5", "tap tapArea MainPlayerTap", "wait 1");
        // Enemy IDs are captured in order, so the comparison after the reload checks both which
        // enemies there are and their order.
        EnemyID[] survivors = Entities.activeEnemies.Select(e => e.enemyID).ToArray();
        // The returned Play is not needed here: the assertions read through the static Play.Game,
        // which points at the reloaded game.
        play.Restart();
        Assert.Equal(survivors, Entities.activeEnemies.Select(e => e.enemyID));
    }

    [Fact]
    public void BossFightWonUnlocksItsLocationAndShowsTheKillPanel()
    {
        Play play = Strong();
        // A boss due as the army sets off home waits for its return, rather than holding it there.
        while (Entities.activeEnemies.Count > 1)
            play.Do("tap tapArea MainPlayerTap");
        // 97 is just short of the first boss. The tap and the waits on the home trip then bring
        // the boss due while the army is away.
        Play.Game.SetDistance(97);
        Play.Game.levelManager.FindLocationById(LocationID.GoodHome).UnlockLocation();
        play.Do("tap travelButton PressTravelTab", "tap GoodHomeTravel Travel", "tap tapArea MainPlayerTap", "wait 2.5", "tap mainButton TravelToMainGame", "wait 2.5");
        // Confirms the army is back at the main location before the boss group is cleared.
        Assert.Equal(LocationID.GoodMain, Play.Game.levelManager.activeLocation.locationID);
        KillGroupAt(play, 97);
        // The group at 97 ends with the boss, which KillGroupAt leaves as Front because it is
        // indestructable.
        Assert.True(Front.IsBoss());

        // Six seconds after a tap the boss is still alive and the fight has not started. Eight
        // more seconds, fourteen in all, put the game into boss fight mode, which is why other
        // tests wait 14.
        play.Do("tap tapArea MainPlayerTap", "wait 6");
        Assert.False(Front.IsDead());
        Assert.False(Play.Game.IsInBossFightMode());
        play.Do("wait 8");
        Assert.True(Play.Game.IsInBossFightMode());
        string fight = play.Do("wait 1", "show CoreUI");
        // A second into the fight the timer reads somewhere in the twenties. The regex accepts any
        // second from 20 to 29, so frame timing cannot break the check.
        Assert.Matches(@"bossTime: 2\ds", fight);
        Assert.Contains("bossName: Grug the Ogre", fight);

        // With the fight on, one tap from the strong hero kills the boss, and 1.5 s lets the kill
        // panel come up.
        play.Do("tap tapArea MainPlayerTap", "wait 1.5");
        Assert.False(Play.Game.IsInBossMode());
        // After a win the next boss moves on to 200. After a timeout it stays at 100.
        Assert.Equal(200, Entities.GetNextBossDistance());
        Assert.True(Play.Game.levelManager.FindLocationById(LocationID.GoodBarracks).IsLocationUnlocked());
        // The core menu's travel button flashes for the new location.
        Assert.Equal(1, Play.Game.uiManager.coreUI.GetButton("Travel"));
        Assert.Equal(1, Play.Game.GetUnearnedBossPoints());
        Assert.Equal(1, Play.Game.levelManager.GetBossKills());
        string panel = play.Do("show BossKillUI");
        Assert.Contains("newLocationText: Barracks", panel);
        Assert.Contains("bossPointAmount: +1", panel);
        Assert.Contains("BossText1: Defeated", panel);
        Assert.Contains("BossText2: Fight", panel);
        Assert.Contains("bossPointText: 5 Kills", panel);
    }

    [Fact]
    public void BossTimeOutCosts25Steps()
    {
        // KillGroupAt leaves the boss in front at 97, and the 14-second wait starts the fight, as
        // in the boss fight test.
        Play play = Strong();
        KillGroupAt(play, 97);
        play.Do("wait 14");
        double distance = Play.Game.GetDistance();
        Assert.True(Play.Game.IsInBossFightMode());
        // Thirty-one seconds without a tap runs the boss timer out.
        play.Do("wait 31");
        Assert.False(Play.Game.IsInBossMode());
        // Back on the road the army walks on, a few hundredths of a step a frame.
        Assert.InRange(Play.Game.GetDistance(), distance - 25, distance - 24);
        // The lost boss stays due at the same distance, 100.
        Assert.Equal(100, Entities.GetNextBossDistance());
        // Three more seconds bring the defeat notice up in the confirm dialog.
        Assert.Contains("generalDesc: You were beaten by a boss", play.Do("wait 3", "show ConfirmUI"));
    }

    [Fact]
    public void SeventeenthBossKillGivesTheItem()
    {
        Play play = Strong();
        Item trophy = Play.Game.itemManager.GetBossKillItem();
        // Saving 1500 as the last boss puts the next bosses at the distances walked to here, about
        // 1600 and 1700. Only two bosses are fought, so the kill count the panel and the item go
        // by comes from the saved progress, not from this run alone.
        Entities.SaveLastBoss(1500);
        KillGroupAt(play, 1597);
        // Enters the fight, kills the boss with one tap and waits for the kill panel, as in the
        // boss fight test.
        play.Do("wait 14", "tap tapArea MainPlayerTap", "wait 1.5");
        // The item's quantity is kept in the save under its ID plus "QuantityGood". It stays 0
        // after this kill, and the panel shows the target of 17 still to reach.
        Assert.Equal(0, Play.Game.saveManager.GetSaveData(trophy.itemID + "QuantityGood"));
        Assert.Contains("itemText: 17 Kills", play.Do("show BossKillUI"));

        // The panel is closed before walking on; the next boss is expected to unlock the item.
        play.Do("tap bossKillCloseButton ShowCoreUI");
        KillGroupAt(play, 1697);
        play.Do("wait 14", "tap tapArea MainPlayerTap", "wait 1.5");
        Assert.Equal(1, Play.Game.saveManager.GetSaveData(trophy.itemID + "QuantityGood"));
        Assert.Contains("itemText: Unlocked", play.Do("show BossKillUI"));
    }

    [Fact]
    public void QuestGiverSetsAKillQuestThatGivesAPermanentBonus()
    {
        Play play = Strong();
        // A negative last distance brings the quest giver within reach, so it ends the group at
        // 23.
        Entities.SaveLastQuestGiver(-75);
        KillGroupAt(play, 23);
        Assert.IsType<QuestGiver>(Front);
        // Four seconds later the quest is active and its target is known. The offer text must name
        // that same number.
        play.Do("wait 4");
        Assert.True(Play.Game.questManager.IsQuestActive());
        int target = Play.Game.questManager.GetQuestTarget();
        Assert.Contains("coreDesc: Ivan, I command you to kill " + target + " of these guys.", play.Do("show ConfirmUI"));
        // Accepting the quest sends the quest giver away, so Front becomes an ordinary enemy
        // again.
        play.Do("tap yesButton PressYesButton");
        Assert.IsNotType<QuestGiver>(Front);

        int kills = 0;
        // Counts only front enemies whose ID matches the quest's kill target, checked before each
        // killing tap. The 300-tap bound stops the loop if the quest never ends.
        for (int i = 0; i < 300 && Play.Game.questManager.IsQuestActive(); i++)
        {
            if ((int)Front.enemyID == Play.Game.questManager.GetQuestKillTarget())
                kills++;
            play.Do("tap tapArea MainPlayerTap");
        }
        Assert.Equal(target, kills);
        // Completion raises exactly one of the two quest bonuses by one level. The two boosts add
        // up to 0.15, so one level is worth 15%.
        Assert.Equal(1, Play.Game.questManager.GetQuestDPSLevel() + Play.Game.questManager.GetQuestGoldLevel());
        Assert.Equal(0.15, Play.Game.questManager.GetQuestDPSBoost() + Play.Game.questManager.GetQuestGoldBoost(), 6);
    }

    [Fact]
    public void PerkTowerOffersTwoPerksRefreshesForGemsAndGivesTheChosenBonus()
    {
        Play play = Strong();
        // As with the quest giver, a negative last-tower distance brings the tower to the end of
        // the group at 48.
        Entities.SaveLastTower(-50);
        KillGroupAt(play, 48);
        Assert.IsType<TowerEntity>(Front);
        play.Do("wait 4");
        PerkManager perks = Play.Game.perkManager;
        // The two perk IDs proposed for slots 1 and 2; the perk UI must show both names.
        int first = perks.GetProposedPerk(1), second = perks.GetProposedPerk(2);
        string shown = play.Do("show PerkUI");
        Assert.Contains("perkName: " + perks.FindPerkByID((PerkID)first).perkName, shown);
        Assert.Contains("perkName: " + perks.FindPerkByID((PerkID)second).perkName, shown);

        Assert.Contains("generalDesc: Refresh your perks.", play.Do("tap refreshPerksButton StartRefresh", "show ConfirmUI"));
        play.Do("tap yesButton PressYesButton");
        // A new game starts with 100 gems (the prison test goes 100 → 80 for a 20-gem unlock), so
        // the refresh cost 15 gems: 100 − 15 = 85.
        Assert.Equal(85, Play.Game.GetGems());
        Assert.NotEqual(0, perks.GetProposedPerk(1));
        // The perk now in slot 1; choosing slot 1 later must unlock this perk.
        Perk chosen = perks.GetPerk(1);
        Assert.Contains("perkName: " + chosen.perkName, play.Do("show PerkUI"));

        // 10 gems is less than the 15 a refresh costs. The refusal must leave both the gems and
        // the slot-1 proposal unchanged.
        Play.Game.SetGems(10);
        int proposed = perks.GetProposedPerk(1);
        Assert.Contains("coreName: Not enough Gems", play.Do("tap refreshPerksButton StartRefresh", "tap yesButton PressYesButton", "show ConfirmUI"));
        Assert.Equal(10, Play.Game.GetGems());
        Assert.Equal(proposed, perks.GetProposedPerk(1));

        // Closes the refusal dialog, then picks the perk in slot 1.
        play.Do("tap noButton PressNoButton", "tap perkButton1 PressButton");
        Assert.True(chosen.IsUnlocked(false));
        // The chosen perk is the only source of this bonus here, so the bonus equals its effect
        // value exactly.
        Assert.Equal(chosen.effectValue, Play.Game.levelManager.GetBonus(chosen.bonusID));
        // Choosing a perk ends the tower event: the army walks again and the tower is no longer in
        // front.
        Assert.True(Play.Game.levelManager.IsMoving());
        Assert.IsNotType<TowerEntity>(Front);
    }

    /// <summary>Waits up to the given seconds for the named flyer and taps it.</summary>
    static bool TapWhenItComes(Play play, string name, int seconds)
    {
        // Polls once a second, up to the given number of seconds. The tap command prints "not on
        // the screen" while the named object is absent, so the first tap that does not print it
        // has hit the flyer.
        for (int i = 0; i < seconds; i++)
            if (!play.Do("wait 1", "tap " + name + " OnMouseDown").Contains("not on the screen"))
                return true;
        return false;
    }

    [Fact]
    public void FlyingCoinPaysGoldAndFlyingBombHurtsEveryEnemy()
    {
        // A plain new game with no gold, so after the coin is tapped all of the gold comes from
        // it: ten times the base gold per enemy.
        Play play = new Play();
        Assert.True(TapWhenItComes(play, "FlyingCoin", 80));
        play.Do("wait 1");
        Assert.Equal(10 * Play.Game.CalculateBaseGoldPerEnemy(), Play.Game.GetGold(), 6);

        // The perk is unlocked through its save key, and CalculateBonuses makes it count without a
        // restart.
        Play.Game.saveManager.SaveData(PerkID.PerkFlyingBomb + "UnlockedGood", 1);
        Play.Game.levelManager.CalculateBonuses();
        // Health is snapshotted before the bomb. The bomb is expected to take ten times the
        // primary player's damage from every active enemy.
        EnemyEntity[] enemies = Entities.activeEnemies.ToArray();
        double[] health = enemies.Select(e => e.GetTempHealth()).ToArray();
        double damage = Entities.GetPrimaryPlayer().GetDamage() * 10;
        Assert.True(TapWhenItComes(play, "FlyingBomb", 60));
        for (int i = 0; i < enemies.Length; i++)
            Assert.Equal(health[i] - damage, enemies[i].GetTempHealth(), 6);
    }

    [Fact]
    public void UnlockBossAndAmbientConversationsGoLineByLine()
    {
        Play play = Strong();
        // The opening conversation advances one line every four seconds.
        Assert.Contains("mainText: The road to the dark lands starts here.", play.Do("show ChatUI"));
        Assert.Contains("mainText: Tap the enemies to help me fight!", play.Do("wait 4", "show ChatUI"));
        KillGroupAt(play, 97);
        // Six seconds after the boss group is cleared the boss conversation starts. Once its two
        // lines have passed, the chat shows no line at all.
        Assert.Contains("mainText: Stand aside, brute. The road goes on.", play.Do("wait 6", "show ChatUI"));
        Assert.Contains("mainText: Grug smash little hero!", play.Do("wait 4", "show ChatUI"));
        Assert.DoesNotContain("mainText:", play.Do("wait 4", "show ChatUI"));

        // A new game, so the home conversation is not affected by the boss conversation above.
        play = new Play();
        play.Travel(LocationID.GoodHome);
        string[] lines = { "Home at last.", "Any news from the road?" };
        string shown = play.Do("wait 6", "show ChatUI");
        // The ambient line can be either of the two, so the check passes if any one of them is
        // shown.
        Assert.Contains(lines, line => shown.Contains("mainText: " + line));
    }

    [Fact]
    public void UnlockedHeroesKillEnemiesWithoutTaps()
    {
        Play play = new Play();
        // Index 1 of goodPlayers, a hero other than the one in slot 0. It is unlocked and levelled
        // through its save keys, and the restart loads them.
        PlayerEntity hero = Entities.goodPlayers[1];
        Play.Game.saveManager.SaveData(hero.entityID + "Unlocked", 1);
        Play.Game.saveManager.SaveData(hero.entityID + "Level", 200);
        play = play.Restart();
        // Thirty seconds with no taps; any kills and gold can then only come from the army.
        play.Do("wait 30");
        Assert.True(Play.Game.GetKillCount() > 0);
        Assert.True(Play.Game.GetGold() > 0);
    }

    [Fact]
    public void KillPaysGoldToTheArmyItDroppedFor()
    {
        Play play = Strong();
        // One tap kills and one second lets the gold be paid, giving a kill count of 1 and a known
        // gold figure.
        play.Do("tap tapArea MainPlayerTap", "wait 1");
        double gold = Play.Game.GetGold();
        Assert.True(gold > 0);
        Assert.Equal(1, Play.Game.GetKillCount());

        Coin coin = Object.Instantiate(Play.Game.levelManager.coin);
        // The true argument sends the coin's 5 gold to the evil army's save key, so the good
        // army's gold stays as it was.
        coin.Initialize(5, true);
        play.Do("wait 1");
        Assert.Equal(5, Play.Game.saveManager.GetSaveDataDouble("EvilGold"));
        Assert.Equal(gold, Play.Game.GetGold());

        // Boss points go to the army they dropped for in the same way.
        Play.Game.SetUnearnedBossPoints(7, false);
        Object.Instantiate(Play.Game.levelManager.evilBossPoint).Initialize(5, true);
        play.Do("wait 1");
        Assert.Equal(5, Play.Game.GetUnearnedEvilBossPoints());
        Assert.Equal(7, Play.Game.GetUnearnedGoodBossPoints());
    }
}
