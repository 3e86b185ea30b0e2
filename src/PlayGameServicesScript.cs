/*
 * Connects the game to Google Play Games through Unity's Social API. Start activates the platform
 * and requests sign-in, and the show and report methods then depend on that authenticated local
 * user. Opening leaderboards or achievements while signed out starts another authentication
 * attempt instead of showing any UI. Scores go to one of three leaderboards and are sent only when
 * positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayGameServicesScript : GameClass
{
    private const string DistanceLeaderboardId = "YOUR_DISTANCE_LEADERBOARD_ID";
    private const string EvilWinsLeaderboardId = "YOUR_EVIL_WINS_LEADERBOARD_ID";
    private const string GoodWinsLeaderboardId = "YOUR_GOOD_WINS_LEADERBOARD_ID";

    public void SignOut()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // Activation must come before Authenticate so that Social calls are routed to Play Games
        // rather than Unity's default platform.
        GooglePlayGames.PlayGamesPlatform.Activate();
        AuthenticateUser();
    }
    public bool IsSignedIn()
    {
        return Social.localUser.authenticated;
    }
    public void AuthenticateUser()
    {
        Social.localUser.Authenticate(success => {
            if (success)
            {
            }
            else
            {
            }
        });    
    }
    public void ShowLeaderboard()
    {
        if (IsSignedIn())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // The leaderboard is not opened after this sign-in, so the player has to call again.
            AuthenticateUser();
        }
    }
    public void ShowAchievements()
    {
        if (IsSignedIn())
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            AuthenticateUser();
        }
    }
    public void CompleteAchievement(string achievementID)
    {
        // Progress is a percentage, so 100 unlocks the achievement fully.
        Social.ReportProgress(achievementID, 100.00, (bool success) => {
        });
    }
    public void ReportDistanceScore(long score)
    {
        // Zero or negative scores are never sent, so ReportDistanceScore(0) does nothing.
        if (score > 0)
        {
            Social.ReportScore(score, DistanceLeaderboardId, (bool success) => {
            });
        }
    }
    public void ReportEvilWinsScore(long score)
    {
        if(score > 0)
        {
            Social.ReportScore(score, EvilWinsLeaderboardId, (bool success) => {
            });
        }
    }
    public void ReportGoodWinsScore(long score)
    {
        if(score > 0)
        {
            Social.ReportScore(score, GoodWinsLeaderboardId, (bool success) => {
            });
        }
    }
}
