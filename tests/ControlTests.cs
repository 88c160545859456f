/*
 * Exercises each control type in a single root: a component is built with Scene.Add, one OnGUI
 * pass is run with Scene.Frame for a given event, and the test checks either the lines that pass
 * drew or the delegates the control raised. A drawn line holds the kind, the quoted text, the rect
 * (x,y,w,h) and the style names, so a change of style or rect shows in the string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class ControlTests
    {
        [Fact]
        public void SkinAndStyleComeFromTheComponentItsParentsOrTheDefaults()
        {
            // The root has no skin of its own, so it reports GUI.skin. The label has none either
            // and takes the skin set on its group, and with no custom style name its style is that
            // skin's label style.
            GUIRoot root = Scene.Root();
            GUIGroup group = Scene.Add<GUIGroup>(root);
            var skin = new GUISkin { customStyles = new[] { new GUIStyle { name = "fancy" }, new GUIStyle { name = "plain" } } };
            group.Skin = skin;
            GUILabel label = Scene.Add<GUILabel>(group);
            Assert.Same(GUI.skin, root.Skin);
            Assert.Same(skin, label.Skin);
            Assert.Same(skin.label, label.Style);

            // A custom style name is looked up among the skin's custom styles either by name or as
            // "Element N" by index, so "Element 1" picks the second entry. A name that matches
            // neither falls back to the default style.
            label.CustomStyleName = "fancy";
            Assert.Same(skin.customStyles[0], label.Style);
            label.CustomStyleName = "Element 1";
            Assert.Same(skin.customStyles[1], label.Style);
            label.CustomStyleName = "unknown";
            Assert.Same(skin.label, label.Style);
        }

        [Fact]
        public void LabelDrawsItsText()
        {
            GUIRoot root = Scene.Root();
            Scene.Add<GUILabel>(root).Text = "Hello";

            Assert.Equal(new[] { "Label \"Hello\" (0,0,100,20) label" }, Scene.Frame(root));
        }

        [Fact]
        public void ImageDrawsItsSourceOverItsRect()
        {
            GUIRoot root = Scene.Root();
            // With no source assigned, the image draws nothing.
            GUIImage image = Scene.Add<GUIImage>(root, 50, 40);
            Assert.Empty(Scene.Frame(root));

            var texture = new Texture2D(2, 2);
            texture.SetPixel(0, 0, new Color(0, 1, 0, 1));
            texture.Apply();
            image.Source = texture;

            Assert.Equal(new[] { "Texture 2x2 0,1,0,1 (0,0,50,40)" }, Scene.Frame(root));
        }

        [Fact]
        public void ButtonClickRaisesButtonDelegateWithTheButton()
        {
            GUIRoot root = Scene.Root();
            GUIButton button = Scene.Add<GUIButton>(root);
            IGUIComponent sender = null;
            button.ButtonDelegate += s => sender = s;

            // The button is 100 wide at the origin, so x=150 misses it and no delegate fires. x=50
            // is inside it and passes the button itself as the sender.
            Scene.Frame(root, EventType.MouseDown, 150, 10);
            Assert.Null(sender);

            Scene.Frame(root, EventType.MouseDown, 50, 10);
            Assert.Same(button, sender);
        }

        [Fact]
        public void CheckBoxClickFlipsSelectedAndRaisesToggleDelegate()
        {
            GUIRoot root = Scene.Root();
            GUICheckBox checkBox = Scene.Add<GUICheckBox>(root);
            var states = new List<bool>();
            checkBox.ToggleDelegate += (sender, selected) => states.Add(selected);

            // Each click flips Selected and reports the new state, so two clicks give true and
            // then false.
            Scene.Frame(root, EventType.MouseDown, 10, 10);
            Assert.True(checkBox.Selected);
            Scene.Frame(root, EventType.MouseDown, 10, 10);

            Assert.False(checkBox.Selected);
            Assert.Equal(new[] { true, false }, states);
        }

        [Fact]
        public void SliderTakesTheValueUnderThePointerAndItsThumbStyleByName()
        {
            GUIRoot root = Scene.Root();
            GUISlider slider = Scene.Add<GUISlider>(root);
            slider.MinValue = 10;
            slider.MaxValue = 20;
            slider.CustomThumbStyleName = "label";
            var values = new List<float>();
            slider.SliderDelegate += (sender, value) => values.Add(value);

            // The pointer's fraction of the 100-wide slider maps linearly onto MinValue..MaxValue:
            // x=25 gives 10+0.25*10=12.5, and the drag to x=75 gives 17.5. The drawn line ends
            // with the thumb style named by CustomThumbStyleName.
            Scene.Frame(root, EventType.MouseDown, 25, 10);
            Scene.Frame(root, EventType.MouseDrag, 75, 10);

            Assert.Equal(new[] { 12.5f, 17.5f }, values);
            Assert.Equal(17.5f, slider.Value);
            Assert.Equal(new[] { "HorizontalSlider 17.5 (0,0,100,20) horizontalslider label" }, Scene.Frame(root));
        }

        [Fact]
        public void TextFieldTakesTypingUpToMaxCharsAndCanHideIt()
        {
            GUIRoot root = Scene.Root();
            GUITextField field = Scene.Add<GUITextField>(root);
            field.MaxChars = 2;
            var inputs = new List<string>();
            field.InputDelegate += (sender, text) => inputs.Add(text);

            // A click gives the field keyboard focus before typing. With MaxChars 2 the third
            // character is dropped, and InputDelegate fires once per accepted character with the
            // whole text so far.
            Scene.Frame(root, EventType.MouseDown, 10, 10);
            foreach (char c in "abc")
            {
                Scene.Frame(root, EventType.KeyDown, character: c);
            }
            Assert.Equal("ab", field.Text);
            Assert.Equal(new[] { "a", "ab" }, inputs);

            // What the engine's loader does with the serialized field.
            typeof(GUITextField).GetField("displayAsPassword", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(field, true);
            // With displayAsPassword set, the field draws as a password field with one asterisk
            // per character.
            Assert.Equal(new[] { "PasswordField \"**\" (0,0,100,20) textfield" }, Scene.Frame(root));
        }

        [Fact]
        public void SelectionGridSelectsTheClickedItemAloneAndDrawsItsChildren()
        {
            GUIRoot root = Scene.Root();
            GUISelectionGrid grid = Scene.Add<GUISelectionGrid>(root, 300, 50);
            grid.gameObject.AddComponent<GUILayoutHorizontal>();
            // Item sizes are fractions of the 300x50 grid, so each item is 90x50 and the
            // horizontal layout puts them at x=0, 90 and 180. The first item added starts
            // selected.
            grid.GridItemDefaultWidth = 0.3f;
            grid.GridItemDefaultHeight = 1;
            IGUIGridItem[] items = { grid.AddGridItem(), grid.AddGridItem(), grid.AddGridItem() };
            Assert.Equal(new[] { true, false, false }, items.Select(i => i.Selected));
            Scene.Add<GUILabel>((Component)items[1], 50, 20).Text = "inside";
            IGUIComponent selected = null;
            grid.SelectedDelegate += sender => selected = sender;

            // x=100 falls in the second item (90..180), which becomes the only selected one, and
            // the label inside it is drawn offset by that item's x of 90.
            Scene.Frame(root, EventType.MouseDown, 100, 10);

            Assert.Same(items[1], selected);
            Assert.Equal(new[] { false, true, false }, items.Select(i => i.Selected));
            Assert.Contains("Label \"inside\" (90,0,50,20) label", Scene.Frame(root));
        }
    }
}
