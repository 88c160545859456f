/*
 * Grid cell that draws a blank button over its offset rectangle and then its container contents
 * through the base drawing. A click asks the parent selection grid to make this item the selected
 * one.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
[AddComponentMenu("")]
public class GUIGridItem : AGUIContainer, IGUIGridItem {
	
		#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.button; }
	}

	[HideInInspector][SerializeField]
	bool selected;
	public bool Selected { 
		get { return selected; } 
		set { selected = value; }
	}

	#endregion

	
	#region Public Methods

	public override void Draw (Vector2 cumulativeOffset){

		var r = GetComponentSize();
		r.x += cumulativeOffset.x;
		r.y += cumulativeOffset.y;

		if (GUI.Button(r, "", Style))
			(Parent as GUISelectionGrid).SelectGridItem (this);

		base.Draw (cumulativeOffset);

	}
	
	#endregion
}

}
