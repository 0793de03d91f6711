// Stands in for the Unity engine: input, time and the screen, set by the start for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
        R,
        Q
    }

    public static class Input
    {
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static HashSet<string> buttonsLetGo = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetButtonUp(string buttonName) => buttonsLetGo.Contains(buttonName);

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here, where Unity's deltaTime changes with each frame's length.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
