// Host-only API of the Unity stand-in (not Unity's): what the Unity player does around the scripts.
// The host steps frames, clears the scene, registers objects for Resources.Load, sets the platform,
// and reads the GUI labels drawn in the last frame.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 0.02f) { PlayerLoop.Frame(dt); }

        /// <summary>Runs frames of dt until seconds of host time have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / dt); i < n; i++) PlayerLoop.Frame(dt);
        }

        /// <summary>Destroys every object of the scene and resets the engine's state.</summary>
        public static void Clear()
        {
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if (go.transform.parent == null) PlayerLoop.DestroyNow(go);
            PlayerLoop.objects.Clear();
            PlayerLoop.coroutines.Clear();
            PlayerLoop.invokes.Clear();
            PlayerLoop.pendingDestroy.Clear();
            PlayerLoop.now = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            AudioListener.volume = 1;
            Resources.registered.Clear();
            GUI.labels.Clear();
            Application.platform = RuntimePlatform.WindowsEditor;
            SceneManager.active = default(Scene);
        }

        public static void Register(string path, Object obj) { Resources.registered[path] = obj; }

        public static RuntimePlatform platform { set { Application.platform = value; } }

        public static IReadOnlyList<string> labels { get { return GUI.labels; } }
    }
}
