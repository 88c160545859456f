/*
 * Flows children in list order and starts a new row or column when the next child would pass the
 * container's width or height. Gaps separate neighbouring children and the rows or columns
 * themselves. Each row is as tall as its tallest child, and each column is as wide as its widest
 * child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    [Serializable]
    public class GUILayoutTile : ALVITIA.Apex.ColdGUI.AGUILayout
    {
        [SerializeField]
        private ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation orientation;

        [SerializeField]
        private float horizontalGap;

        [SerializeField]
        private float verticalGap;

        /// <summary>
        /// Read-only in code; the value comes from the serialized field.
        /// </summary>
        public ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation Orientation
        {
            get
            {
                return this.orientation;
            }
        }

        public float HorizontalGap
        {
            get
            {
                return this.horizontalGap;
            }
            set
            {
                horizontalGap = value;
            }
        }

        public float VerticalGap
        {
            get
            {
                return this.verticalGap;
            }
            set
            {
                verticalGap = value;
            }
        }

        public override ALVITIA.Apex.ColdGUI.GUILayoutType Type
        {
            get
            {
                return ALVITIA.Apex.ColdGUI.GUILayoutType.GUILayoutTile;
            }
        }

        public override System.Collections.Generic.IList<UnityEngine.Vector2> GetChildOffsets(ALVITIA.Apex.ColdGUI.IGUIContainer container, System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> children)
        {
            // One offset per child in list order, as DrawChildren and GetContentSize expect.
            System.Collections.Generic.IList<Vector2> results = new System.Collections.Generic.List<Vector2>(children.Count);

            float x = 0;
            float rowLength = 0;
            float y = 0;
            float colLength = 0;

            ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation orientation = Orientation;

            switch (orientation)
            {
                case ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation.Rows:
                    Rect rect = container.GetComponentSize();
                    float containerWidth = rect.width;

                    foreach (ALVITIA.Apex.ColdGUI.IGUIComponent child in children)
                    {
                        // The x > 0 test keeps the first child of a row even when it is wider than
                        // the container, so it is not pushed onto a new row. With a container
                        // width of 100, child width 40 and gap 10, children go to x 0 and 50; the
                        // third would end at 140, so it wraps to y = tallest height + VerticalGap.
                        if (x > 0 && x + child.GetComponentSize().width > containerWidth)
                        {
                            // new row
                            x = 0;
                            // colLength holds the height of the tallest child in the current row.
                            y += colLength + VerticalGap;
                            colLength = 0;
                        }

                        results.Add(new Vector2(x, y));
                        // The gap is added after each child, so the next wrap test includes the
                        // trailing gap.
                        x += child.GetComponentSize().width + HorizontalGap;

                        if (child.GetComponentSize().height > colLength)
                        {
                            colLength = child.GetComponentSize().height;
                        }
                    }

                    break;
                case ALVITIA.Apex.ColdGUI.GUILayoutOrientation.LayoutOrientation.Columns:
                    Rect rect2 = container.GetComponentSize();
                    float containerHeight = rect2.height;

                    foreach (ALVITIA.Apex.ColdGUI.IGUIComponent child in children)
                    {
                        // Same as Rows with the axes swapped; rowLength holds the width of the
                        // widest child in the current column.
                        if (y > 0 && y + child.GetComponentSize().height > containerHeight)
                        {
                            // new column
                            y = 0;
                            x += rowLength + HorizontalGap;
                            rowLength = 0;
                        }

                        results.Add(new Vector2(x, y));
                        y += child.GetComponentSize().height + VerticalGap;

                        if (child.GetComponentSize().width > rowLength)
                        {
                            rowLength = child.GetComponentSize().width;
                        }
                    }

                    break;
            }

            return results;
        }
    }
}
