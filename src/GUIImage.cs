/*
 * Draws the assigned texture in the component's rectangle, shifted by the accumulated parent
 * offset.
 */
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
/// <summary>
/// An image, originally copied from http://docs.unity3d.com/Documentation/ScriptReference/GUI.DrawTexture.html
/// </summary>
[AddComponentMenu("")]
public class GUIImage : AGUIComponent {
	
	#region private/Protected Members
	
	[SerializeField]
	private Texture2D source;
	
	#endregion
	
	
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.label; }
	}
	
	public Texture2D Source{
		get{ return source; }
		set{ source = value; }
	}
	
	#endregion
	
	
	#region Public Methods
	
	public override void Draw (Vector2 cumulativeOffset)
	{
		// With no texture assigned, nothing at all is drawn for this component, not even an empty
		// box.
		if (Source != null){

			var r = GetComponentSize();
			r.x += cumulativeOffset.x;
			r.y += cumulativeOffset.y;
			
			// StretchToFill ignores the texture's aspect ratio, so a 64x32 texture in a 100x100
			// rectangle is stretched to the square.
			GUI.DrawTexture(r, Source, ScaleMode.StretchToFill);
		}
	}
	
	#endregion
}

}
