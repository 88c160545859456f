/*
 * Draws a clickable button with its label in the component's rectangle, shifted by the parent's
 * cumulative offset. When the button reports a click, it calls the handlers subscribed through
 * ButtonDelegate, passing this button.
 */
using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{
/// <summary>
/// A generic button
/// </summary>
[AddComponentMenu("")]
public class GUIButton : AGUIComponent {
	
	#region private/Protected Members
	
	[SerializeField]
	private string label = "";
	private Delegates.VoidDelegate buttonDelegate;
	
	#endregion
		
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.button; }
	}
		
	public string Label{
		get{ return label; }
		set{ label = value; }
	}
	
	#endregion
	
	
	#region Public Methods
	
	public override void Draw (Vector2 cumulativeOffset)
	{

		var r = GetComponentSize();
		r.x += cumulativeOffset.x;
		r.y += cumulativeOffset.y;

		// With no subscribers the click is simply ignored, and the && keeps the null delegate from
		// being invoked.
		if (GUI.Button (r, Label, Style) && buttonDelegate != null)
			buttonDelegate (this);
	}
	
	#endregion
	
	
	#region Public Variables
	
	public event Delegates.VoidDelegate ButtonDelegate {
		add { lock (this) buttonDelegate += value; }
		remove { lock (this) buttonDelegate -= value; }
	}
	
	#endregion
}

}
