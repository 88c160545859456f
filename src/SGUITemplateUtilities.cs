using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{

public static class SGUITemplateUtilities {	
	
	/// <summary>
	/// Builds a GUITempate for all of the properties and events of a GUIComponent, it does NOT 
	/// copy the component, so the ReferencedObject of the template will itself be null
	/// </summary>
	/// <param name='component'>
	/// The component used as the TemplateSource
	/// </param>
	public static IGUITemplate BuildTemplateFromComponent(IGUIComponent component){
		IGUITemplate template = new GUITemplate();
		// The short type name is stored, which is what the string form of AddComponent takes when
		// rebuilding.
		template.ComponentType = component.GetType().Name;
		template.GetProperties(component);
		template.GetEvents(component);
		if (component is IGUIContainer) foreach (var child in (component as IGUIContainer).Children)
			template.ChildTemplates.Add(BuildTemplateFromComponent(child));
		return template;
	}
	
	public static void BuildComponentFromTemplate(IGUITemplate template, Transform parent){
		GameObject gameObject = new GameObject(template.ComponentType);
		gameObject.transform.parent = parent;
		// The as-cast gives null if the named component is not an IGUIComponent, and the calls
		// below then throw.
		IGUIComponent component = gameObject.AddComponent(template.ComponentType) as IGUIComponent;
		
		template.ApplyProperties(component);
		template.ApplyEvents(component);
		
		// The object is recorded before the children are built, because they are parented to it.
		template.ReferencedObject = gameObject.transform;
		foreach (var t in template.ChildTemplates)
			BuildComponentFromTemplate (t, template.ReferencedObject);
	}
	
	private static IGUITemplate ConstructTemplate(Type type){
		IGUITemplate template = new GUITemplate();
		template.ComponentType = type.ToString();
		
		return template;
	}

	/// <summary>
	/// Syncs oldList in place to match newList by membership: missing entries are removed first,
	/// then new ones appended. Order in newList is not copied.
	/// </summary>
	public static void Compare (ref IGUITemplateList oldList, IGUITemplateList newList)
	{
		
		List<IGUITemplate> added = new List<IGUITemplate>();
		List<IGUITemplate> removed = new List<IGUITemplate>();
		
		foreach (IGUITemplate oldTemplate in oldList){
			if (!newList.Contains(oldTemplate))
				removed.Add (oldTemplate);
		}

		foreach (IGUITemplate newTemplate in newList){
			if (!oldList.Contains (newTemplate))
				added.Add (newTemplate);
		}

		foreach (var t in removed)
			oldList.Remove (t);
		
		foreach (var t in added)
			oldList.Add (t);
	}
}
}
