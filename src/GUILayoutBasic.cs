/*
 * A layout that leaves each child in place by giving every child a zero offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ALVITIA.Apex;

namespace ALVITIA.Apex.ColdGUI
{
	[System.Serializable]
	[AddComponentMenu("")]
	public class GUILayoutBasic : AGUILayout
	{
		#region Properties
		public override GUILayoutType Type
		{
			get { return GUILayoutType.GUILayoutBasic; }
		}
		#endregion
		
		
		#region Methods
		public override IList<Vector2> GetChildOffsets( IGUIContainer container, List<IGUIComponent> children )
		{
			// Capacity is preset to the child count. There is one entry per child in the same
			// order, so an empty child list gives an empty result.
			IList<Vector2> offsets = new List<Vector2>( children.Count );
			foreach ( IGUIComponent child in children )
			{
				offsets.Add( Vector2.zero );
			}
			
			return offsets;
		}
		#endregion
	}
}
