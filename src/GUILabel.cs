/*
 * Draws its text as a non-interactive label in the component rectangle, moved by the parent's
 * cumulative offset. DefaultStyle supplies the skin's label style.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{

[AddComponentMenu("")]
public class GUILabel : AGUIComponent {
	
	#region private/Protected Members
	
	[SerializeField]
	private string text = "label text";
	
	#endregion
		
	
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.label; }
	}
	
	public string Text{
		get{ return text; }
		set{ text = value; }
	}
	
	#endregion
	
	
	#region Public Methods
	
	public override void Draw (Vector2 cumulativeOffset)
	{

		var r = GetComponentSize();
		r.x += cumulativeOffset.x;
		r.y += cumulativeOffset.y;

		GUI.Label(r, Text, Style);
	}
	
	#endregion
}

}
