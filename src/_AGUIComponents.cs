using UnityEngine;
using System;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	/// <summary>
	/// Each layout reports one of these values through IGUILayout.Type. GUILayoutBasic maps to the
	/// layout that stacks children at the same spot.
	/// </summary>
	public enum GUILayoutType
	{
		GUILayoutHorizontal,
		GUILayoutVertical,
		GUILayoutTile,
		GUILayoutBasic
	}


	/// <summary>
	/// Selects how a root adapts its content to the available screen area.
	/// </summary>
	public enum ColdGUIScaleMode
	{
		NoScale,
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}
	
	
	/// <summary>
	/// IComparable lets siblings be sorted, for example by Order when deciding draw order.
	/// </summary>
	public interface IGUIComponent : IComparable
	{
		/// <summary>
		/// Called when the component is enabled (Only if the component hasn't been disabled due to a conditional)
		/// Optional extra Initialisation to be done when a component is displayed.
		/// </summary>
		void ControlledEnable();
		
		/// <summary>
		/// Called when the component is disabled (Only if the component hasn't already been disabled due to a conditional)
		/// Optional actions to be done when a component is disabled
		/// </summary>
		void ControlledDisable();
		
		/// <summary>
		/// The container this omponent is childed to, may be null.
		/// </summary>
		IGUIContainer Parent { get; }
		
		/// <summary>
		/// The root of this component, this component may not be childed to the root!
		/// May be null.
		/// </summary>
		IGUIRoot Root { get; }
		
		/// <summary>
		/// Identifies this component
		/// This allows for action to be taken on indivdually identifed componets
		/// </summary>
		string Id{ get; set; }
		
		/// <summary>
		/// Depth of this component, used to determine the rendering order.
		/// </summary>
		int Order{ get; set; }

		/// <summary>
		/// The GUISkin instance that will be used by the component, if null will use the parents skin (recursive)
		/// </summary>
		UnityEngine.GUISkin Skin { get; set; }

		/// <summary>
		/// A read-only skin used while editing, kept separate from the runtime Skin.
		/// </summary>
		UnityEngine.GUISkin EditorSkin { get; }
		
		/// <summary>
		/// The GUIStyle to use during rendering.
		/// </summary>
		UnityEngine.GUIStyle Style { get; }
		
		/// <summary>
		/// GUIStyle to use during editing.
		/// </summary>
		UnityEngine.GUIStyle DefaultStyle { get; }
		
		/// <summary>
		/// Name of the style form the skin's customStyle array
		/// </summary>
		string CustomStyleName { get; set; }
		
		/// <summary>
		/// Indicates whether or not the component is to be rendered
		/// </summary>
		bool Visible { get; set; }
		
		/// <summary>
		/// Indicates whether or not the component is visible absolute to the root.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Boolean"/>
		/// </returns>
		bool AbsoluteVisible();
		
		/// <summary>
		/// Indicates whether or not the component is to be interactable by the user
		/// </summary>
		bool Enabled { get; set; }
		
		/// <summary>
		/// Indicates whether or not the component is enabled absolute to the root.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Boolean"/>
		/// </returns>
		bool AbsoluteEnabled();
		
		/// <summary>
		/// Pivot point used for rotation
		/// </summary>
		Vector2 PivotPoint { get; set; }
		
		/// <summary>
		/// The pivot point absolute to the root in pixels.
		/// </summary>
		/// <returns>
		/// a <see cref="Vector2"/> in pixels
		/// </returns>
		Vector2 AbsolutePivotPoint();
		
		/// <summary>
		/// Indicates whether or not the component x position is specified as a ratio to the parent's width.
		/// </summary>
		bool RelativeX { get; set; }
		
		/// <summary>
		/// x position relative to parent's x position
		/// </summary>
		float TranslateX { get; set; }
		
		/// <summary>
		/// The x position of the top left position in pixels absolute to the root.
		/// Can be negative if positioned outside of the window.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Single"/> in pixels
		/// </returns>
		float AbsoluteX();
		
		/// <summary>
		/// Horizontal scale.
		/// Optional if component should not scale on X axis.
		/// A value of 1f will not scale!
		/// A value of 0.5f will scale the size of the width to half size.
		/// A value of 2f will scale the size of the width to double size.
		/// </summary>
		float ScaleX { get; set; }
		
		/// <summary>
		/// Indicates whether or not the component y position is specified as a ratio to the parent's height.
		/// </summary>
		bool RelativeY { get; set; }
		
		/// <summary>
		/// y position relative to parent's y position
		/// </summary>
		float TranslateY { get; set; }
		
		/// <summary>
		/// The y position of the top left position in pixels absolute to the root.
		/// Can be negative if positioned outside of the window.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Single"/> in pixels
		/// </returns>
		float AbsoluteY();
		
		/// <summary>
		/// Vertical scale.
		/// Optional if component should not scale on Y axis.
		/// A value of 1f will not scale!
		/// A value of 0.5f will scale the size of the height to half size.
		/// A value of 2f will scale the size of the height to double size.
		/// </summary>
		float ScaleY { get; set; }
		
		/// <summary>
		/// Indicates whether or not the component's width is specified as a ratio to the parent's width.
		/// </summary>
		bool RelativeWidth { get; set; }
		
		/// <summary>
		/// Width of the component - how wide the horizontal bounding box for the component should be.
		/// </summary>
		float Width { get; set; }
		
		/// <summary>
		/// Absolute width of the component in pixels.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Single"/> in pixels
		/// </returns>
		float AbsoluteWidth();
		
		/// <summary>
		/// Indicates whether or not the component's height is specified as a ratio to the parent's height.
		/// </summary>
		bool RelativeHeight { get; set; }
		
		/// <summary>
		/// Height of the component - how tall the vertical bounding box for the component should be.
		/// </summary>
		float Height { get; set; }
		
		/// <summary>
		/// Absolute height of the component in pixels.
		/// </summary>
		/// <returns>
		/// a <see cref="System.Single"/> in pixels
		/// </returns>
		float AbsoluteHeight();
		
		/// <summary>
		/// Rotation to be applied to this component
		/// </summary>
		float Rotation { get; set; }
		
		/// <summary>
		/// The cumulative rotation of this component including all parents as well
		/// </summary>
		/// <returns>
		/// a <see cref="Rotation"/>
		/// </returns>
		float CumulativeRotation();

		/// <summary>
		/// Draw this component
		/// </summary>
		void Draw( Vector2 cumulativeOffset );

		/// <summary>
		/// Get the size of this component
		/// The position of the bounding box of this component to the root
		/// Position of the top left of the bounding box + width/height = absolute width/height
		/// </summary>
		/// <returns></returns>
		Rect GetComponentSize();

		/// <summary>
		/// Indicates to this componet to change its' dimensions on the next draw context.
		/// </summary>
		void RecalculateComponentSize();

		/// <summary>
		/// This function is called internally before draw to check for any property changes.
		/// </summary>
		void UpdateValueChanges();
		
	}

	/// <summary>
	/// A component that holds child components and positions them through its Layout.
	/// </summary>
	public interface IGUIContainer : IGUIComponent
	{
		/// <summary>
		/// Layout and LayoutType describe the same arrangement, so implementations are expected to
		/// keep them in agreement.
		/// </summary>
		IGUILayout Layout { get; set; }
		GUILayoutType LayoutType { get; set; }
		
		/// <summary>
		/// The live child list; layouts receive it alongside the container and position entries in
		/// list order.
		/// </summary>
		List<IGUIComponent> Children { get; }
		
		void AddChild( IGUIComponent child );
		void RemoveChild( IGUIComponent child );
		/// <summary>
		/// Creates a child from a type name string rather than a compile-time type.
		/// </summary>
		IGUIComponent AddNewChildComponent( string componentType );

		/// <summary>
		/// Scroll displacement that is applied to children on top of the layout offsets.
		/// </summary>
		Vector2 ScrollOffset();
	}

	/// <summary>
	/// Strategy that positions a container's children. GetChildOffsets should return one offset per
	/// child, in the same order as the children list.
	/// </summary>
	public interface IGUILayout
	{
		GUILayoutType Type
		{
			get;
		}

		IList<Vector2> GetChildOffsets( IGUIContainer container, List<IGUIComponent> children );
		/// <summary>
		/// cumulativeOffset carries the summed offsets of all ancestors down to each child's Draw
		/// call.
		/// </summary>
		void DrawChildren( IGUIContainer container, List<IGUIComponent> children, Vector2 cumulativeOffset );
		
		/// <summary>
		/// Bounding rectangle of all children as arranged by this layout.
		/// </summary>
		Rect GetContentSize( IGUIContainer container, List<IGUIComponent> children );
	}

	/// <summary>
	/// Top of a component tree; components reach it through IGUIComponent.Root even when it is not
	/// their direct parent.
	/// </summary>
	public interface IGUIRoot : IGUIContainer
	{
		Dictionary<int, int> AttributeIds { get; }
		
		/// <summary>
		/// How the whole tree is scaled to fit the screen; see ColdGUIScaleMode.
		/// </summary>
		ColdGUIScaleMode GUIScaleMode { get; set; }
		bool DrawBorders { get; set; }
		Color BorderColor { get; set; }
		
		/// <summary>
		/// Focus is targeted by a component's Id string.
		/// </summary>
		void SetFocus( string id );
		void EditorDraw();
	}

	/// <summary>
	/// A grid cell container that tracks whether it is selected.
	/// </summary>
	public interface IGUIGridItem : IGUIContainer
	{
		bool Selected { get; set; }
	}

	/// <summary>
	/// Something identified by a string, created either from a name or by copying another instance.
	/// </summary>
	public interface IGUIType
	{
		string Identifier
		{
			get;
		}
		
		/// <summary>
		/// Initialises this instance from an existing one.
		/// </summary>
		void Initialize( IGUIType original );
		void Initialize( string identifier );
	}
}
