// Stand-in for MnAnalytics, the analytics service: no network; it keeps the screens logged.
using System.Collections.Generic;
using UnityEngine;

public class MnAnalytics : MonoBehaviour
{
    /// <summary>The scene's one.</summary>
    public static MnAnalytics ins { get { return FindObjectOfType<MnAnalytics>(); } }

    public List<string> screens = new List<string>();

    public void LogScreen(string screenName) { screens.Add(screenName); }
}
