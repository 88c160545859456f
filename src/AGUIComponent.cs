using System;
using System.Linq;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    /// <summary>
    /// Base for every drawable element. Position and size are cached in GetComponentSize until
    /// RecalculateComponentSize clears the cache.
    /// </summary>
    public abstract class AGUIComponent : UnityEngine.MonoBehaviour, IGUIComponent, System.IComparable
    {
        public abstract GUIStyle DefaultStyle { get; }

        private void OnEnable()
        {
            ControlledEnable();
        }

        private void OnDisable()
        {
            ControlledDisable();
        }
        
        /// <summary>
        /// Registers this component with the container on its parent Transform, then syncs the
        /// relative flags with the stored values.
        /// </summary>
        public virtual void ControlledEnable()
        {
            if(this.transform.parent != null)
            {
                this.parent = this.transform.parent.GetComponent<AGUIContainer>();
                if(this.parent != null)
                {
                    this.parent.AddChild(this);
                }
            }
            UpdateValueChanges();
        }

        /// <summary>
        /// Unregisters from the container so it stops being drawn and laid out.
        /// </summary>
        public virtual void ControlledDisable()
        {
            if(this.parent != null)
            {
                this.parent.RemoveChild(this);
                this.parent = null;
            }
        }

        private IGUIContainer parent;

        /// <summary>
        /// Will be null unless this component is a child within a GUIContainer.
        /// </summary>
        public IGUIContainer Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// The root GUIContainer of our GUIContainer tree.
        /// </summary>
        public IGUIRoot Root
        {
            get
            {
                if (Parent == null)
                {
                    // With no parent, this is the root only if it implements IGUIRoot. Otherwise
                    // it is null.
                    return this as IGUIRoot;
                }
                else
                {
                    return Parent.Root;
                }
            }
        }

        [SerializeField]
        private string id = "";

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                this.id = value;
            }
        }

        [SerializeField]
        private int order;

        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        [SerializeField, HideInInspector]
        private GUISkin skin;
        
        /// <summary>
        /// Falls back from this component's own skin to the parent chain, then to GUI.skin. Reading
        /// GUI.skin outside a GUI call can throw, hence the catch and the null result.
        /// </summary>
        public GUISkin Skin
        {
            get
            {
                if (skin != null)
                {
                    return skin;
                }
                else if (Parent != null)
                {
                    return Parent.Skin;
                }
                else
                {
                    try
                    {
                        return GUI.skin;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            set
            {
                skin = value;
            }
        }

        public GUISkin EditorSkin
        {
            get
            {
                GUISkin skin = this.Skin;
                // Null when the effective skin is the active GUI.skin, so only a differing skin is
                // reported.
                return (skin != GUI.skin) ? skin : null;
            }
        }

        [SerializeField, HideInInspector]
        private string customStyleName = "";

        public GUIStyle Style
        {
            get
            {
                GUIStyle result = null;

                if (string.IsNullOrEmpty(CustomStyleName) == false)
                {
                    // search for style by name
                    result = Skin.FindStyle(CustomStyleName);

                    // If the skin doesn't have the named style, we search for it by inferring
                    // its element number from the name.
                    if (result == null)
                    {
                        // Names like "Element 3" index into customStyles. A number that cannot be
                        // parsed or lies outside the array throws.
                        if (CustomStyleName.StartsWith("Element "))
                        {
                            // get from the skin's custom style array
                            result = Skin.customStyles[int.Parse(CustomStyleName.Split(' ')[1].Trim())];
                        }
                    }
                }

                if (result == null)
                {
                    // searching by style name failed, current style is probably the default style so we attempt to retrieve it
                    result = this.DefaultStyle;
                }

                return result;
            }
        }

        public string CustomStyleName
        {
            get
            {
                return customStyleName;
            }
            set
            {
                customStyleName = value;
            }
        }

        [SerializeField]
        private bool visible = true;

        /// <summary>
        /// Check whether a component can be drawn. If true, the component can be seen.
        /// If false, the component will be hidden and no events will be triggered by interacting
        /// with it.
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        /// <summary>
        /// Returns whether this GUIComponent and its parents (if any) are visible.
        /// </summary>
        /// <returns>
        /// True if both this component and its parents are visible (if any).
        /// </returns>
        public bool AbsoluteVisible()
        {
            // base.enabled is the MonoBehaviour flag, not the serialized enabled field below.
            if (Parent != null)
            {
                return Parent.AbsoluteVisible() && Visible && base.enabled;
            }
            else
            {
                return Visible && base.enabled;
            }
        }

        /// <summary>
        /// Hides MonoBehaviour.enabled. Enabled reads this field, not the component's active state.
        /// </summary>
        [SerializeField]
        private bool enabled = true;

        /// <summary>
        /// Check whether a component can be interact with. If true, the component can respond
        /// to user events.
        /// If false, the component will be disabled and no events will be triggered by interacting
        /// with it.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Returns whether this GUIComponent and its parents (if any) are enabled.
        /// </summary>
        /// <returns>
        /// True if both this component and its parents are enabled (if any).
        /// </returns>
        public bool AbsoluteEnabled()
        {
            if (Parent != null)
            {
                return Parent.AbsoluteEnabled() && Enabled;
            }
            else
            {
                return Enabled;
            }
        }

        [SerializeField]
        private Vector2 pivotPoint = Vector2.zero;
        private Vector2 oldPivotPoint = Vector2.zero;
        private Vector2 absolutePivotPoint = Vector2.zero;

        public Vector2 PivotPoint
        {
            get
            {
                return pivotPoint;
            }
            set
            {
                pivotPoint = value;
                RecalculateComponentSize();
            }
        }

        private bool absolutePivotPointCalculated;

        /// <summary>
        /// The pivot is a fraction of the absolute size. Pivot (0.5,0.5) on a 100x40 component
        /// gives (50,20). It stays cached until RecalculateComponentSize.
        /// </summary>
        public Vector2 AbsolutePivotPoint()
        {
            if (absolutePivotPointCalculated == false)
            {
                absolutePivotPointCalculated = true;
                absolutePivotPoint = new Vector2(PivotPoint.x * AbsoluteWidth(), PivotPoint.y * AbsoluteHeight());
            }

            return absolutePivotPoint;
        }

        [SerializeField]
        private float translateX;
        private float oldTranslateX;

        public float TranslateX
        {
            get
            {
                return translateX;
            }
            set
            {
                translateX = value;
                RecalculateComponentSize();
            }
        }

        [SerializeField]
        private float translateY;
        private float oldTranslateY;

        public float TranslateY
        {
            get
            {
                return translateY;
            }
            set
            {
                translateY = value;
                RecalculateComponentSize();
            }
        }

        [SerializeField]
        private bool relativeX;
        private bool oldRelativeX;
        private bool firstRelativeXSet;

        public bool RelativeX
        {
            get
            {
                return relativeX;
            }
            set
            {
                relativeX = value;
            }
        }

        [SerializeField]
        private bool relativeY;
        private bool oldRelativeY;
        private bool firstRelativeYSet;

        public bool RelativeY
        {
            get
            {
                return relativeY;
            }
            set
            {
                relativeY = value;
            }
        }

        /// <summary>
        /// Relative translation is a fraction of the parent width, or of the screen width when
        /// there is no parent. For example, 0.5 in a 200-wide parent with a 100-wide component and
        /// pivot 0.5 gives 100-50=50.
        /// </summary>
        public float AbsoluteX()
        {
            float result = TranslateX * ScaleX;

            if (Parent != null)
            {
                if (RelativeX)
                {
                    Rect ownerSize = Parent.GetComponentSize();
                    result *= ownerSize.width;
                }
            }
            else
            {
                // no parent
                if (RelativeX)
                {
                    // relative coords are contained within screen size
                    result *= Screen.width;
                }
            }

            return result - AbsolutePivotPoint().x;
        }

        public float AbsoluteY()
        {
            float result = TranslateY * ScaleY;

            if (Parent != null)
            {
                if (RelativeY)
                {
                    Rect ownerSize = Parent.GetComponentSize();
                    result *= ownerSize.height;
                }
            }
            else
            {
                // no parent
                if (RelativeY)
                {
                    result *= Screen.height;
                }
            }

            return result - AbsolutePivotPoint().y;
        }

        [SerializeField]
        private float scaleX = 1f;
        private float oldScaleX = 1f;

        public float ScaleX
        {
            get
            {
                // A stored 0 reads as 1, so an unset scale never collapses the component.
                if (scaleX == 0)
                {
                    return 1f;
                }

                return scaleX;
            }
            set
            {
                scaleX = value;
                RecalculateComponentSize();
            }
        }

        [SerializeField]
        private float scaleY = 1f;
        private float oldScaleY = 1f;

        public float ScaleY
        {
            get
            {
                if (scaleY == 0)
                {
                    return 1f;
                }

                return scaleY;
            }
            set
            {
                scaleY = value;
                RecalculateComponentSize();
            }
        }

        [SerializeField]
        private float width;
        private float oldWidth;

        public virtual float Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                RecalculateComponentSize();
            }
        }

        [SerializeField]
        private float height;
        private float oldHeight;

        public virtual float Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
                RecalculateComponentSize();
            }
        }

        /// <summary>
        /// Relative width is a fraction of the parent width, or of the screen width at the top
        /// level, after scaling.
        /// </summary>
        public float AbsoluteWidth()
        {
            float result = Width * ScaleX;

            if (Parent != null)
            {
                // has parent
                if (RelativeWidth)
                {
                    // width is relative to parent's width
                    Rect ownerSize = Parent.GetComponentSize();
                    result *= ownerSize.width;
                }
            }
            else
            {
                // no parent
                if (RelativeWidth)
                {
                    // relative width is relative to screen width
                    result *= Screen.width;
                }
            }

            return result;
        }

        [SerializeField]
        private bool relativeWidth;
        private bool oldRelativeWidth;
        private bool firstRelativeWidthSet;

        public bool RelativeWidth
        {
            get
            {
                return relativeWidth;
            }
            set
            {
                relativeWidth = value;
            }
        }

        [SerializeField]
        private bool relativeHeight;
        private bool oldRelativeHeight;
        private bool firstRelativeHeightSet;

        public bool RelativeHeight
        {
            get
            {
                return relativeHeight;
            }
            set
            {
                relativeHeight = value;
            }
        }

        public float AbsoluteHeight()
        {
            float result = Height * ScaleY;

            if (Parent != null)
            {
                if (RelativeHeight)
                {
                    Rect ownerSize = Parent.GetComponentSize();
                    result *= ownerSize.height;
                }
            }
            else
            {
                // no parent
                if (RelativeHeight)
                {
                    result *= Screen.height;
                }
            }

            return result;
        }

        [SerializeField]
        private float rotation = 0;

        public float Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        public float CumulativeRotation()
        {
            if (Parent != null)
            {
                return Rotation + Parent.CumulativeRotation();
            }

            return Rotation;
        }

        private Rect componentSize = new Rect();
        private bool componentSizeCalculated;

        /// <summary>
        /// The result is cached. Any change to position, size, scale or pivot must go through
        /// RecalculateComponentSize, or the old rect is returned.
        /// </summary>
        public Rect GetComponentSize()
        {
            if (componentSizeCalculated == false)
            {
                componentSizeCalculated = true;
                componentSize = new Rect(AbsoluteX(), AbsoluteY(), AbsoluteWidth(), AbsoluteHeight());
            }

            return componentSize;
        }

        public virtual void RecalculateComponentSize()
        {
            // this will force recalculation of the component size. should be called by
            // this component or from a parent container
            componentSizeCalculated = false;
            absolutePivotPointCalculated = false;
        }

        /// <summary>
        /// Sorts children by ascending Order. o must be an IGUIComponent, or the cast yields null
        /// and the access throws.
        /// </summary>
        public int CompareTo(object o)
        {
            return this.Order - (o as ALVITIA.Apex.ColdGUI.IGUIComponent).Order;
        }

        /// <summary>
        /// When a Relative flag flips, the stored value is converted so the on-screen result stays
        /// the same. For example, 50 in a 200-wide parent becomes 0.25. Without a parent, the screen
        /// size is used.
        /// </summary>
        public virtual void UpdateValueChanges()
        {
            // The first call only records the current flag, so loaded values are not converted.
            if (firstRelativeXSet == false)
            {
                firstRelativeXSet = true;
                oldRelativeX = relativeX;
            }
            if (oldRelativeX != relativeX)
            {
                oldRelativeX = relativeX;
                Rect ownerSize = Parent != null ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
                if (oldRelativeX)
                {
                    // flipped the value from false to true
                    TranslateX /= ownerSize.width;
                }
                else
                {
                    // flipped the value from true to false
                    TranslateX *= ownerSize.width;
                }
            }

            if (firstRelativeYSet == false)
            {
                firstRelativeYSet = true;
                oldRelativeY = relativeY;
            }
            if (oldRelativeY != relativeY)
            {
                oldRelativeY = relativeY;
                Rect ownerSize = Parent != null ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
                if (oldRelativeY)
                {
                    // flipped the value from false to true
                    TranslateY /= ownerSize.height;
                }
                else
                {
                    // flipped the value from true to false
                    TranslateY *= ownerSize.height;
                }
            }

            if (firstRelativeWidthSet == false)
            {
                firstRelativeWidthSet = true;
                oldRelativeWidth = relativeWidth;
            }
            if (oldRelativeWidth != relativeWidth)
            {
                oldRelativeWidth = relativeWidth;
                Rect ownerSize = Parent != null ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
                if (oldRelativeWidth)
                {
                    // flipped the value from false to true
                    Width /= ownerSize.width;
                }
                else
                {
                    // flipped the value from true to false
                    Width *= ownerSize.width;
                }
            }

            if (firstRelativeHeightSet == false)
            {
                firstRelativeHeightSet = true;
                oldRelativeHeight = relativeHeight;
            }
            if (oldRelativeHeight != relativeHeight)
            {
                oldRelativeHeight = relativeHeight;
                Rect ownerSize = Parent != null ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
                if (oldRelativeHeight)
                {
                    // flipped the value from false to true
                    Height /= ownerSize.height;
                }
                else
                {
                    // flipped the value from true to false
                    Height *= ownerSize.height;
                }
            }

            // if the pivot point, the translation, or size values (width/height) or scale changed, we need to recalculate the component size
            if (oldTranslateX != translateX || oldTranslateY != translateY || oldWidth != width || oldHeight != height || oldScaleX != scaleX || oldScaleY != scaleY || oldPivotPoint != pivotPoint)
            {
                oldTranslateX = translateX;
                oldTranslateY = translateY;
                oldWidth = width;
                oldHeight = height;
                oldScaleX = scaleX;
                oldScaleY = scaleY;
                oldPivotPoint = pivotPoint;

                RecalculateComponentSize();
            }
        }

        public abstract void Draw(Vector2 cumulativeOffset);
    }
}
