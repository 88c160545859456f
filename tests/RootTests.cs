/*
 * Checks how the root fits its tree to the screen on each frame under several scale modes, fills
 * the spare screen with border bars, reports the pointer, moves keyboard focus and draws in the
 * editor.
 */
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class RootTests
    {
        [Theory]
        [InlineData(ColdGUIScaleMode.NoScale, false, "(210,85,400,300)")]
        [InlineData(ColdGUIScaleMode.StretchToFill, false, "(20,15,800,450)")]
        [InlineData(ColdGUIScaleMode.ScaleToFit, false, "(115,15,600,450)")]
        [InlineData(ColdGUIScaleMode.ScaleAndCrop, false, "(20,-55,800,600)")]
        [InlineData(ColdGUIScaleMode.NoScale, true, "(10,10,400,300)")]
        public void RootFitsTheTreeToTheScreenEveryFrame(ColdGUIScaleMode mode, bool fullScreen, string rect)
        {
            GUIRoot root = Scene.Root(400, 300, mode);
            root.UsingFullScreen = fullScreen;
            root.TranslateX = 10;
            root.TranslateY = 10;
            Scene.Add<GUILabel>(root, 400, 300).Text = "fit";
            Screen.SetResolution(800, 450, false);

            // On an 800x450 screen, NoScale centres the root at (800-400)/2+10=210 and
            // (450-300)/2+10=85. StretchToFill scales x by 2 and y by 1.5. ScaleToFit uses 1.5 on
            // both axes and puts x at 100+15. ScaleAndCrop uses 2 and puts y at -75+20. Full
            // screen skips the centring.
            Scene.Frame(root);

            Assert.Equal(new[] { "Label \"fit\" " + rect + " label" }, Scene.Frame(root));
        }

        [Theory]
        [InlineData(ColdGUIScaleMode.ScaleToFit, 400, 300, 800, 450, "(0,0,100,450) (700,0,100,450)")]
        [InlineData(ColdGUIScaleMode.ScaleToFit, 1600, 600, 800, 450, "(0,0,800,75) (0,375,800,75)")]
        [InlineData(ColdGUIScaleMode.NoScale, 800, 600, 1000, 600, "(0,0,100,600) (0,0,0,0) (900,0,100,600) (0,0,0,0)")]
        [InlineData(ColdGUIScaleMode.NoScale, 800, 600, 800, 700, "(0,0,0,0) (0,0,800,50) (0,0,0,0) (0,650,800,50)")]
        public void BordersFillTheSpareScreen(ColdGUIScaleMode mode, int width, int height, int screenWidth, int screenHeight, string rects)
        {
            GUIRoot root = Scene.Root(width, height, mode);
            root.DrawBorders = true;
            root.BorderColor = new Color(1, 0, 0, 1);
            Screen.SetResolution(screenWidth, screenHeight, false);

            // Bars fill the space left after scaling: 400x300 at 1.5 leaves 100 on each side, and
            // 1600x600 at 0.5 leaves 75 above and below. Under NoScale four bars are drawn as
            // left, top, right and bottom, with empty rects for the unused pair.
            var lines = Scene.Frame(root);

            Assert.Equal(rects, Scene.Rects(lines));
            Assert.All(lines, line => Assert.StartsWith("Texture 1x1 1,0,0,1 ", line));
        }

        [Fact]
        public void MouseOverReportsThePointerLessTheCentringOffset()
        {
            GUIRoot root = Scene.Root(400, 300, ColdGUIScaleMode.ScaleToFit);
            GUILabel label = Scene.Add<GUILabel>(root, 400, 20);
            label.TranslateY = 40;
            Screen.SetResolution(800, 600, false);
            IGUIComponent sender = null;
            Vector2 position = Vector2.zero;
            root.MouseOverDelegate += (s, p) => { sender = s; position = p; };

            // ScaleToFit doubles 400x300 to fill 800x600 exactly, so the pointer at (200,100) is
            // reported as (100,50). That point lies on the label at y 40..60, which is recorded in
            // mouseOverEventSender, while the delegate's sender is the root.
            Scene.Frame(root, EventType.MouseMove, 200, 100);

            Assert.Same(root, sender);
            Assert.Same(label, root.mouseOverEventSender);
            Assert.Equal(new Vector2(100, 50), position);
        }

        [Fact]
        public void SetFocusGivesTheKeyboardToTheComponentWithThatId()
        {
            GUIRoot root = Scene.Root();
            GUITextField other = Scene.Add<GUITextField>(root);
            GUITextField named = Scene.Add<GUITextField>(root);
            named.Id = "name";
            named.TranslateY = 30;

            root.SetFocus("name");
            // One frame passes after SetFocus before the key is sent, and only the field with that
            // id receives it.
            Scene.Frame(root);
            Scene.Frame(root, EventType.KeyDown, character: 'x');

            Assert.Equal("x", named.Text);
            Assert.Equal("", other.Text);
        }

        [Fact]
        public void EditorDrawDrawsTheChildren()
        {
            GUIRoot root = Scene.Root();
            Scene.Add<GUILabel>(root).Text = "edit";
            Event.current = new Event { type = EventType.Repaint };
            GUI.DrawnLines.Clear();

            // EditorDraw draws the children directly, without an OnGUI message.
            root.EditorDraw();

            Assert.Equal(new[] { "Label \"edit\" (0,0,100,20) label" }, GUI.DrawnLines);
        }
    }
}
