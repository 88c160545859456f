/*
 * Builds a small form under a GUIRoot and then drives it from standard input. BuildScreen puts the
 * root and its child components on GameObjects and hooks each component's delegate to print a line
 * to standard output. Main then reads lines until input ends. Feed turns each line into one or
 * more synthetic Events, and Send passes each Event to the root as an OnGUI message. After every
 * accepted line, a Repaint event prints what GUI.DrawnLines collected. BuildScreen must run first,
 * because root and pointer are shared by every later call.
 */
using System;
using System.Globalization;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI.Example
{
    /// <summary>
    /// The engine's part: builds a screen of components as a scene is loaded, then turns each line
    /// of standard input into an event sent to the root, followed by a repaint.
    /// </summary>
    public static class Program
    {
        private static GUIRoot root;
        /// <summary>
        /// The last position sent, which starts at zero. Key, wheel and repaint events reuse it
        /// because their input lines carry no coordinates.
        /// </summary>
        private static Vector2 pointer;

        public static void Main()
        {
            Screen.SetResolution(800, 600, false);
            BuildScreen();
            // Prints the starting screen before any input is read.
            Repaint();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // A line that cannot be read goes to standard error and gets no repaint, so the
                // drawn output only follows accepted lines.
                if (!Feed(line.Trim()))
                {
                    Console.Error.WriteLine("cannot read: " + line);
                    continue;
                }
                Repaint();
            }
        }

        private static void BuildScreen()
        {
            root = new GameObject("Root").AddComponent<GUIRoot>();
            root.Width = 400;
            root.Height = 300;
            root.GUIScaleMode = ColdGUIScaleMode.ScaleToFit;
            root.DrawBorders = true;
            root.gameObject.AddComponent<GUILayoutVertical>().Gap = 10;
            // The handler reads root.mouseOverEventSender when the event fires, not when the
            // handler is subscribed.
            root.MouseOverDelegate += (sender, position) => Console.WriteLine("MouseOverDelegate " + NameOf(sender) + " "
                + Number(position.x) + "," + Number(position.y) + " over " + NameOf(root.mouseOverEventSender));

            Add<GUILabel>("Label", 300, 20).Text = "Who are you?";

            GUITextField field = Add<GUITextField>("Name", 300, 20);
            field.Id = "name";
            field.InputDelegate += (sender, text) => Console.WriteLine("InputDelegate " + NameOf(sender) + " " + text);

            GUICheckBox checkBox = Add<GUICheckBox>("Agree", 300, 20);
            checkBox.Label = "I agree";
            checkBox.ToggleDelegate += (sender, selected) => Console.WriteLine("ToggleDelegate " + NameOf(sender) + " " + selected);

            GUISlider slider = Add<GUISlider>("Slider", 300, 20);
            slider.MinValue = 0;
            slider.MaxValue = 10;
            slider.SliderDelegate += (sender, value) => Console.WriteLine("SliderDelegate " + NameOf(sender) + " " + Number(value));

            GUIButton button = Add<GUIButton>("Button", 100, 30);
            button.Label = "Send";
            button.ButtonDelegate += sender => Console.WriteLine("ButtonDelegate " + NameOf(sender));

            GUISelectionGrid grid = Add<GUISelectionGrid>("Grid", 300, 40);
            grid.gameObject.AddComponent<GUILayoutHorizontal>();
            grid.GridItemDefaultWidth = 0.3f;
            grid.GridItemDefaultHeight = 1f;
            // The sender is cast to IGUIGridItem, so a sender that is not one throws
            // InvalidCastException.
            grid.SelectedDelegate += sender => Console.WriteLine("SelectedDelegate " + NameOf(sender) + " " + ((IGUIGridItem)sender).Selected);
            for (int i = 0; i < 3; i++)
            {
                grid.AddGridItem();
            }
        }

        /// <summary>A GameObject placed under the root's transform, then the component added to it.</summary>
        private static T Add<T>(string name, float width, float height) where T : AGUIComponent
        {
            var gameObject = new GameObject(name);
            // The parent is set before AddComponent, so the component is already under the root
            // when the stub's AddComponent runs its OnEnable. Width and Height are set only after
            // that.
            gameObject.transform.parent = root.transform;
            T component = gameObject.AddComponent<T>();
            component.Width = width;
            component.Height = height;
            return component;
        }

        /// <summary>Sends the line's event to the root; false for a line that cannot be read.</summary>
        private static bool Feed(string line)
        {
            // The first word is the command and the rest is its argument. For example, "click 120
            // 45" gives argument "120 45", numbers [120, 45] and point true.
            string[] words = line.Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            // A word that does not parse becomes NaN, so the guards reject the line instead of
            // throwing. For example, "click 1 x" gives [1, NaN], point is false, and the line
            // falls to default.
            float[] numbers = Array.ConvertAll(argument.Split(' ', StringSplitOptions.RemoveEmptyEntries),
                w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN);
            bool point = numbers.Length == 2 && !float.IsNaN(numbers[0]) && !float.IsNaN(numbers[1]);

            switch (words[0])
            {
                case "click" when point:
                    Send(EventType.MouseDown, new Vector2(numbers[0], numbers[1]));
                    return true;
                case "drag" when point:
                    Send(EventType.MouseDrag, new Vector2(numbers[0], numbers[1]));
                    return true;
                case "move" when point:
                    Send(EventType.MouseMove, new Vector2(numbers[0], numbers[1]));
                    return true;
                case "type" when argument.Length > 0:
                    // Each character, inner spaces included, becomes its own KeyDown at the last
                    // pointer position. "type a b" sends 'a', ' ' and 'b'.
                    foreach (char c in argument)
                    {
                        Send(EventType.KeyDown, pointer, c);
                    }
                    return true;
                case "wheel" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                    // Only the vertical delta is set.
                    Send(EventType.ScrollWheel, pointer, '\0', new Vector2(0, numbers[0]));
                    return true;
                case "screen" when point:
                    // The casts drop the fraction, so "screen 640.9 480" sets 640x480.
                    Screen.SetResolution((int)numbers[0], (int)numbers[1], false);
                    return true;
                default:
                    return false;
            }
        }

        private static void Send(EventType type, Vector2 position, char character = '\0', Vector2 delta = default(Vector2))
        {
            // Every send moves the pointer, Repaint included, though Repaint passes the pointer
            // back in.
            pointer = position;
            // A fresh Event for each send keeps one event's Use() from carrying over to the next.
            // The position is given in screen pixels.
            Event.current = new Event { type = type, mousePosition = position, character = character, delta = delta };
            root.SendMessage("OnGUI");
        }

        /// <summary>Repaints the screen and prints what the stand-in drew.</summary>
        private static void Repaint()
        {
            // The stub's GUI only records lines on a Repaint event. Clearing the list afterwards
            // makes the next repaint start empty.
            Send(EventType.Repaint, pointer);
            foreach (string drawn in GUI.DrawnLines)
            {
                Console.WriteLine("  " + drawn);
            }
            GUI.DrawnLines.Clear();
        }

        private static string NameOf(IGUIComponent component)
        {
            // A null component prints "nothing". Otherwise the component is cast to Component to
            // reach its GameObject's name.
            return component == null ? "nothing" : ((Component)component).gameObject.name;
        }

        private static string Number(float value)
        {
            // Prints up to two decimals in the invariant culture: 2.5 gives "2.5", 3.14159 gives
            // "3.14" and 10 gives "10".
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
