/*
 * Keeps a list of child GUI components and draws them through a layout component on the same
 * GameObject. Children register themselves. Enabling a container first enables the component on
 * each direct child transform, which adds itself through AddChild, and then the container
 * registers with its own parent. Draw sorts children by Order only after the list has changed,
 * asks the layout for the content rect, opens a scroll view when the container is a root or its
 * content overflows, and passes the accumulated offset down to the layout. Changing LayoutType
 * swaps the layout component and leaves destroying the old one to the next Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    public abstract class AGUIContainer : ALVITIA.Apex.ColdGUI.AGUIComponent, ALVITIA.Apex.ColdGUI.IGUIContainer, ALVITIA.Apex.ColdGUI.IGUIComponent, System.IComparable
    {
        /// <summary>
        /// Filled and emptied by AddChild and RemoveChild, which children call from their own
        /// ControlledEnable and ControlledDisable; it is sorted by Order at the next Draw after any
        /// change.
        /// </summary>
        private System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> children = new System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent>();
        /// <summary>
        /// Starts true so the first Draw sorts the list, and is set on each real add or remove so
        /// Draw re-sorts only after a change.
        /// </summary>
        private bool childrenModified = true;

        /// <summary>
        /// Cached layout, resolved lazily by the Layout getter.
        /// </summary>
        private IGUILayout layout;

        /// <summary>
        /// Kept across frames because GUI.BeginScrollView returns the updated position on each
        /// Draw; layouts read it through ScrollOffset.
        /// </summary>
        protected UnityEngine.Vector2 scrollPosition = Vector2.zero;

        /// <summary>
        /// Layout component waiting for DestroyImmediate at the start of the next Draw.
        /// </summary>
        protected UnityEngine.Object toDestroy;

        public override void ControlledEnable()
        {
            // Only direct child transforms are visited; deeper levels are reached because child
            // containers repeat the same walk. Each child finds this container through its
            // transform parent and adds itself before this container registers upward and runs
            // UpdateValueChanges.
            foreach (Transform tf in this.transform)
            {
                ALVITIA.Apex.ColdGUI.AGUIComponent component = tf.GetComponent<AGUIComponent>();
                if(component != null)
                {
                    component.ControlledEnable();
                }
            }

            base.ControlledEnable();
        }

        public override void ControlledDisable()
        {
            // A copy is needed because each child's ControlledDisable calls RemoveChild on this
            // container, which would change Children while it is being enumerated.
            var childrenCopy = new System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent>(Children);

            foreach (ALVITIA.Apex.ColdGUI.IGUIComponent child in childrenCopy)
            {
                child.ControlledDisable();
            }

            base.ControlledDisable();
        }

        public ALVITIA.Apex.ColdGUI.IGUILayout Layout
        {
            get
            {
                // The first read looks for an existing AGUILayout on the same GameObject and
                // otherwise adds a GUILayoutBasic, so a container without a layout gets one on
                // demand.
                if (layout == null)
                {
                    layout = this.gameObject.GetComponent(typeof(ALVITIA.Apex.ColdGUI.AGUILayout)) as ALVITIA.Apex.ColdGUI.IGUILayout;
                    if (layout == null)
                    {
                        // default to basic layout if no layout exists
                        layout = this.gameObject.AddComponent<ALVITIA.Apex.ColdGUI.GUILayoutBasic>();
                    }
                }

                return layout;
            }
            set
            {
                // The value is cast to AGUILayout, so an IGUILayout of any other kind throws
                // InvalidCastException.
                layout = (ALVITIA.Apex.ColdGUI.AGUILayout)value;
            }
        }

        public ALVITIA.Apex.ColdGUI.GUILayoutType LayoutType
        {
            get
            {
                return Layout.Type;
            }
            set
            {
                // Setting the current type does nothing. Otherwise the old layout is dealt with
                // first and then a new layout component is added and cached.
                if (value.Equals(Layout.Type) == false)
                {
                    if (toDestroy != null)
                    {
                        // A layout set since the last Draw was never drawn, so it goes now.
                        UnityEngine.Object.Destroy((ALVITIA.Apex.ColdGUI.AGUILayout)layout);
                    }
                    else
                    {
                        // The first AGUILayout found on the GameObject is queued, and destroying
                        // it is left to the next Draw.
                        toDestroy = this.gameObject.GetComponent(typeof (ALVITIA.Apex.ColdGUI.AGUILayout));
                    }

                    // Any value other than Horizontal, Vertical or Tile gets a GUILayoutBasic.
                    switch (value)
                    {
                        case ALVITIA.Apex.ColdGUI.GUILayoutType.GUILayoutHorizontal:
                            layout = this.gameObject.AddComponent<ALVITIA.Apex.ColdGUI.GUILayoutHorizontal>();
                            break;
                        case ALVITIA.Apex.ColdGUI.GUILayoutType.GUILayoutVertical:
                            layout = this.gameObject.AddComponent<ALVITIA.Apex.ColdGUI.GUILayoutVertical>();
                            break;
                        case ALVITIA.Apex.ColdGUI.GUILayoutType.GUILayoutTile:
                            layout = this.gameObject.AddComponent<ALVITIA.Apex.ColdGUI.GUILayoutTile>();
                            break;
                        default:
                            layout = this.gameObject.AddComponent<ALVITIA.Apex.ColdGUI.GUILayoutBasic>();
                            break;
                    }
                }
            }
        }

        public virtual System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUIComponent> Children
        {
            get
            {
                return children;
            }
        }

        public void AddChild(ALVITIA.Apex.ColdGUI.IGUIComponent child)
        {
            // Duplicate adds are ignored, so a child that is enabled twice is listed once;
            // removing a child that is not listed does nothing.
            if (Children.Contains(child) == false)
            {
                Children.Add(child);
                childrenModified = true;
            }
        }

        public void RemoveChild(ALVITIA.Apex.ColdGUI.IGUIComponent child)
        {
            if (Children.Contains(child))
            {
                Children.Remove(child);
                childrenModified = true;
            }
        }

        /// <summary>
        /// Creates a GameObject under this transform and adds the component type named by the
        /// string. Order takes the current count, so with 3 children the new one gets Order 3 and
        /// the name "Type 3". It copies this container's four Relative flags and takes 30% of its
        /// stored Width and Height, so a Width of 200 gives 60. Nothing here adds it to Children;
        /// that is left to the component's own ControlledEnable.
        /// </summary>
        public ALVITIA.Apex.ColdGUI.IGUIComponent AddNewChildComponent(string componentType)
        {
            int count = Children.Count;

            GameObject newChild = new GameObject();
            newChild.transform.parent = transform;

            IGUIComponent newComponent = newChild.AddComponent(componentType) as IGUIComponent;
            newComponent.Order = count;
            newComponent.RelativeX = RelativeX;
            newComponent.RelativeY = RelativeY;
            newComponent.RelativeWidth = RelativeWidth;
            newComponent.RelativeHeight = RelativeHeight;
            newComponent.Width = Width * 0.3f;
            newComponent.Height = Height * 0.3f;

            newChild.name = componentType + " " + count;

            return newComponent;
        }

        /// <summary>
        /// Children read this container's size for their relative values, so clearing its cache
        /// also clears each child's, and nested containers pass this on down.
        /// </summary>
        public override void RecalculateComponentSize()
        {
            base.RecalculateComponentSize();
            
            foreach (ALVITIA.Apex.ColdGUI.IGUIComponent child in Children)
            {
                child.RecalculateComponentSize();
            }
        }

        public override void Draw(Vector2 cumulativeOffset)
        {
            // The queued layout is destroyed at the start of a draw instead of inside the
            // LayoutType setter.
            if(toDestroy != null)
            {
                UnityEngine.Object.DestroyImmediate(toDestroy);
                toDestroy = null;
            }

            if (childrenModified)
            {
                childrenModified = false;
                // List.Sort uses CompareTo, which compares Order; children with equal Order have
                // no guaranteed relative position.
                Children.Sort();
            }

            Rect contentSize = Layout.GetContentSize(this, Children);

            // Roots always scroll. Other containers scroll only when the content is wider or
            // taller than their own rect; for example, a 300x100 container with 300x250 content
            // scrolls vertically.
            bool scrollView = (this is IGUIRoot) || (contentSize.width > GetComponentSize().width) || (contentSize.height > GetComponentSize().height);

            if (scrollView)
            {
                Rect scrollRect = GetComponentSize();
                scrollRect.x += cumulativeOffset.x;
                scrollRect.y += cumulativeOffset.y;
                this.scrollPosition = GUI.BeginScrollView(scrollRect, this.scrollPosition, contentSize);
                
                // Inside the scroll view, coordinates start at the view's origin, so the offset is
                // set to the content origin instead of being added to.
                cumulativeOffset.x = contentSize.x;
                cumulativeOffset.y = contentSize.y;
            }
            else
            {
                // Without a scroll view, children share this container's coordinate space, so its
                // own position is added to the offset.
                cumulativeOffset.x += GetComponentSize().x;
                cumulativeOffset.y += GetComponentSize().y;
            }

            Layout.DrawChildren(this, Children, cumulativeOffset);

            if (scrollView)
            {
                // Closes the BeginScrollView opened earlier in the same Draw.
                GUI.EndScrollView();
            }
        }
        
        /// <summary>
        /// Scroll position from the last BeginScrollView, or zero if this container has never
        /// scrolled.
        /// </summary>
        public Vector2 ScrollOffset()
        {
            return this.scrollPosition;
        }
    }
}
