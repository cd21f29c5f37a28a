// Stand-in for Unity's Time, Debug, Application, Input and KeyCode (not the engine; plain behaviour for the game's scripts).
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        // Scaled seconds; inside a fixed step, the fixed step's time and length.
        public static float time => (float)((Loop.inFixed ? Loop.fixedTimeUs : Loop.timeUs) / 1e6);
        public static float deltaTime => (float)((Loop.inFixed ? Loop.fixedStepUs : Loop.deltaUs) / 1e6);
        public static int frameCount => (int)Loop.frameCount;

        public static float fixedDeltaTime
        {
            get => (float)(Loop.fixedStepUs / 1e6);
            set => Loop.fixedStepUs = Loop.Us(value);
        }

        public static float timeScale
        {
            get => Loop.timeScale;
            set => Loop.timeScale = Math.Max(0f, value);
        }
    }

    // Lines go to UnityHost.Log.
    public static class Debug
    {
        public static void Log(object message) => UnityHost.Log.Add(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void LogError(object message) => Log("Error: " + (message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture)));
    }

    public static class Application
    {
        // Sends OnApplicationQuit to every behaviour, saves PlayerPrefs and tells the host.
        public static void Quit()
        {
            UnityHost.QuitRequested = true;
            foreach (MonoBehaviour m in Loop.behaviours.ToArray())
            {
                Loop.Send(m, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }
    }

    public static class Input
    {
        // True during the frame after UnityHost.PressKey(key).
        public static bool GetKeyDown(KeyCode key) => Loop.keysDown.Contains(key);
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
