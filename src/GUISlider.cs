/*
 * Horizontal slider that draws between MinValue and MaxValue with a thumb style taken from the
 * skin. It stores the value the control returns and raises SliderDelegate only when dragging
 * changed it.
 */
using UnityEngine;


namespace ALVITIA.Apex.ColdGUI
{
[AddComponentMenu("")]
public class GUISlider : AGUIComponent {
	[SerializeField] [HideInInspector]
	private string customThumbStyleName = "";
	
	#region private/Protected Members
	
	[SerializeField]
	private float value;
	[SerializeField]
	private float minValue;
	[SerializeField]
	private float maxValue;
	private Delegates.FloatDelegate sliderDelegate;
	
	#endregion
	
	
	#region Public Properties
	
	public override GUIStyle DefaultStyle {
		get { return Skin.horizontalSlider; }
	}
	
	public float Value{
		get{ return value; }
		set{ this.value = value; }
	}
	
	public float MinValue{
		get{ return minValue; }
		set{ minValue = value; }
	}
	
	public float MaxValue{
		get{ return maxValue; }
		set{ maxValue = value; }
	}
	
	public string CustomThumbStyleName{
		get{ return customThumbStyleName; }
		set{ customThumbStyleName = value; }
	}
	
	/// <summary>
	/// The thumb style is looked up in order: a skin style named CustomThumbStyleName, then a name
	/// of the form "Element N" read as index N into the skin's custom styles, then the skin's
	/// default slider thumb. For example, "Element 2" with no style of that name picks
	/// customStyles[2].
	/// </summary>
	public GUIStyle ThumbStyle
	{
		get{
			GUIStyle value = null;
			if (!string.IsNullOrEmpty (CustomThumbStyleName))
				value = Skin.FindStyle(CustomThumbStyleName);
			if (value == null && CustomThumbStyleName.StartsWith("Element "))
					value = Skin.customStyles[ int.Parse(CustomThumbStyleName.Split(' ')[1].Trim()) ];
			if (value == null)
				value = Skin.horizontalSliderThumb;
			return value;
		}
	}
	
	#endregion

	
	#region Public Methods
	
	public override void Draw (Vector2 cumulativeOffset)
	{

		var r = GetComponentSize();
		r.x += cumulativeOffset.x;
		r.y += cumulativeOffset.y;

		float oldValue = value;
		float newValue = GUI.HorizontalSlider(r, Value, MinValue, MaxValue, Style, ThumbStyle);
			
		// The comparison is exact, so any change the control returns, however small, updates Value
		// and fires the event once.
		if (newValue != oldValue){
			Value = newValue;
			
			//fire off the SliderDelegate if available
			if (sliderDelegate != null)
				sliderDelegate(this, Value);
		}
	}
	
	#endregion
	
	
	#region Public Variables
	
	public event Delegates.FloatDelegate SliderDelegate {
		add { lock (this) sliderDelegate += value; }
		remove { lock (this) sliderDelegate -= value; }
	}
	
	#endregion
}

}
