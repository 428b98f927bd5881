using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty scene, fresh prefs and a clean messenger table.
/// </summary>
public abstract class SceneTest : System.IDisposable
{
    protected SceneTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        Host.Clear();
    }
}
