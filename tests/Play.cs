using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game from the start, as a player drives it: typed commands against the real Main scene.</summary>
public class Play
{
    public readonly string prefs;
    public readonly Session session;

    /// <summary>Starts the game on the given save file, or on a new one.</summary>
    public Play(string prefsFile = null)
    {
        prefs = prefsFile ?? Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N") + ".prefs");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // The same dice each run, so a test sees the same enemies, drops and critical hits every time.
        UnityEngine.Random.InitState(1);
        session = Session.Start();
    }

    public static GameManager Game => GameManager.gameManager;

    /// <summary>Runs the commands in turn and returns all they printed.</summary>
    public string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output += session.Run(command);
        return output;
    }

    /// <summary>Opens the location, as reaching it would, and travels there from the map.</summary>
    public string Travel(LocationID id)
    {
        Game.levelManager.FindLocationById(id).UnlockLocation();
        return Do("tap travelButton PressTravelTab", "tap " + id + "Travel Travel", "wait 2.5");
    }

    /// <summary>Quits and starts again on the same save file, as a player reopening the app, after the given time away.</summary>
    public Play Restart(TimeSpan away = default)
    {
        Do("quit");
        Away(away);
        return new Play(prefs);
    }

    /// <summary>The time stamps the game saved with the clock.</summary>
    static readonly string[] stamps = { "OfflineTime", "GoodOfflineTime", "EvilOfflineTime", "LastDaily" };

    /// <summary>
    /// Lets the given time pass outside the game (closed, or between pause and resume): the saved clock stamps
    /// move back by that much, as they would look after that time, and the save file is written.
    /// </summary>
    public void Away(TimeSpan away)
    {
        foreach (string stamp in stamps)
            if (PlayerPrefs.GetString(stamp) != "")
                PlayerPrefs.SetString(stamp, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(stamp))).Subtract(away).ToBinary().ToString());
        PlayerPrefs.Save();
    }
}
