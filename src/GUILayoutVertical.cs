/*
 * Places children in a single column, each starting where the previous child's height plus Gap
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{

[System.Serializable]
[AddComponentMenu("")]
public class GUILayoutVertical : AGUILayoutAligned {
	
	
	#region Public Properties
	
	public override GUILayoutType Type {
		get { return GUILayoutType.GUILayoutVertical; }
	}
		
	#endregion
	
	
	#region Public Methods
	
	public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children){
		var offsets = new List<Vector2>(children.Count);

		var offset = 0f;		
		foreach (var child in children){
			offsets.Add (new Vector2(0f, offset));
			// For heights 20 and 40 with Gap 5, the offsets are y=0 and y=25. The gap added after
			// the last child is never used.
			offset += child.GetComponentSize().height + Gap;			
		}
		
		return offsets;
	}
	
	#endregion
	
}
}
