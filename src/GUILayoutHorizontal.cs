/*
 * Places children in a single row, each starting where the previous child's width plus Gap ends.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{
	
[System.Serializable]
[AddComponentMenu("")]
public class GUILayoutHorizontal : AGUILayoutAligned {
	
	#region Public Properties
	
	public override GUILayoutType Type {
		get { return GUILayoutType.GUILayoutHorizontal; }
	}
		
	#endregion
	
	
	#region Public Methods

	public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children){
		var offsets = new List<Vector2>(children.Count);

		var offset = 0f;		
		foreach (var child in children){
			offsets.Add (new Vector2(offset, 0f));
			// For widths 50 and 30 with Gap 10, the offsets are x=0 and x=60. The gap added after
			// the last child is never used.
			offset += child.GetComponentSize().width + Gap;			
		}
		
		return offsets;
	}
	
	#endregion
	
}
}
