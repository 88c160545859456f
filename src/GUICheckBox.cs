/*
 * Draws a labelled toggle at the offset rectangle and stores the state the toggle returns. It
 * raises ToggleDelegate with the new state only on a frame where a click changed it.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
[AddComponentMenu("")]
public class GUICheckBox : AGUIComponent {
	
	#region private/Protected Members
	
	[SerializeField]
	private string label = "";
	[SerializeField]
	private bool selected;
	
	#endregion
	
		
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.toggle; }
	}
	
	public bool Selected{
		get{ return selected; }
		set{ selected = value; }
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

		bool oldSate = Selected;
		bool state = GUI.Toggle(r, Selected, Label, Style);

		// Comparing with the value read before drawing keeps frames without a click silent. For
		// example, stored false and returned true fires once with true; false and false fires
		// nothing.
		if (state != oldSate){
			Selected = state;
			
			//fire off the ToggleDelegate if available
			if (toggleDelegate != null)
				toggleDelegate(this, Selected);
		}
	}
	
	#endregion
	
	
	#region Delegates
	
	private Delegates.BoolDelegate toggleDelegate;
	public event Delegates.BoolDelegate ToggleDelegate {
		add { lock (this) toggleDelegate += value; }
		remove { lock (this) toggleDelegate -= value; }
	}
	
	#endregion
}

}
