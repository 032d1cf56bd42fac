// Stand-in for the engine's services and plain components: time, input, storage, audio, animation, rendering, scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
    }

    /// <summary>The host sets keys, buttons, axes and the mouse; a button's Down and Up hold for the one frame after the change.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        static bool[] mouse = new bool[3], lastMouse = new bool[3];

        /// <summary>In GUI coordinates: from the top left.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetMouseButton(int button) => mouse[button];
        internal static bool GetMouseButtonDown(int button) => mouse[button] && !lastMouse[button];
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !buttons.Contains(buttonName) && lastButtons.Contains(buttonName);

        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool down) { if (down) buttons.Add(buttonName); else buttons.Remove(buttonName); }
        public static void SetMouseButton(int button, bool down) => mouse[button] = down;

        internal static void EndFrame()
        {
            lastButtons = new HashSet<string>(buttons);
            lastMouse = (bool[])mouse.Clone();
        }

        internal static void Clear()
        {
            keys.Clear();
            axes.Clear();
            buttons.Clear();
            lastButtons.Clear();
            mouse = new bool[3];
            lastMouse = new bool[3];
            mousePosition = Vector3.zero;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so each run repeats the same sequence until InitState is called; Unity
        /// seeds its generator differently at each start.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float value => (float)random.NextDouble();
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>The last address opened, for the host.</summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            // Only logs and records the address; Unity hands it to the system to open.
            Debug.Log("OpenURL " + url);
            openedURL = url;
        }

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing; in Unity the line appears in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Keeps what the scripts set, for the host to read.</summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        Dictionary<string, object> values = new Dictionary<string, object>();

        internal override void Cloned()
        {
            triggers = new List<string>();
            values = new Dictionary<string, object>();
        }

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing: it records each clip started on an enabled source, for the host.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        bool Audible => enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// volumeScale is ignored here; Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (Audible) played.Add(clip);
        }

        public void Play()
        {
            if (!Audible) return;
            // isPlaying stays true until Stop, since nothing here plays the clip out; in Unity it
            // turns false when a clip that does not loop ends.
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }
        public Material(Material source) : this(source.name) { foreach (var c in source.colors) colors[c.Key] = c.Value; }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];

        internal override void Cloned() => materials = materials.Select(m => m == null ? null : new Material(m)).ToArray();

        public Material material
        {
            get => materials.FirstOrDefault();
            set => materials = new[] { value };
        }

        /// <summary>
        /// The same object as material here; in Unity, reading material gives the renderer its own
        /// copy, while sharedMaterial does not.
        /// </summary>
        public Material sharedMaterial => material;
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame: the old scene goes and sceneLoaded lets the host build the new one.</summary>
    public static class SceneManager
    {
        static string active = "";

        public static event Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene());
        }

        internal static void Clear()
        {
            active = "";
            sceneLoaded = null;
        }
    }
}
