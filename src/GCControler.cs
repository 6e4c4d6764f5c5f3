/*
 * Static helpers that forward achievement progress and scores to Unity's Social API, posting
 * scores to the leaderboard id "BestScore". Both completion callbacks discard the success flag, so
 * callers learn nothing of failures.
 */
using UnityEngine;

/// <summary>
/// Game-service reports through Social; the achievement id is the enum name.
/// </summary>
public static class GCControler
{
    public enum Achivements
    {
        NoShield,
        NoMagnet,
        LightWeight,
        HeavyWeight,
        SolidWorker,
        Tytan,
        PouchOfGold,
        GoldMiner,
        RichAsKing,
        RookieDistance,
        AdvanceDistance,
        ExpertDistance
    }

    public static void GCReportAchivement(Achivements achivement, double progress)
    {
        Social.ReportProgress(achivement.ToString(), progress, (success) => { });
    }

    public static void GCReportScore(long score)
    {
        Social.ReportScore(score, "BestScore", (success) => { });
    }
}
