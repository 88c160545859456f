/*
 * Checks how a component's rect is derived from its translation, size, relative flags, pivot,
 * scale and rotation, and how relative values are converted when the component is enabled again.
 */
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class PlacementTests
    {
        [Fact]
        public void ComponentIsPlacedByTranslationSizePivotScaleAndRotation()
        {
            GUIRoot root = Scene.Root(400, 300);
            GUILabel label = Scene.Add<GUILabel>(root);
            label.RelativeWidth = true;
            label.Width = 0.5f;
            label.TranslateX = 10;
            label.TranslateY = 20;
            // The relative width is a fraction of the 400-wide root: 0.5*400=200.
            Assert.Equal("(10,20,200,20)", Scene.Rects(Scene.Frame(root)));

            label.PivotPoint = new Vector2(0.5f, 0.5f);
            label.Rotation = 90;
            // With a centre pivot, the 200x20 rect is placed with its centre on (10,20), at
            // (-90,10). Turning it 90 degrees about that point gives (0,-80,20,200).
            Assert.Equal("(0,-80,20,200)", Scene.Rects(Scene.Frame(root)));

            label.Rotation = 0;
            label.ScaleY = 2;
            Assert.Equal("(-90,0,200,80)", Scene.Rects(Scene.Frame(root)));

            GUILabel loose = new GameObject().AddComponent<GUILabel>();
            loose.RelativeX = loose.RelativeWidth = true;
            loose.TranslateX = 0.25f;
            loose.Width = 0.5f;
            // With no container, the relative values resolve against the 400x300 screen:
            // 0.25*400=100 and 0.5*400=200.
            Assert.Equal(new Rect(100, 0, 200, 0), loose.GetComponentSize());

            GUIGroup outer = Scene.Add<GUIGroup>(root);
            outer.Rotation = 10;
            GUIGroup inner = Scene.Add<GUIGroup>(outer);
            inner.Rotation = 20;
            GUILabel turned = Scene.Add<GUILabel>(inner);
            turned.Rotation = 30;
            // Rotations add up through the ancestors: 10+20+30=60.
            Assert.Equal(60f, turned.CumulativeRotation());
        }

        [Fact]
        public void FlippedRelativeFlagsAreConvertedAtTheNextEnableSoTheComponentStays()
        {
            GUIRoot root = Scene.Root(400, 300);
            GUIGroup group = Scene.Add<GUIGroup>(root, 200, 100);
            GUILabel label = Scene.Add<GUILabel>(group, 50, 20);
            label.TranslateX = 100;
            label.TranslateY = 50;
            var drawn = Scene.Frame(root);

            label.RelativeX = label.RelativeY = label.RelativeWidth = label.RelativeHeight = true;
            label.enabled = false;
            label.enabled = true;
            // Inside the 200x100 group, 100/200, 50/100, 50/200 and 20/100 give these fractions,
            // so the drawn rect does not move. The conversion happens only when the component is
            // enabled again.
            Assert.Equal(new[] { 0.5f, 0.5f, 0.25f, 0.2f }, new[] { label.TranslateX, label.TranslateY, label.Width, label.Height });
            Assert.Equal(drawn, Scene.Frame(root));

            label.RelativeX = label.RelativeY = label.RelativeWidth = label.RelativeHeight = false;
            label.enabled = false;
            label.enabled = true;
            Assert.Equal(drawn, Scene.Frame(root));

            root.RelativeWidth = true;
            root.enabled = false;
            root.enabled = true;
            // The root has no container, so its 400-pixel width becomes 400/400 of the screen.
            Assert.Equal(1f, root.Width);
        }
    }
}
