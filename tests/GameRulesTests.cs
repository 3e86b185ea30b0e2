/*
 * Calls GameManager's rules directly, without driving any UI, on a freshly started game: battle
 * distance by battles won, seconds turned into sized time text, and the offline time read back
 * from a saved clock stamp.
 */
using UnityEngine;
using Xunit;

/// <summary>GameManager's rules that the rest of the game depends on.</summary>
public class GameRulesTests
{
    [Fact]
    public void BattleDistanceGrowsWithBattlesWon()
    {
        new Play();
        Play.Game.SetBattleNumber(0);
        // Only three points are pinned: 0 → 300, 3 → 500, 6 → 900.
        Assert.Equal(300, Play.Game.GetBattleDistance());
        Play.Game.SetBattleNumber(3);
        Assert.Equal(500, Play.Game.GetBattleDistance());
        Play.Game.SetBattleNumber(6);
        Assert.Equal(900, Play.Game.GetBattleDistance());
    }

    [Fact]
    public void TimeTextShowsOnlyTheUnitsThatAreSet()
    {
        new Play();
        // 3665 s = 1 h, 1 m, 5 s. The flag decides whether seconds are shown, and 20 is the size
        // written into the size tags.
        Assert.Equal("1<size=20>h </size>1<size=20>m </size>5<size=20>s</size>", Play.Game.ConvertIntToTime(3665, 20, true));
        Assert.Equal("1<size=20>h </size>1<size=20>m </size>", Play.Game.ConvertIntToTime(3665, 20, false));
        Assert.Equal("", Play.Game.ConvertIntToTime(0, 20, true));
    }

    [Fact]
    public void OfflineTimeIsClampedToTwoDays()
    {
        new Play();
        // Stamps are stored as DateTime.ToBinary strings. Five days ago clamps to 172800 s, that
        // is 48 h.
        Play.Game.saveManager.SaveDataString("OfflineTime", System.DateTime.Now.AddDays(-5).ToBinary().ToString());
        Assert.Equal(172800, Play.Game.GetOfflineTime("OfflineTime"));
        Play.Game.saveManager.SaveDataString("OfflineTime", System.DateTime.Now.AddHours(-1).ToBinary().ToString());
        // The range allows for the time this test takes to run; a key that was never saved gives
        // 0.
        Assert.InRange(Play.Game.GetOfflineTime("OfflineTime"), 3599, 3660);
        Assert.Equal(0, Play.Game.GetOfflineTime("NeverSaved"));
    }
}
