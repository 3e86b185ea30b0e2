using System;
using System.IO;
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

    /// <summary>Quits and starts again on the same save file, as a player reopening the app.</summary>
    public Play Restart()
    {
        Do("quit");
        return new Play(prefs);
    }
}
