using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty scene and a new player profile.
/// </summary>
public abstract class SceneTest : System.IDisposable
{
    protected SceneTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Player.Load();
        DoozyUI.UIManager.shown.Clear();
    }

    public void Dispose()
    {
        Host.Clear();
    }
}
