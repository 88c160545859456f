/*
 * Checks how layouts place a container's children: each test fills a root or group with fixed-size
 * labels, draws one frame and compares the rects read with Scene.Rects against the expected
 * placement.
 */
using System.Reflection;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class LayoutTests
    {
        [Theory]
        [InlineData(GUILayoutType.GUILayoutBasic, "(0,0,40,20) (0,0,40,20) (0,0,40,20)")]
        [InlineData(GUILayoutType.GUILayoutHorizontal, "(0,0,40,20) (50,0,40,20) (100,0,40,20)")]
        [InlineData(GUILayoutType.GUILayoutVertical, "(0,0,40,20) (0,30,40,20) (0,60,40,20)")]
        public void LayoutPlacesTheChildrenWithItsGap(GUILayoutType type, string rects)
        {
            GUIRoot root = Scene.Root();
            root.LayoutType = type;
            // The gap is set only when the layout is an AGUILayoutAligned; the basic layout puts
            // every child at the origin. With 40x20 children and a gap of 10, horizontal gives
            // x=0, 50, 100 and vertical gives y=0, 30, 60.
            if (root.Layout is AGUILayoutAligned aligned)
            {
                aligned.Gap = 10;
            }
            for (int i = 0; i < 3; i++)
            {
                Scene.Add<GUILabel>(root, 40, 20);
            }

            Assert.Equal(rects, Scene.Rects(Scene.Frame(root)));
        }

        [Theory]
        [InlineData(GUILayoutOrientation.LayoutOrientation.Rows, "(0,0,40,20) (50,0,40,20) (0,25,40,20)")]
        [InlineData(GUILayoutOrientation.LayoutOrientation.Columns, "(0,0,40,20) (0,25,40,20) (50,0,40,20)")]
        public void TileWrapsOnTheContainersWidthOrHeight(GUILayoutOrientation.LayoutOrientation orientation, string rects)
        {
            GUIRoot root = Scene.Root();
            GUIGroup group = Scene.Add<GUIGroup>(root, 100, 50);
            group.LayoutType = GUILayoutType.GUILayoutTile;
            var tile = (GUILayoutTile)group.Layout;
            // What the engine's loader does with the serialized field.
            typeof(GUILayoutTile).GetField("orientation", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tile, orientation);
            tile.HorizontalGap = 10;
            tile.VerticalGap = 5;
            for (int i = 0; i < 3; i++)
            {
                Scene.Add<GUILabel>(group, 40, 20);
            }

            // Rows: two 40-wide labels fit the 100-wide group at x=0 and 50, and the third would
            // end at 140, so it wraps to y=20+5=25. Columns: two fit the 50-high group at y=0 and
            // 25, and the third wraps to x=40+10=50.
            Assert.Equal(rects, Scene.Rects(Scene.Frame(root)));
        }

        [Fact]
        public void SwitchedLayoutDestroysTheOldOneAtTheNextDraw()
        {
            GUIRoot root = Scene.Root();
            AGUILayout basic = (AGUILayout)root.Layout;

            root.LayoutType = GUILayoutType.GUILayoutVertical;
            // Switching the type leaves the old layout component alive until the next draw, which
            // destroys it and leaves the vertical layout on the object.
            Assert.True(basic);

            Scene.Frame(root);
            Assert.False(basic);
            Assert.IsType<GUILayoutVertical>(root.GetComponent<AGUILayout>());
        }

        [Fact]
        public void OverflowingContainerScrollsWithTheWheelAndSkipsChildrenOutOfView()
        {
            GUIRoot root = Scene.Root();
            root.LayoutType = GUILayoutType.GUILayoutVertical;
            Scene.Add<GUILabel>(root, 100, 50).Text = "above";
            GUIGroup box = Scene.Add<GUIGroup>(root, 100, 50);
            box.gameObject.AddComponent<GUILayoutVertical>();
            for (int i = 1; i <= 4; i++)
            {
                Scene.Add<GUILabel>(box).Text = i.ToString();
            }
            Assert.Equal("above 1 2 3", Scene.Texts(Scene.Frame(root)));

            // The wheel scrolls only the container under the pointer. y=25 is over the top label,
            // so the box stays at 0; y=75 is over the box and scrolls it by 30. Its labels move up
            // by 30, so label 1 (now 20..40) leaves the view and labels 2 to 4 land at 40, 60 and
            // 80.
            Scene.Frame(root, EventType.ScrollWheel, 50, 25, wheel: 30);
            Assert.Equal(0f, box.ScrollOffset().y);
            Scene.Frame(root, EventType.ScrollWheel, 50, 75, wheel: 30);

            var lines = Scene.Frame(root);
            Assert.Equal("above 2 3 4", Scene.Texts(lines));
            Assert.Equal("(0,0,100,50) (0,40,100,20) (0,60,100,20) (0,80,100,20)", Scene.Rects(lines));

            // A child that is larger than its container on every side still overlaps the view, so
            // it is drawn.
            GUIGroup frame = Scene.Add<GUIGroup>(root, 100, 50);
            GUILabel cover = Scene.Add<GUILabel>(frame, 120, 70);
            cover.TranslateX = cover.TranslateY = -10;
            cover.Text = "cover";
            Assert.Contains("cover", Scene.Texts(Scene.Frame(root)));
        }
    }
}
