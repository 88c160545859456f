using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

// The engine's GUI state (Screen, Event.current, GUI.DrawnLines) is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ALVITIA.Apex.ColdGUI.Tests
{
    /// <summary>
    /// Joins components as a game does: a GameObject placed under its parent's transform, then
    /// AddComponent; a frame is OnGUI sent to the root with the event set on Event.current.
    /// </summary>
    internal static class Scene
    {
        public static GUIRoot Root(int width = 400, int height = 300, ColdGUIScaleMode mode = ColdGUIScaleMode.NoScale)
        {
            Screen.SetResolution(width, height, false);
            GUIRoot root = new GameObject("Root").AddComponent<GUIRoot>();
            root.Width = width;
            root.Height = height;
            root.GUIScaleMode = mode;
            return root;
        }

        public static T Add<T>(Component parent, float width = 100, float height = 20) where T : AGUIComponent
        {
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.transform.parent = parent.transform;
            T component = gameObject.AddComponent<T>();
            component.Width = width;
            component.Height = height;
            return component;
        }

        /// <summary>One OnGUI pass with that event at screen pixel (x, y); returns the lines drawn.</summary>
        public static List<string> Frame(GUIRoot root, EventType type = EventType.Repaint, float x = 0, float y = 0, char character = '\0', float wheel = 0)
        {
            Event.current = new Event { type = type, mousePosition = new Vector2(x, y), character = character, delta = new Vector2(0, wheel) };
            GUI.DrawnLines.Clear();
            root.SendMessage("OnGUI");
            return GUI.DrawnLines.ToList();
        }

        /// <summary>The screen rects of the drawn lines, in order.</summary>
        public static string Rects(IEnumerable<string> lines)
        {
            return string.Join(" ", lines.Select(line => Regex.Match(line, @"\(.*?\)").Value));
        }

        /// <summary>The quoted texts of the drawn lines, in order.</summary>
        public static string Texts(IEnumerable<string> lines)
        {
            return string.Join(" ", lines.Select(line => line.Split('"')[1]));
        }
    }
}
