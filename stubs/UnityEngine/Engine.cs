// Stand-in for the Unity engine (UnityEngine): time, prefs, resources, logging, GUI labels, and the
// built-in components the scripts touch (camera, renderers, materials, animator, audio, colliders).
// They keep their values; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for the engine's static services and built-in components as plain stored state.
    /// Time.time reads PlayerLoop.now, deltaTime is set through its internal setter, and
    /// Camera.main scans PlayerLoop.objects.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float time { get { return (float)PlayerLoop.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, unlike Unity, which gives the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this in-memory dictionary, so they are lost when the process ends,
        /// unlike Unity, which stores them on disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Save does nothing here, while Unity writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object found)) return found;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            // A file is looked up under a Resources folder beside the running program, and
            // whatever is found is returned as a TextAsset, whatever the requested type. Unity
            // loads assets of any type that were built into the player.
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum TextAnchor { UpperLeft }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Camera c in go.components.OfType<Camera>())
                            if (c.enabled) return c;
                return null;
            }
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// A shader is made for any name, so Find never returns null. Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { name = shader.name; }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Bounds rendererBounds;
        Material[] mats = new Material[0];
        bool instanced;

        public Bounds bounds { get { return rendererBounds; } set { rendererBounds = value; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); instanced = false; } }
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set { mats = new[] { value }; instanced = true; }
        }
        public Material[] materials
        {
            get
            {
                if (!instanced) { mats = mats.Select(m => m == null ? null : new Material(m)).ToArray(); instanced = true; }
                return (Material[])mats.Clone();
            }
            set { mats = (Material[])value.Clone(); instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public class Animator : Behaviour
    {
        Vector3[] ikPositions = new Vector3[4];
        Quaternion[] ikRotations = new Quaternion[4];
        float[] ikPositionWeights = new float[4], ikRotationWeights = new float[4];
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[(int)goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[(int)goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[(int)goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[(int)goal] = goalRotation; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return ikRotationWeights[(int)goal]; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPositions[(int)goal]; }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500, spatialBlend, dopplerLevel = 1;
        public bool loop, playOnAwake = true;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000, highpassResonanceQ = 1;
    }

    public class Collider : Component { }
    public class Collision { }

    public class Sprite : Object { }
}
