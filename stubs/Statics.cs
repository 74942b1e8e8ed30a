// Stand-in for the Unity engine's static services (not the engine): time, input, cursor, settings,
// preferences, audio listener and shader globals, kept so the host can read them back.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        W, A, S, D, E, F, J, T, K, Space, Escape, LeftShift
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);

        public static bool anyKey => Host.held.Count > 0;

        /// <summary>
        /// Horizontal is D minus A, Vertical is W minus S; the mouse axes are what the host sets.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Key(KeyCode.D) - Key(KeyCode.A);
            }
            if (axisName == "Vertical")
            {
                return Key(KeyCode.W) - Key(KeyCode.S);
            }
            return Host.axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        static float Key(KeyCode key) => GetKey(key) ? 1 : 0;
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
        static int level;

        public static void SetQualityLevel(int index) => level = index;

        public static int GetQualityLevel() => level;
    }

    /// <summary>
    /// Kept in memory for the run of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;

        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public static class Shader
    {
        internal static readonly Dictionary<string, Vector4> globals = new Dictionary<string, Vector4>();

        public static void SetGlobalVector(string name, Vector4 value) => globals[name] = value;

        public static Vector4 GetGlobalVector(string name) => globals.TryGetValue(name, out Vector4 value) ? value : default;
    }
}
