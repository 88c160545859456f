/*
 * Checks how components join and leave the tree. A component registers with the container on its
 * parent object when enabled and leaves it when disabled or destroyed. Children draw in Order,
 * hidden or disabled ancestors hide or disable their descendants, and a container can create a new
 * child by type name.
 */
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class TreeTests
    {
        [Fact]
        public void ComponentJoinsTheContainerOnItsParentAndLeavesWhenDisabledOrDestroyed()
        {
            GUIRoot root = Scene.Root();
            GUIGroup group = Scene.Add<GUIGroup>(root);
            GUILabel label = Scene.Add<GUILabel>(group);
            Assert.Same(group, label.Parent);
            Assert.Same(root, label.Root);
            Assert.Equal(new IGUIComponent[] { label }, group.Children);

            label.enabled = false;
            // Disabling removes the label from its container's children and clears its Parent;
            // enabling adds it back.
            Assert.Empty(group.Children);
            Assert.Null(label.Parent);

            label.enabled = true;
            Assert.Equal(new IGUIComponent[] { label }, group.Children);

            Object.Destroy(label.gameObject);
            Assert.Empty(group.Children);

            // A parent object that has no container leaves Parent null.
            GUILabel loose = Scene.Add<GUILabel>(new GameObject("Plain").transform);
            Assert.Null(loose.Parent);
        }

        [Fact]
        public void ReenabledContainerRegistersItsChildrenAgain()
        {
            GUIRoot root = Scene.Root();
            GUIGroup group = Scene.Add<GUIGroup>(root);
            GUILabel label = Scene.Add<GUILabel>(group);

            // Disabling a container empties its own child list too, and enabling it registers the
            // children under it again.
            group.enabled = false;
            Assert.Empty(root.Children);
            Assert.Empty(group.Children);

            group.enabled = true;
            Assert.Equal(new IGUIComponent[] { group }, root.Children);
            Assert.Same(group, label.Parent);
        }

        [Fact]
        public void ChildrenAreDrawnInAscendingOrder()
        {
            GUIRoot root = Scene.Root();
            foreach (int order in new[] { 2, 0, 1 })
            {
                GUILabel label = Scene.Add<GUILabel>(root);
                label.Order = order;
                label.Text = order.ToString();
            }

            // Drawing follows ascending Order, not the order in which the labels were added.
            Assert.Equal("0 1 2", Scene.Texts(Scene.Frame(root)));
        }

        [Fact]
        public void HiddenOrDisabledAncestorsHideOrDisableTheirDescendants()
        {
            GUIRoot root = Scene.Root();
            GUIGroup outer = Scene.Add<GUIGroup>(root, 400, 300);
            GUIGroup inner = Scene.Add<GUIGroup>(outer, 400, 300);
            GUIButton button = Scene.Add<GUIButton>(inner);
            int clicks = 0;
            button.ButtonDelegate += sender => clicks++;

            // Enabled and Visible on an ancestor govern the whole subtree. With outer disabled the
            // button ignores the click, and with outer hidden nothing is drawn.
            outer.Enabled = false;
            Scene.Frame(root, EventType.MouseDown, 10, 10);
            Assert.False(button.AbsoluteEnabled());
            Assert.Equal(0, clicks);

            outer.Enabled = true;
            outer.Visible = false;
            Assert.False(button.AbsoluteVisible());
            Assert.Empty(Scene.Frame(root));

            outer.Visible = true;
            Assert.Single(Scene.Frame(root));
            Scene.Frame(root, EventType.MouseDown, 10, 10);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void DisabledChildLeavesTheNextSiblingEnabled()
        {
            GUIRoot root = Scene.Root();
            Scene.Add<GUIButton>(root).Enabled = false;
            GUIButton second = Scene.Add<GUIButton>(root);
            second.TranslateY = 30;
            int clicks = 0;
            second.ButtonDelegate += sender => clicks++;

            // The first button is disabled, and the click at y=40 lands on the second button
            // (30..50), which must still respond.
            Scene.Frame(root, EventType.MouseDown, 10, 40);

            Assert.Equal(1, clicks);
        }

        [Fact]
        public void NewChildComponentIsLastAndSizedFromTheContainer()
        {
            GUIRoot root = Scene.Root(400, 300);
            Scene.Add<GUILabel>(root);
            root.RelativeX = true;

            // The new child gets the next Order after the existing label and a size of 0.3 of the
            // 400x300 container (120x90). Its RelativeX is set as on the container but its
            // RelativeWidth is not, and it is named "GUILabel 1".
            IGUIComponent child = root.AddNewChildComponent("GUILabel");

            Assert.IsType<GUILabel>(child);
            Assert.Same(child, root.Children.Last());
            Assert.Equal(1, child.Order);
            Assert.Equal(120f, child.Width, 3);
            Assert.Equal(90f, child.Height, 3);
            Assert.True(child.RelativeX);
            Assert.False(child.RelativeWidth);
            Assert.Equal("GUILabel 1", ((Component)child).gameObject.name);
        }
    }
}
