/*
 * Scales a GUIText's font size and nonzero margins from a 1120-pixel design width to the current
 * screen width, then sets its pixel offset from anchor strings and margins, once in Start. Within
 * each anchor, every pivot gives the same offset, with one exception: for the left and center x
 * anchors, pivot right subtracts marginRight instead of adding marginLeft. Pressing and releasing
 * on the text clear and set actionFlag on guiCamera's MouseOrbit when guiCamera is assigned.
 */
using UnityEngine;

public class GUIAligmentText : MonoBehaviour
{
	
	//No need to comment here, refer to GUIAligment.cs
	public int marginLeft;
	public int marginRight;
	public int marginTop;
	public int marginBottom;
	public string xAligment = "center";
	public string yAligment = "center";
	public int depth=0;
	public string regPointX = "left";
	public string regPointY = "top";
	public Camera guiCamera;
	public int thisFontSize=0;
	
	//Use this for initialization
	void Start ()
	{
	 		
		
		float width = 1120;//Screen.width for ideal graphic designed on
		float height = 630;//Screen.height for ideal graphic designed on
		
		float x1 = Screen.width;
		float y1 = Screen.height;
		
		
		thisFontSize = transform.guiText.fontSize;
		float x = (x1*thisFontSize)/width;
		// Example: font size 40 on a 560-wide screen gives 560 * 40 / 1120 = 20; the cast
		// truncates, so size 41 gives 20.5 and then 20.
		transform.guiText.fontSize = (int)x;
		
		// x1/width is the same screen factor, so margins scale like the font, even for a font
		// size of 0, and zero margins stay zero.
		marginLeft = (int)((marginLeft == 0) ? marginLeft : x1 * marginLeft /width);
		marginRight = (int)((marginRight == 0) ? marginRight : x1 * marginRight /width);
		marginTop= (int)((marginTop == 0) ? marginTop : x1 * marginTop /width);
		marginBottom = (int)((marginBottom == 0) ? marginBottom : x1 * marginBottom /width);
		
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		
		int locationx = 0;
		int locationy = 0;
		
		//Setting the xAligment and x pivot of gui element.
		switch(xAligment)
		{
		   case "left":
		   		switch(regPointX)
				{
				  case "left":
				  default:
				      locationx  = 0+(int)marginLeft;
				  break;
				
				  case "right":
				      locationx = 0 - (int)marginRight;
				  break;
				
				  case "center":
				      locationx = 0+(int)marginLeft;
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointX)
				{
				  case "left":
				  default:
				      // screenWidth is an int, so /2 is integer division: a 1121-pixel screen
				      // gives 560 before marginLeft is added.
				      locationx  = (int)screenWidth/2+(int)marginLeft;
				  break;
				
				  case "right":
				      locationx = (int)screenWidth/2 - (int)marginRight;
				  break;
				
				  case "center":
				      locationx = (int)screenWidth/2+(int)marginLeft;
				  break;
				}
		  break;
		  
		  case "right":
		        switch(regPointX)
				{
				  case "left":
				  default:
				      // Every right-anchor pivot gives screenWidth - marginRight, so marginRight
				      // pulls the offset left from the right edge.
				      locationx  = (int)screenWidth - (int)marginRight;
				  break;
				
				  case "right":
				      locationx = (int)screenWidth  - (int)marginRight;
				  break;
				
				  case "center":
				      locationx = (int)screenWidth - (int)marginRight;
				  break;
				}
		  
		  break;
		}
		
		//Setting the yAligment and y pivot
		switch(yAligment)
		{
		   case "top":
		   		switch(regPointY)
				{
				  case "bottom":
				      // y grows upward, so the top anchor subtracts marginTop from screenHeight;
				      // marginBottom is read only by the center and bottom anchors and is added.
				      locationy  = screenHeight - (int)marginTop;
				  break;
				
				  case "top":
				  default:
				      locationy = screenHeight - (int)marginTop;
				  break;
				
				  case "center":
				      locationy = screenHeight - (int)marginTop;
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)screenHeight/2 + (int)marginBottom;
				  break;
				
				  case "top":
				  default:
				      locationy = (int)screenHeight/2 + (int)marginBottom;
				  break;
				
				  case "center":
				      locationy = (int)screenHeight/2 + (int)marginBottom;
				  break;
				}
		  break;
		  
		  case "bottom":
		        switch(regPointY)
				{
				  case "bottom":
				      locationy  = 0 + (int)marginBottom;
				  break;
				
				  case "top":
				  default:
				      locationy = 0 + (int)marginBottom;
				  break;
				
				  case "center":
				      locationy = 0 + (int)marginBottom;
				  break;
				}
		  
		  break;
		}
		
		// pixelOffset returns a Vector2 copy, so it is edited and assigned back for the change to
		// apply.
		Vector2 offset = transform.guiText.pixelOffset;
		offset.x = locationx;//left
		offset.y=locationy;//top
		transform.guiText.pixelOffset = offset;
		Vector3 position = transform.position;
		position.z = depth;
		transform.position = position;
	}

	
	
	/// <summary>
	/// OnMouseDown and OnMouseUp bracket a press: actionFlag is false while the press lasts and
	/// true afterwards, whatever its value before.
	/// </summary>
	void OnMouseDown()
	{

    	if(guiCamera)
	    {
		  MouseOrbit mouseOrbit = (MouseOrbit) guiCamera.GetComponent(typeof(MouseOrbit));
		  mouseOrbit.actionFlag = false;
		  
		}
	}
	
	void OnMouseUp()
	{
	    if(guiCamera)
		{
		  MouseOrbit mouseOrbit = (MouseOrbit) guiCamera.GetComponent(typeof(MouseOrbit));
		  mouseOrbit.actionFlag = true;
		  
		}
	}
	
	void OnGUI()
	{
	}
}
