using UnityEngine;

/// <summary>
/// Posts the same three scores as PlayGameServicesScript, under the leaderboard ids of GPGSIds.
/// </summary>
public class GameCenter : GameClass
{
    public void ReportDistanceScore(long score)
    {
        // Zero and negative scores are never posted.
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_distance, (bool success) => {
            });
        }
    }

    public void ReportEvilWinsScore(long score)
    {
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_evil_wins, (bool success) => {
            });
        }
    }

    public void ReportGoodWinsScore(long score)
    {
        if (score > 0)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_good_wins, (bool success) => {
            });
        }
    }
}
