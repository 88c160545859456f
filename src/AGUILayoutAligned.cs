/*
 * Base for layouts that set children in one line, keeping the serialized spacing that goes after
 * each child.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{

[System.Serializable]
public abstract class AGUILayoutAligned : AGUILayout {
	
	#region Private/Protected Members
	
	[SerializeField]
	private float gap;
	
	#endregion
	
	
	#region Public Properties
	
	public float Gap{
		get{ return gap; }
		set{ gap = value; }
	}
	
	#endregion
}
}
