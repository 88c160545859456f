using System;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/// <summary>
	/// A single-line text input drawn with Unity IMGUI, with optional masking. Each Draw moves the
	/// cached rect by the accumulated offset and draws the field. When the returned string differs
	/// from the stored one, the new text is stored and InputDelegate is raised with it.
	/// </summary>
	[AddComponentMenu("")]
	public class GUITextField : ALVITIA.Apex.ColdGUI.AGUIComponent
	{
		public override GUIStyle DefaultStyle
		{
			get
			{
				return Skin.textField;
			}
		}
		
		[SerializeField]
		private string text = "";
		
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				this.text = value;
			}
		}
		
		/// <summary>
		/// Zero or any negative value means no limit, because Draw passes -1 in those cases.
		/// </summary>
		[SerializeField]
		private int maxChars = -1;
		
		public int MaxChars
		{
			get
			{
				return maxChars;
			}
			set
			{
				maxChars = value;
			}
		}

		[SerializeField]
		private bool displayAsPassword;

		/// <summary>
		/// The setter is private, so the value comes only from the serialized field.
		/// </summary>
		public bool DisplayAsPassword
		{
			get
			{
				return this.displayAsPassword;
			}
			private set
			{
				this.displayAsPassword = value;
			}
		}

		private ALVITIA.Apex.ColdGUI.Delegates.StringDelegate inputDelegate;
		
		public event ALVITIA.Apex.ColdGUI.Delegates.StringDelegate InputDelegate
		{
			// Synchronized locks on the instance while a handler is added or removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				inputDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				inputDelegate -= value;
			}
		}

		public override void Draw(Vector2 cumulativeOffset)
		{
			if(!DisplayAsPassword)
			{
				Rect componentSize = GetComponentSize();
				
				componentSize.x += cumulativeOffset.x;
				componentSize.y += cumulativeOffset.y;
				
				// GUI.TextField returns the edited string on every call, so comparing it with Text
				// makes the event fire only on a real change and not on every repaint.
				string newValue = GUI.TextField(componentSize, Text, MaxChars > 0 ? MaxChars : -1, Style);
				
				if(!newValue.Equals(Text))
				{	
					Text = newValue;
					
					if(inputDelegate != null)
					{
						inputDelegate(this, Text);
					}
				}
			}
			else
			{
				Rect componentSize = GetComponentSize();

				componentSize.x += cumulativeOffset.x;
				componentSize.y += cumulativeOffset.y;

				// Each character is shown as '*'; otherwise the flow matches the plain branch.
				string newValue = GUI.PasswordField(componentSize, Text, '*', MaxChars > 0 ? MaxChars : -1, Style);

				if (!newValue.Equals(Text))
				{
					Text = newValue;

					if (inputDelegate != null)
					{
						inputDelegate(this, Text);
					}
				}
			}
		}
	}
}
