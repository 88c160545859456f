using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{

/// <summary>
/// A generic group of GUIElements
/// </summary>
[AddComponentMenu("")]
public class GUIGroup : AGUIContainer {

	#region Public Properties
	
	/// <summary>
	/// A group draws no content of its own; the label style only applies where a style is needed.
	/// </summary>
	public override GUIStyle DefaultStyle {
		get { return Skin.label; }
	}
		
	#endregion
}

}
