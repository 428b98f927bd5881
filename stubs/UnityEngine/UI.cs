// Stand-in for the Unity engine's UnityEngine.Events, UnityEngine.UI and UnityEngine.SceneManagement:
// events keep their listeners, UI parts keep their values, a scene load is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// In this stub the name becomes the active scene's at once and nothing is loaded; Unity's
        /// SceneManager.LoadScene completes the load in the next frame and replaces the open
        /// scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) { active = new Scene { name = sceneName }; }
    }
}
