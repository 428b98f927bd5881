// Stand-in for SocialHelper, the leaderboard service: no network; it keeps the last score reported.
using UnityEngine;

public class SocialHelper : MonoBehaviour
{
    /// <summary>The scene's one.</summary>
    public static SocialHelper ins { get { return FindObjectOfType<SocialHelper>(); } }

    public long lastScore;

    public void ReportScore(long score) { lastScore = score; }
}
