// Stand-in for the Unity engine: Input (set by the host for a frame), Screen, GUI labels and Gizmos.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27, Space = 32, A = 97, D = 100, O = 111 }

    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>Keys, mouse and touches as the host sets them for the current frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Press(KeyCode key) => down.Add(key);

        internal static void EndFrame() => down.Clear();
    }

    /// <summary>A fixed 1280×720 landscape screen.</summary>
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public class GUIStyle { }

    /// <summary>Labels drawn this frame are kept for the host's screen listing.</summary>
    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text) => labels.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
        internal static void BeginFrame() => labels.Clear();
    }

    public static class Gizmos
    {
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}
