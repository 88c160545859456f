using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{

/// <summary>
/// Container of a layout, points to a real GUIComponent
/// </summary>
public class GUITemplate : IGUITemplate 
{
	#region Private/Protected Members
	
	private Transform referencedObject;
	private string componentType = "";
	private Dictionary<string, object> propertyDictionary = new Dictionary<string, object>();
	private Dictionary<string, Delegate> eventDictionary = new Dictionary<string, Delegate>();
	private List<IGUITemplate> childTemplates = new List<IGUITemplate>();	
	
	#endregion
	
	public Transform ReferencedObject { 
		get { return referencedObject; }
		set { referencedObject = value; }
	}
		
	#region Public Properties
	
	/// <summary>
	/// We have to store the ComponentType in the template because for a null ReferencedObject
	/// string ComponentType = this.ReferencedObject.GetComponent<AGUIComponent>().GetType().ToString ();
	/// throws a null Reference exception.
	/// </summary>
	/// <value>
	/// The type of the component.
	/// </value>
	public string ComponentType{
		get{ return componentType;	}
		set{
			componentType = value; 
		}
	}
	
	/// <summary>
	/// Storesall Properties for the GUIComponent EXCEPT for Children 
	/// (the GUILayout handles GUIComponent Order, the ReferencedObjects store the actual Children)
	/// </summary>
	/// <value>
	/// The Key/Value for each serializable property
	/// </value>
	public Dictionary<string, object> PropertyDictionary{
		get { return propertyDictionary; }
	}
	
	/// <summary>
	/// Stores all Events for the GUIComponent
	/// </summary>
	/// <value>
	/// The Key/Value for each serialize event
	/// </value>
	public Dictionary<string, Delegate> EventDictionary{
		get { return eventDictionary; }
	}

	/// <summary>
	/// A list of children templates
	/// </summary>
	/// <value>
	/// The child templates.
	/// </value>
	public List<IGUITemplate> ChildTemplates{
		get{ return childTemplates; }
	}
	
	#endregion
		
	#region Public Methods
	
	/// <summary>
	/// GUITemplateEditor.Addline add a new empty properties
	/// </summary>
	/// <param name='name'>
	/// String Key value
	/// </param>
	/// <param name='value'>
	/// Object representing the property value
	/// </param>
	public void AddProperty(string name, object value){
		propertyDictionary.Add (name, value);
	}
	
	/// <summary>
	/// GUITemplateEditor.EraseLine
	/// </summary>
	/// <param name='name'>
	/// String Key value
	/// </param>
	public void RemoveProperty(string name){
		propertyDictionary.Remove (name);
	}
	
	/// <summary>
	/// Sends reflexively the dictionary properties values into the GUIComponents
	/// </summary>
	/// <param name='component'>
	/// AGUIComponent representing the referenced GUIComponent
	/// </param>
	public void ApplyProperties(IGUIComponent component){
		
		// Each entry is tried first as-is, then as its string form, then as a Vector4 turned into
		// a Color; only when all three fail is an error logged.
		foreach (KeyValuePair<string, object> pair in propertyDictionary){
			try{
				// GetProperty returns null for an unknown key, so the resulting exception drops
				// into the fallbacks rather than stopping the loop.
				component.GetType().GetProperty(pair.Key).SetValue(component, pair.Value, null);
			}catch{
				try{
					component.GetType().GetProperty(pair.Key).SetValue(component, pair.Value.ToString(), null);
				}catch{
					try{
						// The unboxing cast throws unless the stored value is exactly a Vector4,
						// which sends it to the error log.
						var v4 = (Vector4)pair.Value;
						component.GetType().GetProperty(pair.Key).SetValue(component, new Color (v4.x, v4.y, v4.z, v4.w), null);
					}catch{
						Debug.LogError("Failed SetValue() for " + component.GetType() + " : " + pair.Key + " : " + pair.Value + " : " + (pair.Value == null ? null : pair.Value.GetType()));
					}
				}
			}								
		}
	}
	
	/// <summary>
	/// Takes the properties from the GUIComponet and sets them into the GUITemplate dictionary
	/// </summary>
	/// <param name='component'>
	/// GUIComponent
	/// </param>
	public void GetProperties(IGUIComponent component){		
		// Entries are added with Add, so calling this twice on the same template throws on the
		// first duplicate property name.
		foreach (PropertyInfo property in component.GetType().GetProperties()){
			// only look for public properties that we can read and write and *do not come from the Unity base classes*
			if (property.CanRead && property.CanWrite && 
				!(property.DeclaringType.Equals (typeof (MonoBehaviour)) || // skip MonoBehaviour properties
				  property.DeclaringType.Equals (typeof (UnityEngine.Object)) || // skip UnityEngine.Object properties
				  property.DeclaringType.Equals (typeof (Component))) && // skip Component properties
				property.PropertyType.BaseType != null){
				
				// Only strings, value types, enums and direct subclasses of ScriptableObject or
				// Texture are captured; a deeper subclass such as Texture2D has a different base
				// type and is only logged.
				if (property.PropertyType.Equals (typeof (string)) || property.PropertyType.BaseType.Equals (typeof (ValueType)))
					propertyDictionary.Add (property.Name, property.GetValue (component, null));
				else if (property.PropertyType.BaseType.Equals (typeof (Enum)))
					propertyDictionary.Add (property.Name, property.GetValue (component, null));
				else if (property.PropertyType.BaseType.Equals (typeof (ScriptableObject)) ||
						 property.PropertyType.BaseType.Equals (typeof (Texture)))
					propertyDictionary.Add (property.Name, property.GetValue (component, null));
				
				else
					// let us know what we are NOT handling, so we can add it if we need to
					Debug.LogError (property.Name + " : " + property.PropertyType + " : " + property.PropertyType.BaseType + " : " + property.GetValue (component, null));
			}			
		}		
	}
	
	/// <summary>
	/// GUITemplateEditor.Addline add a new empty events
	/// </summary>
	/// <param name='name'>
	/// String Key value
	/// </param>
	/// <param name='value'>
	/// Delegate representing the Event Delegate
	/// </param>
	public void AddEvent(string name, Delegate value){
		eventDictionary.Add (name, value);
	}
	
	/// <summary>
	/// GUITemplateEditor.EraseLine
	/// </summary>
	/// <param name='name'>
	/// Event Name
	/// </param>
	public void RemoveEvent(string name){
		eventDictionary.Remove (name);
	}
	
	/// <summary>
	/// A key with no matching event, or a delegate of the wrong type, is logged and skipped; the
	/// other events are still applied.
	/// </summary>
	public void ApplyEvents(IGUIComponent component){
		foreach (KeyValuePair<string, Delegate> pair in eventDictionary){
			try{
				component.GetType().GetEvent(pair.Key).AddEventHandler (component, pair.Value);
			}catch{
				Debug.LogError("Failed AddEventHandler() for " + component.GetType() + " : " + pair.Key + " : " + pair.Value);
			}						
		}
	}
	
	public void GetEvents(IGUIComponent component){
		foreach (EventInfo evt in component.GetType().GetEvents ()){
			if (!(evt.DeclaringType.Equals (typeof (MonoBehaviour)) || // skip MonoBehaviour events
				  evt.DeclaringType.Equals (typeof (UnityEngine.Object)) || // skip UnityEngine.Object events
				  evt.DeclaringType.Equals (typeof (Component)))){
			
				// C# events have no raise method; their handlers are read from the private field
				// behind the event, named like it with a lower-case first letter.
				MethodInfo eventRaiser = evt.GetRaiseMethod();
				if (eventRaiser != null){
					Delegate remove = Delegate.CreateDelegate (evt.EventHandlerType, eventRaiser);
					// Add throws if an event of the same name is already in the dictionary.
					eventDictionary.Add (evt.Name, remove);
				}
				else{
					FieldInfo field = evt.DeclaringType.GetField (char.ToLower (evt.Name[0]) + evt.Name.Substring (1), BindingFlags.Instance | BindingFlags.NonPublic);
					Delegate handlers = field == null ? null : (Delegate)field.GetValue (component);
					if (handlers != null)
						eventDictionary.Add (evt.Name, handlers);
				}
			}
		}
	}			
	#endregion
}

}
