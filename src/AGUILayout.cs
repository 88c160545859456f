/*
 * Base class for the layout components that place a container's children. Subclasses supply only
 * GetChildOffsets, which returns one offset per child in list order; DrawChildren and
 * GetContentSize both index that list by child position. DrawChildren skips hidden children and
 * children outside the container. For each remaining child it scales and rotates GUI.matrix around
 * the child's pivot, sets GUI.enabled, draws the child and records the first child under the mouse
 * in the root. GetContentSize combines the offset child rects into the content rect that the
 * container uses for scrolling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    public abstract class AGUILayout : UnityEngine.MonoBehaviour, ALVITIA.Apex.ColdGUI.IGUILayout
    {
        public abstract ALVITIA.Apex.ColdGUI.GUILayoutType Type { get; }

        public abstract System.Collections.Generic.IList<UnityEngine.Vector2> GetChildOffsets(ALVITIA.Apex.ColdGUI.IGUIContainer container, System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> children);

        public void DrawChildren(ALVITIA.Apex.ColdGUI.IGUIContainer container, System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> children, UnityEngine.Vector2 cumulativeOffset)
        {
            // The visible area is the container's size placed at the incoming offset plus the
            // scroll position, and it is used for culling.
            Rect containerSize = container.GetComponentSize();
            containerSize.x = cumulativeOffset.x + container.ScrollOffset().x;
            containerSize.y = cumulativeOffset.y + container.ScrollOffset().y;

            // The starting GUI state is saved so one child's matrix and enabled flag do not carry
            // over to later siblings.
            Matrix4x4 initialMatrix = GUI.matrix;
            bool initialEnabled = GUI.enabled;

            // The list needs at least children.Count entries, because childOffsets[i] is read for
            // children[i].
            System.Collections.Generic.IList<UnityEngine.Vector2> childOffsets = GetChildOffsets(container, children);

            for (int i = 0; i < children.Count; i++)
            {
                bool rendered = false;

                ALVITIA.Apex.ColdGUI.IGUIComponent child = children[i];
                if (child.AbsoluteVisible())
                {
                    // The child's own rect is relative, so the layout offset and the container
                    // offset are added. With offset (10,50) and a child rect x of 5, the child is
                    // drawn at x 15.
                    UnityEngine.Vector2 offset = childOffsets[i] + cumulativeOffset;
                    Rect childSize = child.GetComponentSize();

                    UnityEngine.Vector2 pivotOffset = offset;
                    // The pivot in drawing space is the offset plus the child's position plus its
                    // pivot. Offset (10,50), position (5,0) and pivot (20,10) give (35,60).
                    pivotOffset += new Vector2(childSize.x + child.AbsolutePivotPoint().x, childSize.y + child.AbsolutePivotPoint().y);

                    childSize.x += offset.x;
                    childSize.y += offset.y;

                    // Children of a root are never culled; other children are drawn only when
                    // their rect meets the visible area.
                    if (container is ALVITIA.Apex.ColdGUI.IGUIRoot || Intersects(containerSize, childSize))
                    {
                        // A scale of 0 or 1 leaves the matrix alone. The rendered flag records
                        // that the matrix changed and must be restored after this child.
                        if((child.ScaleX != 0 && child.ScaleX != 1) || (child.ScaleY != 0 && child.ScaleY != 1))
                        {
                            rendered = true;
                            GUIUtility.ScaleAroundPivot(new Vector2(child.ScaleX, child.ScaleY), pivotOffset);
                        }

                        if(child.Rotation != 0)
                        {
                            rendered = true;
                            GUIUtility.RotateAroundPivot(child.Rotation, pivotOffset);
                        }
                        
                        GUI.enabled = child.AbsoluteEnabled();
                        
                        if(!string.IsNullOrEmpty(child.Id))
                        {
                            // Naming the next control lets IMGUI focus calls find this child by
                            // its Id.
                            GUI.SetNextControlName(child.Id);
                        }
                        
                        child.Draw(offset);

                        GUIRoot root = container.Root as GUIRoot;

                        // The root keeps the first child drawn whose rect contains the mouse. It
                        // is set only while it is still null, and only when the mouse is also
                        // inside the container's visible area or the container is the root.
                        if(root.mouseOverEventSender == null && childSize.Contains(Event.current.mousePosition))
                        {
                            if(containerSize.Contains(Event.current.mousePosition) || container is ALVITIA.Apex.ColdGUI.IGUIRoot)
                            {
                                root.mouseOverEventSender = child;
                            }
                        }
                    }
                }
                // The enabled flag is restored after every child, whether or not it was drawn.
                GUI.enabled = initialEnabled;

                if(rendered)
                {
                    // The matrix is restored only when this child changed it.
                    GUI.matrix = initialMatrix;
                }
            }
        }

        /// <summary>
        /// True when any corner of the child rect lies inside the container rect, or when the two
        /// rects overlap, as for a child that covers the whole container.
        /// </summary>
        private bool Intersects(Rect containerSize, Rect childSize)
        {
            Vector2 topLeft = new Vector2(childSize.xMin, childSize.yMin);
            Vector2 topRight = new Vector2(childSize.xMax, childSize.yMin);
            Vector2 bottomRight = new Vector2(childSize.xMax, childSize.yMax);
            Vector2 bottomLeft = new Vector2(childSize.xMin, childSize.yMax);

            return (containerSize.Contains(topLeft) || containerSize.Contains(topRight) || containerSize.Contains(bottomRight) || containerSize.Contains(bottomLeft) || containerSize.Overlaps(childSize));
        }

        public Rect GetContentSize(ALVITIA.Apex.ColdGUI.IGUIContainer container, System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> children)
        {
            // Starting from an empty rect at the origin means the result always includes (0,0) in
            // child space. For example, children spanning x 0..100 and 120..250 give xMin 0 and
            // xMax 250.
            Rect contentSize = new Rect();

            System.Collections.Generic.IList<UnityEngine.Vector2> childOffsets = GetChildOffsets(container, children);

            for (int i = 0; i < children.Count; i++)
            {
                ALVITIA.Apex.ColdGUI.IGUIComponent child = children[i];
                UnityEngine.Vector2 offset = childOffsets[i];

                Rect childSize = child.GetComponentSize();

                childSize.x += offset.x;
                childSize.y += offset.y;

                if (childSize.xMax > contentSize.xMax)
                {
                    contentSize.xMax = childSize.xMax;
                }

                if (childSize.yMax > contentSize.yMax)
                {
                    contentSize.yMax = childSize.yMax;
                }

                if (childSize.xMin < contentSize.xMin)
                {
                    contentSize.xMin = childSize.xMin;
                }

                if (childSize.yMin < contentSize.yMin)
                {
                    contentSize.yMin = childSize.yMin;
                }
            }

            Rect containerSize = container.GetComponentSize();

            // The rect is shifted by the container's position so it lines up with
            // GetComponentSize, which Draw compares against and passes to BeginScrollView.
            contentSize.x += containerSize.x;
            contentSize.y += containerSize.y;

            return contentSize;
        }
    }
}
