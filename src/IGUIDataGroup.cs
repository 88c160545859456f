/*
 * Declares two component interfaces that each expose a settable template list.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIDataGroup : IGUIComponent
	{
		IGUITemplateList TemplateList { get; set; }
	}
	
	
	public interface IGUIDataContainer : IGUIComponent
	{
		IGUITemplateList TemplateList { get; set; }
	}
}
