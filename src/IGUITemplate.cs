/*
 * Describes a template that records a referenced transform, a component type, named property
 * values, named event delegates and child templates. It can apply those properties and events to a
 * component or gather them from one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ALVITIA.Apex;
using ALVITIA.Apex.ColdGUI;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUITemplate
	{
		Transform ReferencedObject { get; set; }
		string ComponentType { get; set; }
		
		Dictionary<string, object> PropertyDictionary { get; }

		void AddProperty( string name, object value );
		void RemoveProperty( string name );
		
		void ApplyProperties( IGUIComponent component );
		void GetProperties( IGUIComponent component );
		
		void AddEvent( string name, Delegate value );
		void RemoveEvent( string name );
		
		
		void ApplyEvents( IGUIComponent component );
		void GetEvents( IGUIComponent component );
		
		
		List<IGUITemplate> ChildTemplates{ get; }
		
		

	}
}
