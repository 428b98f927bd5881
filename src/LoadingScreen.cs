using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading overlay between scenes.
/// </summary>
public class LoadingScreen : Singleton<LoadingScreen>
{
    public GameObject overlay;

    /// <summary>Hides the overlay once the scene is ready.</summary>
    public void FadeOut()
    {
        overlay.SetActive(false);
    }

    /// <summary>Shows the overlay and loads the scene.</summary>
    public void LoadScene(string sceneName)
    {
        overlay.SetActive(true);
        SceneManager.LoadScene(sceneName);
    }
}
