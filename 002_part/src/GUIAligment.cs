/*
 * Scales a GUITexture laid out for a 1120-pixel-wide screen to the current width, then places its
 * pixel inset using anchor strings (xAligment, yAligment), pivot strings (regPointX, regPointY)
 * and margins. Start scales the size and nonzero margins once and then positions the element;
 * Update repeats only the positioning while updateCalc is true. An unmatched anchor string leaves
 * that coordinate at 0, and an unmatched pivot string takes the default case, left for x and top
 * for y.
 */
using UnityEngine;

public class GUIAligment : MonoBehaviour {
		
	
	//In pixel 0 is default left is to move left from its location/ right is to move right from its location
	public float marginLeft;
	/// <summary>
	/// Read instead of marginLeft when the x anchor is right or the x pivot is right. It is always
	/// subtracted, so a positive value moves the element left.
	/// </summary>
	public float marginRight;
	
	//From Bottom
	public float marginTop;
	/// <summary>
	/// Read for the center and bottom y anchors and always added, moving the element up; marginTop
	/// is read only for the top anchor and is subtracted, moving it down.
	/// </summary>
	public float marginBottom;
	
	//To align x direction
	public string xAligment = "center";
	
	//To align y direction 
	public string yAligment = "center";
	
	//To set z direction of object
	public int depth=0;
	
	//Control x pivot of game object
	public string regPointX = "left";
	
	//Control y pivot of game object
	public string regPointY = "top";
	
	//Main Camera
	public Camera guiCamera;
	
	public float thisWidth;
	public float thisHeight;
	
	/// <summary>
	/// Height divided by width of the unscaled inset; it derives the scaled height from the scaled
	/// width so the aspect ratio is kept.
	/// </summary>
	public float thisHeightRatio;
	
	//If update flag is true, then we will align gui element dynamically
	public bool updateCalc = false;
		
	//Calculate and Setting the location of gui elements.
	void Start () {
		
		thisWidth = transform.guiTexture.pixelInset.width;
		thisHeight = transform.guiTexture.pixelInset.height;
	    thisHeightRatio = thisHeight / thisWidth;

		float width = 1120;//Screen.width for ideal graphic designed on
		float height = 630;//Screen.height for ideal graphic designed on
		
		float x1 = Screen.width;
		float y1 = Screen.height;
		
		
		// Example: a 200 by 100 inset on a 560-pixel-wide screen gives x = 560 * 200 / 1120 = 100,
		// and with a ratio of 0.5, y = 50.
		float x = (x1*thisWidth)/width;
		float y = x * thisHeightRatio;
		
		
		// x / thisWidth equals Screen.width / 1120, and y / thisHeight is the same factor, so
		// every margin scales like the size: marginLeft 20 becomes 10 on a 560-wide screen.
		marginLeft = (marginLeft == 0) ? marginLeft : x * marginLeft /thisWidth;
		marginRight = (marginRight == 0) ? marginRight : x * marginRight /thisWidth;
		marginTop= (marginTop == 0) ? marginTop : y * marginTop /thisHeight;
		marginBottom= (marginBottom == 0) ? marginBottom : y * marginBottom /thisHeight;
		
		// pixelInset returns a Rect copy, so it is edited and assigned back, and this happens
		// before the width and height are read below.
		Rect inset = transform.guiTexture.pixelInset;
		inset.width = x;
		inset.height = y;
		transform.guiTexture.pixelInset = inset;
		
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		
		int locationx = 0;
		int locationy = 0;
		
		float guiTextureWidth = transform.guiTexture.pixelInset.width;
		float guiTextureHeight = transform.guiTexture.pixelInset.height;
		
		//x align and x reg
		switch(xAligment)
		{
		   case "left":
		   		switch(regPointX)
				{
				  case "left":
				  default:
				      // The casts truncate toward zero, so 12.7 becomes 12 and -12.7 becomes -12.
				      locationx  = (int)(0+marginLeft);
				  break;
				
				  case "right":
				      locationx = (int)(0 - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(0-(guiTextureWidth/2)+marginLeft);
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointX)
				{
				  case "left":
				  default:
				      locationx  = (int)(screenWidth/2+marginLeft);
				  break;
				
				  case "right":
				      locationx = (int)(screenWidth/2 - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(screenWidth/2-(guiTextureWidth/2)+marginLeft);
				  break;
				}
		  break;
		  
		  case "right":
		        switch(regPointX)
				{
				  case "left":
				  default:
				      // Pivot left puts the element's left edge at screenWidth - marginRight;
				      // pivot right and pivot center bring its right edge or its middle to that
				      // point instead.
				      locationx  = (int)(screenWidth-marginRight);
				  break;
				
				  case "right":
				      locationx = (int)(screenWidth - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(screenWidth - guiTextureWidth/2 - marginRight);
				  break;
				}
		  
		  break;
		}
		
		//y align and y reg
		switch(yAligment)
		{
		   // Inset y grows upward from the bottom of the screen, so the top anchor measures down
		   // from screenHeight. Pivot top, the default, puts the element's top edge at
		   // screenHeight - marginTop; pivot bottom puts its bottom edge there, and pivot center
		   // its middle.
		   case "top":
		   		switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(screenHeight-marginTop);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(screenHeight - guiTextureHeight - marginTop);
				  break;
				
				  case "center":
				      locationy = (int)(screenHeight-(guiTextureHeight/2) - marginTop);
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(screenHeight/2+marginBottom);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(screenHeight/2 - guiTextureHeight+marginBottom);
				  break;
				
				  case "center":
				      // Example: screen height 630, scaled height 50 and marginBottom 0 give 315 -
				      // 25 = 290, which centres the element vertically.
				      locationy = (int)(screenHeight/2-(guiTextureHeight/2)+marginBottom);
				  break;
				}
		  break;
		  
		  case "bottom":
		        switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(0+marginBottom);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(0 - guiTextureHeight + marginBottom);
				  break;
				
				  case "center":
				      locationy = (int)(0 - guiTextureHeight/2 + marginBottom);
				  break;
				}
		  
		  break;
		}
		
		Rect newInset = transform.guiTexture.pixelInset;
		newInset.x = locationx;//left
		newInset.y=locationy;//top
		transform.guiTexture.pixelInset = newInset;
		Vector3 position = transform.position;
		position.z = depth;
		transform.position = position;
	}
	
	
	//Dynamically do gui align if updateCalc is true.
	public virtual bool Update () {
	
	  // Repeats Start's placement each frame against the current Screen size. The size and margins
	  // are not rescaled, so they keep the values from Start.
	  if(updateCalc == true)
	  {
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		
		int locationx = 0;
		int locationy = 0;
		
		float guiTextureWidth = transform.guiTexture.pixelInset.width;
		float guiTextureHeight = transform.guiTexture.pixelInset.height;
		
		//x align and x reg
		switch(xAligment)
		{
		   case "left":
		   		switch(regPointX)
				{
				  case "left":
				  default:
				      locationx  = (int)(0+marginLeft);
				  break;
				
				  case "right":
				      locationx = (int)(0 - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(0-(guiTextureWidth/2)+marginLeft);
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointX)
				{
				  case "left":
				  default:
				      locationx  = (int)(screenWidth/2+marginLeft);
				  break;
				
				  case "right":
				      locationx = (int)(screenWidth/2 - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(screenWidth/2-(guiTextureWidth/2)+marginLeft);
				  break;
				}
		  break;
		  
		  case "right":
		        switch(regPointX)
				{
				  case "left":
				  default:
				      locationx  = (int)(screenWidth-marginRight);
				  break;
				
				  case "right":
				      locationx = (int)(screenWidth - guiTextureWidth - marginRight);
				  break;
				
				  case "center":
				      locationx = (int)(screenWidth - guiTextureWidth/2 - marginRight);
				  break;
				}
		  
		  break;
		}
		
		//y align and y reg
		switch(yAligment)
		{
		   case "top":
		   		switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(screenHeight-marginTop);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(screenHeight - guiTextureHeight - marginTop);
				  break;
				
				  case "center":
				      locationy = (int)(screenHeight-(guiTextureHeight/2) - marginTop);
				  break;
				}
		  break;
		  
		  
		  case "center":
		      	switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(screenHeight/2+marginBottom);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(screenHeight/2 - guiTextureHeight+marginBottom);
				  break;
				
				  case "center":
				      locationy = (int)(screenHeight/2-(guiTextureHeight/2)+marginBottom);
				  break;
				}
		  break;
		  
		  case "bottom":
		        switch(regPointY)
				{
				  case "bottom":
				      locationy  = (int)(0+marginBottom);
				  break;
				
				  case "top":
				  default:
				      locationy = (int)(0 - guiTextureHeight + marginBottom);
				  break;
				
				  case "center":
				      locationy = (int)(0 - guiTextureHeight/2 + marginBottom);
				  break;
				}
		  
		
		  break;
		}
		
		Rect newInset = transform.guiTexture.pixelInset;
		newInset.x = locationx;//left
		newInset.y=locationy;//top
		transform.guiTexture.pixelInset = newInset;
		Vector3 position = transform.position;
		position.z = depth;
		transform.position = position;
		return false;	
	  }  			
	  return false;
	}
}
