// Stand-in for the game engine (Unity): time, input, screen, application, saved preferences, resources, log.
// The host sets the input and the screen; time is simulated, never the wall clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static double _frameTime;
        private static double _fixedTime;
        private static bool _inFixedStep;

        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)(_inFixedStep ? _fixedTime : _frameTime);
        public static float deltaTime => _inFixedStep ? fixedDeltaTime : PlayerLoop.Engine.FrameTime;

        internal static void BeginFrame()
        {
            _frameTime += PlayerLoop.Engine.FrameTime;
        }

        internal static bool NextFixedStep()
        {
            if (_fixedTime + fixedDeltaTime > _frameTime + 1e-6) return false;
            _fixedTime += fixedDeltaTime;
            _inFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps() => _inFixedStep = false;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>The host sets the state for the coming frame; Down and Up are true on the change frame only.</summary>
    public static class Input
    {
        private static readonly bool[] Held = new bool[3];
        private static readonly bool[] WasHeld = new bool[3];
        private static readonly bool[] Down = new bool[3];
        private static readonly bool[] Up = new bool[3];
        private static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _lastKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => Held[button];
        public static bool GetMouseButtonDown(int button) => Down[button];
        public static bool GetMouseButtonUp(int button) => Up[button];
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);

        public static void SetMouseButton(int button, bool pressed) => Held[button] = pressed;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) Keys.Add(key);
            else Keys.Remove(key);
        }

        internal static void NextFrame()
        {
            for (int i = 0; i < Held.Length; i++)
            {
                Down[i] = Held[i] && !WasHeld[i];
                Up[i] = !Held[i] && WasHeld[i];
                WasHeld[i] = Held[i];
            }
            _keysDown = new HashSet<KeyCode>(Keys);
            _keysDown.ExceptWith(_lastKeys);
            _lastKeys = new HashSet<KeyCode>(Keys);
        }

        internal static void ResetState()
        {
            Array.Clear(Held, 0, Held.Length);
            Array.Clear(WasHeld, 0, WasHeld.Length);
            Array.Clear(Down, 0, Down.Length);
            Array.Clear(Up, 0, Up.Length);
            Keys.Clear();
            _lastKeys.Clear();
            _keysDown.Clear();
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>A tall phone screen until the host sets another.</summary>
        public static int width { get; private set; } = 1125;
        public static int height { get; private set; } = 2436;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen argument is ignored and the new size holds at once, while Unity
            // applies a resolution change only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// Only these members exist, and their numbers differ from Unity's longer list (English is 3
    /// here, 10 in Unity), so a language cast to int or stored as a number does not match Unity's.
    /// </summary>
    public enum SystemLanguage
    {
        Bulgarian,
        Chinese,
        Danish,
        English,
        French,
        German,
        Greek,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Thai,
        Turkish,
        Ukrainian,
        Unknown
    }

    public static class Application
    {
        private static readonly Dictionary<string, SystemLanguage> Languages = new Dictionary<string, SystemLanguage>
        {
            {"bg", SystemLanguage.Bulgarian}, {"zh", SystemLanguage.Chinese}, {"da", SystemLanguage.Danish},
            {"en", SystemLanguage.English}, {"fr", SystemLanguage.French}, {"de", SystemLanguage.German},
            {"el", SystemLanguage.Greek}, {"it", SystemLanguage.Italian}, {"ja", SystemLanguage.Japanese},
            {"ko", SystemLanguage.Korean}, {"pt", SystemLanguage.Portuguese}, {"ru", SystemLanguage.Russian},
            {"es", SystemLanguage.Spanish}, {"th", SystemLanguage.Thai}, {"tr", SystemLanguage.Turkish},
            {"uk", SystemLanguage.Ukrainian}
        };

        /// <summary>
        /// Stored only: every frame still advances time by Engine.FrameTime, unlike Unity, where
        /// this paces the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }

        /// <summary>The working folder unless the host sets another.</summary>
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();

        /// <summary>From the current culture.</summary>
        public static SystemLanguage systemLanguage =>
            Languages.TryGetValue(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, out var language) ? language : SystemLanguage.Unknown;

        /// <summary>Raised by Quit; the host ends its run.</summary>
        public static event Action quitting = () => { };

        public static void Quit() => quitting();
    }

    /// <summary>Kept in a file under Application.persistentDataPath, read and written on every call.</summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Read() => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();

        private static void Write(Store store) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(store));

        public static int GetInt(string key, int defaultValue = 0) => Read().Ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var store = Read();
            store.Ints[key] = value;
            Write(store);
        }

        public static string GetString(string key, string defaultValue = "") => Read().Strings.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            var store = Read();
            store.Strings[key] = value;
            Write(store);
        }

        public static void DeleteAll() => Write(new Store());
    }

    /// <summary>Serves what the host registered under a path; a registered hierarchy stays out of the scene.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path) => Assets.TryGetValue(path, out var asset) ? asset : null;

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) PlayerLoop.Engine.MarkAsset(go, true);
            Assets[path] = asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context is dropped, where Unity uses it to link the console entry to the object.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);

        /// <summary>Draws nothing: there is no screen to draw on.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
