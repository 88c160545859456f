/*
 * A list of templates that also exposes a parent transform.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUITemplateList : IList<IGUITemplate>
	{
		#region Properties
		Transform Parent { get; }
		#endregion
	}
}
