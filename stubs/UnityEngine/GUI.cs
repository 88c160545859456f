// Stands in for the Unity engine: its immediate-mode GUI (GUI, GUIUtility, Event, EventType), only
// what the library and its example call. Controls take input from Event.current while GUI.enabled;
// on a Repaint the renderer's stand-in adds one line a control to GUI.DrawnLines: its kind, text or
// value, rect on the screen in whole pixels and style names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown,
        MouseDrag,
        MouseMove,
        KeyDown,
        ScrollWheel,
        Repaint,
        Layout,
        Used
    }

    public class Event
    {
        private static Event currentEvent = new Event();
        private Vector2 screenPosition;

        /// <summary>Never null.</summary>
        public static Event current
        {
            get { return currentEvent; }
            set { currentEvent = value ?? new Event(); }
        }

        /// <summary>A new event carries no input.</summary>
        public EventType type { get; set; } = EventType.Layout;

        /// <summary>Set in screen pixels; read inside OnGUI, in the current GUI coordinates.</summary>
        public Vector2 mousePosition
        {
            get { return GUI.ToLocal(screenPosition); }
            set { screenPosition = value; }
        }

        public Vector2 delta { get; set; }

        public char character { get; set; }

        public void Use()
        {
            type = EventType.Used;
        }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            GUI.Compose(pivotPoint, scale.x, 0f, 0f, scale.y);
        }

        /// <summary>Degrees, clockwise on the screen.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            double radians = angle * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            GUI.Compose(pivotPoint, cos, -sin, sin, cos);
        }
    }

    public static class GUI
    {
        private static readonly Stack<Vector2> origins = new Stack<Vector2>();
        private static Vector2 origin;
        private static string nextControlName;
        private static string keyboardFocus;

        /// <summary>What the renderer's stand-in drew; the host clears it.</summary>
        public static readonly List<string> DrawnLines = new List<string>();

        public static GUISkin skin { get; } = new GUISkin();

        public static bool enabled { get; set; } = true;

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void BeginGroup(Rect position)
        {
            TakeName();
            Push(new Vector2(position.x, position.y));
        }

        public static void EndGroup()
        {
            origin = origins.Pop();
        }

        /// <summary>
        /// A ScrollWheel inside the position moves the scroll by the event's delta, kept between 0
        /// and the view's size less the position's size; the event is used when the scroll moved.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            TakeName();
            Event e = Event.current;
            if (enabled && e.type == EventType.ScrollWheel && position.Contains(e.mousePosition))
            {
                var moved = new Vector2(Clamp(scrollPosition.x + e.delta.x, viewRect.width - position.width),
                    Clamp(scrollPosition.y + e.delta.y, viewRect.height - position.height));
                if (moved != scrollPosition)
                {
                    scrollPosition = moved;
                    e.Use();
                }
            }
            Push(new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            EndGroup();
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            TakeName();
            Output("Label", Quote(text), position, style);
        }

        /// <summary>True for a MouseDown inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            TakeName();
            Output("Button", Quote(text), position, style);
            return Take(position, EventType.MouseDown);
        }

        /// <summary>The opposite value for a MouseDown inside the rect.</summary>
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            TakeName();
            if (Take(position, EventType.MouseDown))
            {
                value = !value;
            }
            Output("Toggle", Quote(text) + (value ? " on" : " off"), position, style);
            return value;
        }

        /// <summary>For a MouseDown or MouseDrag inside the rect, the value under the pointer.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            TakeName();
            float pointer = Event.current.mousePosition.x;
            if (Take(position, EventType.MouseDown, EventType.MouseDrag))
            {
                value = leftValue + Math.Clamp((pointer - position.x) / position.width, 0f, 1f) * (rightValue - leftValue);
            }
            Output("HorizontalSlider", Number(value), position, slider, thumb);
            return value;
        }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            return Edit("TextField", position, text, maxLength, style, t => t);
        }

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
        {
            return Edit("PasswordField", position, password, maxLength, style, t => new string(maskChar, t.Length));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            DrawTexture(position, image, ScaleMode.StretchToFill);
        }

        /// <summary>Reports the texture's size and, for a Texture2D, its first applied pixel.</summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            string content = image.width + "x" + image.height;
            if (image is Texture2D texture)
            {
                Color c = texture.AppliedFirstPixel;
                content += " " + string.Join(",", new[] { c.r, c.g, c.b, c.a }.Select(Number));
            }
            Output("Texture", content, position);
        }

        public static void SetNextControlName(string name)
        {
            nextControlName = name;
        }

        public static void FocusControl(string name)
        {
            keyboardFocus = name;
        }

        internal static Vector2 ToLocal(Vector2 screenPoint)
        {
            return matrix.inverse.MultiplyPoint(screenPoint) - origin;
        }

        /// <summary>Composes the map into GUI.matrix about a pivot in the current coordinates.</summary>
        internal static void Compose(Vector2 pivotPoint, float m00, float m01, float m10, float m11)
        {
            matrix = matrix * Matrix4x4.About(pivotPoint + origin, m00, m01, m10, m11);
        }

        /// <summary>
        /// A MouseDown inside gives the field the keyboard focus; a KeyDown's character then goes on
        /// the end, up to maxLength when that is over 0. A field is known by its control name, else
        /// by its rect on the screen.
        /// </summary>
        private static string Edit(string kind, Rect position, string text, int maxLength, GUIStyle style, Func<string, string> shown)
        {
            string key = TakeName() ?? ScreenRect(position);
            if (Take(position, EventType.MouseDown))
            {
                keyboardFocus = key;
            }
            Event e = Event.current;
            if (enabled && e.type == EventType.KeyDown && e.character != '\0' && keyboardFocus == key)
            {
                if (maxLength <= 0 || text.Length < maxLength)
                {
                    text += e.character;
                }
                e.Use();
            }
            Output(kind, Quote(shown(text)), position, style);
            return text;
        }

        /// <summary>Uses an event of one of those types whose pointer lies inside the rect.</summary>
        private static bool Take(Rect position, params EventType[] types)
        {
            Event e = Event.current;
            if (!enabled || Array.IndexOf(types, e.type) < 0 || !position.Contains(e.mousePosition))
            {
                return false;
            }
            e.Use();
            return true;
        }

        private static string TakeName()
        {
            string name = nextControlName;
            nextControlName = null;
            return name;
        }

        private static void Push(Vector2 offset)
        {
            origins.Push(origin);
            origin += offset;
        }

        private static float Clamp(float value, float max)
        {
            return Math.Max(0f, Math.Min(value, max));
        }

        private static string Number(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string Quote(string text)
        {
            return "\"" + text + "\"";
        }

        private static void Output(string kind, string content, Rect position, params GUIStyle[] styles)
        {
            if (Event.current.type == EventType.Repaint)
            {
                DrawnLines.Add(string.Join(" ", new[] { kind, content, ScreenRect(position) }.Concat(styles.Select(s => s == null ? "none" : s.name))));
            }
        }

        /// <summary>The rect's bounds on the screen, after groups, scroll views and GUI.matrix, in whole pixels.</summary>
        private static string ScreenRect(Rect r)
        {
            Vector2[] corners = new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax) }
                .Select(p => matrix.MultiplyPoint(p + origin)).ToArray();
            int left = (int)Math.Round(corners.Min(p => p.x));
            int top = (int)Math.Round(corners.Min(p => p.y));
            int right = (int)Math.Round(corners.Max(p => p.x));
            int bottom = (int)Math.Round(corners.Max(p => p.y));
            return "(" + left + "," + top + "," + (right - left) + "," + (bottom - top) + ")";
        }
    }
}
