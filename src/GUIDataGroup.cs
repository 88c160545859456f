/*
 * A GUI group that also holds a list of templates tied to its own transform. The list is created
 * on first use, so the getter never returns null.
 */
using UnityEngine;
using ALVITIA.Apex;
using ALVITIA.Apex.ColdGUI;

[AddComponentMenu("")]
public class GUIDataGroup : GUIGroup, IGUIDataGroup
{
	private IGUITemplateList templateList = null;
	public IGUITemplateList TemplateList
	{
		get
		{
			if ( templateList == null )
			{
				templateList = new GUITemplateList( transform );
			}
			return templateList;
		}
		set
		{
			if ( templateList == null )
			{
				templateList = new GUITemplateList( transform );
			}
			// The list is built first so Compare always gets a real list, passed by ref so it may
			// update or replace it.
			SGUITemplateUtilities.Compare( ref templateList, value );
		}
	}
}
