/*
 * Container whose children are selectable grid items. It creates each item as a new child object
 * with relative sizing, the default style and the next order index. On selection it clears every
 * child's flag, marks one item and notifies SelectedDelegate subscribers.
 */
using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{
[AddComponentMenu("")]
public class GUISelectionGrid : AGUIContainer {
	
	#region Private/Protected Members
	
	[SerializeField]
	private float gridItemDefaultWidth = 0.1f;
	[SerializeField]
	private float gridItemDefaultHeight = 0.1f;
	[SerializeField]
	private string gridItemDefaultStyle = "GridItem";
	
	#endregion
		
	
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.label; }
	}
	
	public float GridItemDefaultWidth{
		get{ return gridItemDefaultWidth; }
		set{ gridItemDefaultWidth = value; }
	}
	
	public float GridItemDefaultHeight{
		get{ return gridItemDefaultHeight; }
		set{ gridItemDefaultHeight = value; }
	}
	
	public string GridItemDefaultStyle{
		get{ return gridItemDefaultStyle; }
		set{ gridItemDefaultStyle = value; }
	}
	
	#endregion
	
	#region Public Methods
	
	public IGUIGridItem AddGridItem(){

		// The index comes from the child count before the new object is parented, so the first
		// item gets index 0 and the name "GUIGridItem 0".
		var itemIndex = Children.Count;
		var obj = new GameObject ("GUIGridItem " + itemIndex);
		obj.transform.parent = transform;

		var isSelected = false;
		if (itemIndex == 0)
			isSelected = true;

		var gridItem = (IGUIGridItem)obj.AddComponent<GUIGridItem>();
		gridItem.RelativeWidth = true;
		gridItem.RelativeHeight = true;
		gridItem.CustomStyleName = GridItemDefaultStyle;
		gridItem.Order = itemIndex;
		gridItem.Width = GridItemDefaultWidth;
		gridItem.Height = GridItemDefaultHeight;

		// The first item is selected automatically, after it is fully configured, so handlers
		// receive a ready item.
		if (isSelected)
			SelectGridItem (gridItem);
		
		return gridItem;		
	}

	public void SelectGridItem(IGUIGridItem gridItem){
		// Every child is cast to GUIGridItem, so the grid must hold only such children.
		foreach (GUIGridItem item in Children)
			item.Selected = false;

		gridItem.Selected = true;

		if (selectedDelegate != null)
			selectedDelegate (gridItem);
	}
	
	#endregion

	#region Delegates

	private Delegates.VoidDelegate selectedDelegate;

	public event Delegates.VoidDelegate SelectedDelegate {
				add {
						lock (this)
								selectedDelegate += value;
				}
				remove {
						lock (this)
							selectedDelegate -= value;
				}
		}

	#endregion
}

}
