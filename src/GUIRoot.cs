/*
 * Top-level container that runs on each OnGUI pass while visible. It scales the GUI matrix to the
 * screen according to GUIScaleMode, draws the child tree inside a clipped group, passes a mouse
 * position to subscribers and paints bars over spare screen space. ScaleGUI fills the per-pass
 * offset and border fields that OnGUI and DrawColorBorders then read, so they must run in that
 * order within one pass. A focus request from SetFocus is applied once after drawing and then
 * cleared. EditorDraw is a separate path that shows the children in a scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{

[AddComponentMenu("")]
public class GUIRoot : AGUIContainer, IGUIRoot {
	
	#region Private/Protected Members
	
	private Dictionary<int, int> attributeIds = new Dictionary<int, int>();
	[SerializeField]
	private ColdGUIScaleMode guiScaleMode;
	[SerializeField]
	private bool drawBorders = false;
	[SerializeField]
	private Color borderColor = Color.black;
	[SerializeField]
	private bool usingFullScreen = false;
	/// <summary>
	/// These four values are reset at the start of each visible OnGUI pass, written by ScaleGUI,
	/// and read afterwards for the group rectangle, mouse position and bars.
	/// </summary>
	private float xOffset = 0f;
	private float yOffset = 0f;
	private float borderWidth = 0f;
	private float borderHeight = 0f;
	private Texture2D borderTexture;
	/// <summary>
	/// Holds a pending control name for GUI.FocusControl; an empty string means there is no
	/// request.
	/// </summary>
	private string focusId = "";
	private Delegates.Vector2Delegate mouseOverDelegate;
	
	protected Vector2 editorScrollPosition = Vector2.zero;
	
	#endregion
	
	/// <summary>
	/// Reset to null at the start of each pass; if drawing sets it, the mouse-over event is raised
	/// after the group closes.
	/// </summary>
	public IGUIComponent mouseOverEventSender;
	
	#region Public Properties
	
	public override GUIStyle DefaultStyle { 
		get { 
			// Returns null instead of reading from a missing skin.
			if (!Skin)
				return null;
			else
				return Skin.label; 
		} 
	}
	
	public Dictionary<int, int> AttributeIds{
		get{ return attributeIds; }
	}
	
	public ColdGUIScaleMode GUIScaleMode{
		get{ return guiScaleMode; }
		set{ guiScaleMode = value; }
	}
	
	public bool DrawBorders{
		get{ return drawBorders; }
		set{ drawBorders = value; }
	}
	
	public Color BorderColor{
		get{ return borderColor; }
		set{ borderColor = value; }
	}
	
	public bool UsingFullScreen{
		get{ return usingFullScreen; }
		set{ usingFullScreen = value; }
	}
	
	/// <summary>
	/// In full-screen mode the root reports the current screen size, so ScaleGUI's ratios are 1 and
	/// no scaling, offset or bar results. The setter still stores the base value, which applies
	/// again once full-screen is off.
	/// </summary>
	public override float Width{
		get {
			if (UsingFullScreen)
				return Screen.width;
			else
				return base.Width;
		}
		set{
			base.Width = value;
		}
	}
	
	public override float Height{
		get {
			if (UsingFullScreen)
				return Screen.height;
			else
				return base.Height;
		}
		set{
			base.Height = value;
		}
	}
	
	
	#endregion

	#region Public Methods
	
	/// <summary>
	///	 Scales the GUI according to the GUIScaleMode, draws the children, 
	///  raises the mouse over event and draws the color borders.
	/// </summary>
	void OnGUI(){
		
		if (AbsoluteVisible()){
			mouseOverEventSender = null;
			xOffset = 0f;
			yOffset = 0f;
			borderWidth = 0f;
			borderHeight = 0f;
					
			// save matrix
			var oldMatrix = GUI.matrix;
			// This must run after the resets above and before Width and Height are read; it
			// changes GUI.matrix, which is restored near the end of the pass.
			ScaleGUI();
			
			var scaledWidth = Width;
			var scaledHeight = Height;
			
			// Without scaling, the drawing area becomes the whole screen, and negative offsets
			// from a root larger than the screen are clamped. For example, a screen 800 wide with
			// a root 1000 wide gives xOffset -100, which becomes 0.
			if (GUIScaleMode == ColdGUIScaleMode.NoScale){
				xOffset = Mathf.Max (xOffset, 0f);
				yOffset = Mathf.Max (yOffset, 0f);
				
				scaledWidth = Screen.width;
				scaledHeight = Screen.height;
			}
			
			// rect to draw with scaling
			var scaledDrawingRect = new Rect(xOffset, yOffset, scaledWidth, scaledHeight);						
			
			// set boundary
			GUI.BeginGroup(scaledDrawingRect);
			// draw children relative to the sub-container
			Draw (Vector2.zero);
			// remove boundary
			GUI.EndGroup();
			
			// mouse over events
			if (mouseOverEventSender != null){
				// Removes the group offset so subscribers get coordinates relative to the root's
				// drawing area; for example, mouse x 300 with xOffset 100 gives 200.
				Vector2 currentPosition = Event.current.mousePosition;
				currentPosition.x = currentPosition.x - xOffset;
				currentPosition.y = currentPosition.y - yOffset;
			
				if (mouseOverDelegate != null)
					mouseOverDelegate(this, currentPosition);
			}
			
			// aply color borders
			DrawColorBorders (scaledDrawingRect);
			
			// resore state
			GUI.matrix = oldMatrix;
			
			// Cleared after use, so each SetFocus call forces focus only once.
			if (!string.IsNullOrEmpty (focusId)){
				GUI.FocusControl(focusId);
				focusId = "";
			}
		}
	}
	
	/// <summary>
	/// Paints bars with a 1x1 texture of BorderColor. In ScaleToFit these are the two bars on the
	/// axis where ScaleGUI recorded spare space, drawn while the scaled matrix is still active. In
	/// NoScale they are strips along the screen edges. The other modes draw none.
	/// </summary>
	private void DrawColorBorders(Rect scaledDrawingRect){
		if (DrawBorders){		
			if (borderTexture == null)
				borderTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			
			// The pixel is rewritten and uploaded on every call, so a BorderColor change shows in
			// the same pass.
			borderTexture.SetPixel(0, 0, BorderColor);
			borderTexture.Apply();
			
			if (GUIScaleMode == ColdGUIScaleMode.ScaleToFit){
				var borderApplied = false;
			
				var leftRect = scaledDrawingRect;
				var rightRect = scaledDrawingRect;
			
				// Only one axis has spare space in this mode. For a 1600x900 screen and an 800x600
				// root, resOverall is 1.5 and borderWidth is about 133.3. The left bar then starts
				// at 266.7, which scales about the center to screen x 0 with width 200.
				if (borderWidth != 0f){
					leftRect.x -= Mathf.Abs (borderWidth);
					leftRect.width = Mathf.Abs (borderWidth);
					rightRect.x += rightRect.width;
					rightRect.width = Mathf.Abs (borderWidth);
					borderApplied = true;
				}
				else if (borderHeight != 0f){
					leftRect.y -= Mathf.Abs (borderHeight);
					leftRect.height = Mathf.Abs (borderHeight);
					rightRect.y += rightRect.height;
					rightRect.height = Mathf.Abs (borderHeight);
					borderApplied = true;
				}
				
				if (borderApplied){						
					GUI.DrawTexture(leftRect, borderTexture);
					GUI.DrawTexture(rightRect, borderTexture);
				}
			}
			else if (GUIScaleMode == ColdGUIScaleMode.NoScale){
				var borderApplied = false;
			
				var topRect = new Rect();
				var bottomRect = new Rect();
				var leftRect = new Rect();
				var rightRect = new Rect();
			
				// Here borderWidth is the whole spare width, so each side strip is half of it. For
				// a screen 1000 wide and a root 800 wide, two 100-pixel strips sit at x 0 and x
				// 900.
				if (borderWidth > 0f){
					leftRect.width = Mathf.Abs (borderWidth) * 0.5f;
					leftRect.height = Screen.height;
					rightRect.width = leftRect.width;
					rightRect.height = leftRect.height;
					rightRect.x = Screen.width - rightRect.width;
					borderApplied = true;
				}
				// bottomRect is placed at y 0, the top of the screen, and topRect at the bottom
				// edge, because GUI y grows downward.
				if (borderHeight > 0f){
					bottomRect.width = Screen.width;
					bottomRect.height = Mathf.Abs (borderHeight) * 0.5f;
					topRect.width = bottomRect.width;
					topRect.height = bottomRect.height;
					topRect.y = Screen.height - topRect.height;
					borderApplied = true;
				}
				// Rectangles left at zero size, on an axis with no spare space, draw nothing.
				if (borderApplied){						
					GUI.DrawTexture(leftRect, borderTexture);
					GUI.DrawTexture(bottomRect, borderTexture);
					GUI.DrawTexture(rightRect, borderTexture);
					GUI.DrawTexture(topRect, borderTexture);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Only stores the name; OnGUI applies it at the end of its next visible pass.
	/// </summary>
	public void SetFocus(string id){
		focusId = id;
	}	
	
	/// <summary>
	/// Draws the children inside a scroll view for the editor
	/// </summary>
	public void EditorDraw(){
		
		if (AbsoluteVisible()){
			
			if (toDestroy != null){
				DestroyImmediate (toDestroy);
				toDestroy = null;
			}
			
			// The layout's content size sets the scrollable area, while GetComponentSize gives the
			// visible viewport.
			var contentSize = Layout.GetContentSize (this, Children);
			
			editorScrollPosition = GUI.BeginScrollView(GetComponentSize(), editorScrollPosition, contentSize);

			Layout.DrawChildren(this, Children, Vector2.zero);
			
			GUI.EndScrollView();
		
		}
	}
	
	/// <summary>
	/// Sends a mouse over CurrentPosition event to all subscribing objects
	/// </summary>
	public event Delegates.Vector2Delegate MouseOverDelegate {
		add { lock (this) mouseOverDelegate += value; }
		remove { lock (this) mouseOverDelegate -= value; }
	}
	
	/// <summary>
	/// Computes screen-to-root ratios and, for each mode, sets the matrix scale, the centering
	/// offsets and the spare-space borders.
	/// </summary>
	void ScaleGUI()
	{
		var resWidth = Screen.width / Width;
       	var resHeight = Screen.height / Height;
        
		switch (GUIScaleMode){
				
			// Each axis is scaled separately about the top-left corner, so an 800x600 root on
			// 1600x900 is stretched by 2 and 1.5 and its aspect ratio is lost. The offsets stay 0.
			case ColdGUIScaleMode.StretchToFill:
				GUIUtility.ScaleAroundPivot(new Vector2(resWidth,resHeight),Vector2.zero);
				break;
				
			case ColdGUIScaleMode.ScaleToFit:
		       	// The smallest ratio of the two.
				var resOverall = Mathf.Min(resWidth,resHeight);
		        
				// Record border width or height: half the spare screen, in the scaled units the
				// bars are drawn in.
				if(resWidth > resOverall){
					borderWidth = (Screen.width / resOverall - Width) * 0.5f;
				}else if( resHeight > resOverall ){
		            borderHeight = (Screen.height / resOverall - Height) * 0.5f;
				}	
				
				// These offsets center the unscaled root on screen, and scaling about the screen
				// center keeps it centered.
				xOffset = (Screen.width - Width) * 0.5f;
				yOffset = (Screen.height - Height) * 0.5f;
				
		       	GUIUtility.ScaleAroundPivot(Vector2.one * resOverall, 
					new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
				break;
				
			// The larger ratio makes the root cover the whole screen and crops the overflowing
			// axis; ratios 2 and 1.5 scale by 2. The borders stay 0, so no bars are drawn.
			case ColdGUIScaleMode.ScaleAndCrop:
		        // The largest ratio of the two.
				var resOverall1 = Mathf.Max(resWidth,resHeight);
				
				xOffset = (Screen.width - Width) * 0.5f;
				yOffset = (Screen.height - Height) * 0.5f;
		
		        GUIUtility.ScaleAroundPivot(Vector2.one * resOverall1, 
					new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
				break;
				
			case ColdGUIScaleMode.NoScale:
				// Leaves the matrix unchanged. The borders hold the full spare space, negative
				// when the root is larger, and the centering offsets are later clamped in OnGUI.
				borderWidth = Screen.width - Width;
				borderHeight = Screen.height - Height;
				xOffset = (Screen.width - Width) * 0.5f;
				yOffset = (Screen.height - Height) * 0.5f;
				break;
		}
	}
	
	/// <summary>
	/// Returns the scroll position from the last EditorDraw; the runtime OnGUI path does not touch
	/// it.
	/// </summary>
	public Vector2 ScrollOffset(){
		return editorScrollPosition;
	}
	#endregion
	
}

}
