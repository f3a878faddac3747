// Stand-in for the game engine, not the engine itself: input, cursor, camera, application and
// player preferences. The setters of Input, Application.persistentDataPath and Cursor.texture's
// reader exist for the start and the tests, which stand in for the player and the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum CursorMode { Auto, ForceSoftware }

    public static class Input
    {
        private static readonly HashSet<string> itsButtons = new HashSet<string>();
        private static readonly bool[] itsMouse = new bool[3];
        private static readonly bool[] itsMouseBefore = new bool[3];

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// An unknown button name gives false here, unlike Unity, which throws.
        /// </summary>
        public static bool GetButton(string buttonName) => itsButtons.Contains(buttonName);
        public static bool GetMouseButton(int button) => itsMouse[button];
        public static bool GetMouseButtonDown(int button) => itsMouse[button] && !itsMouseBefore[button];

        public static void SetButton(string buttonName, bool down)
        {
            if (down) itsButtons.Add(buttonName);
            else itsButtons.Remove(buttonName);
        }

        public static void SetMouseButton(int button, bool down) => itsMouse[button] = down;

        internal static void EndFrame() => itsMouse.CopyTo(itsMouseBefore, 0);

        internal static void Reset()
        {
            itsButtons.Clear();
            Array.Clear(itsMouse);
            Array.Clear(itsMouseBefore);
            mousePosition = Vector3.zero;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    /// <summary>An orthographic camera on a screen of 1024 x 576 pixels.</summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed here, whereas Unity's pixelWidth and pixelHeight are instance
        /// properties that follow the actual screen.
        /// </summary>
        public const int pixelWidth = 1024, pixelHeight = 576;

        public float orthographicSize { get; set; } = 2.88f;

        private Vector2 HalfSize => new Vector2(orthographicSize * pixelWidth / pixelHeight, orthographicSize);

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x / pixelWidth * 2f - 1f) * HalfSize.x, (position.y / pixelHeight * 2f - 1f) * HalfSize.y, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var theOffset = position - transform.position;
            return new Vector3((theOffset.x / HalfSize.x + 1f) / 2f * pixelWidth, (theOffset.y / HalfSize.y + 1f) / 2f * pixelHeight, theOffset.z);
        }
    }

    public static class Application
    {
        public static string version => Assembly.Load("Program").GetName().Version.ToString(3);
        public static bool isEditor => false;
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");

        public static event Action quitting;

        /// <summary>
        /// Quit only raises quitting here and the process keeps running, unlike Unity, which then
        /// closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Reset() => quitting = null;
    }

    /// <summary>Kept as lines "key value" in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static string itsFile;
        private static Dictionary<string, int> itsValues;

        private static Dictionary<string, int> Values()
        {
            var theFile = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (theFile != itsFile)
            {
                itsFile = theFile;
                itsValues = File.Exists(theFile)
                    ? File.ReadAllLines(theFile).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return itsValues;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out var theValue) ? theValue : defaultValue;

        public static void SetInt(string key, int value)
        {
            // Each SetInt writes the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(itsFile, itsValues.Select(p => p.Key + " " + p.Value));
        }
    }
}
