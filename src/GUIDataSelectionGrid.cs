/*
 * Selection grid that also owns a template list bound to its transform, created lazily on first
 * read or write.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

[AddComponentMenu("")]
public class GUIDataSelectionGrid : GUISelectionGrid, IGUIDataContainer {

	private IGUITemplateList templateList;
	
	public IGUITemplateList TemplateList{ 
		get { 
			if (templateList == null){
				templateList = new GUITemplateList(this.transform);
			}				
			return templateList; 
		}
		set {
			if (templateList == null){
				templateList = new GUITemplateList(this.transform);
			}				
			// Assigning merges rather than replaces, so the held list object is kept and its
			// contents are brought in line with the new value.
			ALVITIA.Apex.ColdGUI.SGUITemplateUtilities.Compare (ref templateList, value);
		}
	}

}
