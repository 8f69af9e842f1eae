using UnityEngine;

public class Direction : MonoBehaviour
{
		
	
	
	public GameObject carContainer;
	//To access movement related variables
	public Movement movement;
		
	//Left direction texture
	public Texture directTexture;
	
	public float newWidth;
    public float newHeight;
	
	//To rotate the wheel texture when the wheel pivot rotaes this variables are used.
	public float angle =0;
	
	//To rotate the wheel pivot when the finger move more than wheel radius.
	public float angle2 = 0;
	
	//To control the texture according to wheel movements.
	public bool action = false;
	
	public bool action2 = false;
	
	/// <summary>
	/// A value of -1 means no finger owns the wheel.
	/// </summary>
	public int fingerId = -1;
	
	//To calculate the finger moves in the direction button.
	public Rect direcRect;
	
	//Use this for initialization
	void Start () {
	
	    //By default it will be sensor mode so disabling the wheel button.
		if(PlayerPrefs.GetString("CONTROLLER_MODE","SENSOR") == "SENSOR")
		   transform.active = false;
		
		
		// The wheel art is 460 by 460 on a 1120-wide design screen. On a 1920-wide screen newWidth
		// is 1920*460/1120, about 788.6.
		float targetWidth =460;// This is the ideal width.
	    float targetHeight = 460; //This is the ideal height.
	    float targetAspect = targetHeight/targetWidth; //Ideal height/width ratio
	
      // current screen size
      float width = 1120;//Screen.width for ideal graphic designed on
	  float height = 630;//Screen.height for ideal graphic designed on
      float screenWidth = Screen.width;
	  float screenHeight = Screen.height;
 
      // scale the wheel to the current screen width
      newWidth = screenWidth * targetWidth / width;
	  // The target aspect is 1, so the wheel stays square on any screen ratio.
	  newHeight = newWidth * targetAspect;
	  
	  //Initilalize the variable.
	  //Divide the full area in the two part one for direction and other for abilities.
	  direcRect = new Rect(0,0,Screen.width/2,Screen.height);
	  movement = (Movement) carContainer.GetComponent(typeof(Movement));
	}

	//Draws the wheel and handles the finger input on it.
	void OnGUI () {
		// OnGUI runs for several events a frame; the wheel is drawn and moved once, on Repaint.
		if (Event.current.type != EventType.Repaint) return;
		
		//Rotating wheel pivot 
		GUIUtility.RotateAroundPivot(angle2, new Vector2(75,Screen.height));
		//Drawing direction button.
        GUI.DrawTexture(new Rect(75-newWidth/2,Screen.height-newHeight/2,newWidth,newHeight),directTexture, ScaleMode.StretchToFill, true, 0);
		
		//For finger touch done
		foreach (Touch touch in Input.touches) {
		  //If it occur in wheel region.
	      if(  direcRect.Contains(touch.position)){
		   // Handle finger movements based on touch phase
		   //If id is not set already then.
		   if(fingerId == -1) fingerId = touch.fingerId;
		     
			 //If there is same finger then move ahead
		     if(touch.fingerId == fingerId){
		     
			 //Based on touch phase checking the different conditions.
	   
	     		TouchPhase phase = touch.phase;
	     		if (phase == TouchPhase.Began)//if finger press down
				{
				  //Texture of wheel should be rotate.
				  action = true;
				  action2 = true;
			   }
			    else if (phase == TouchPhase.Ended) {//if finger is raised in the air
					  //No need to rotate wheel
		              action = false;
				      
					  action2 = false;
					  // Releasing the finger frees the wheel for the next touch.
					  fingerId = -1;
					  
					 //Making angle from current to zero
		              angle =Mathf.SmoothStep(angle,0,0.2f);
		              // whellPosX is angle divided by 40, so an angle of 10 gives 0.25.
		              movement.whellPosX = angle/40;
				      
	       		}
	   			else if (phase == TouchPhase.Stationary) {//if finger is stationary
	          		  // A stationary finger lets angle ease back to zero below, but action2 stays
	          		  // true, so angle2 holds.
	          		  action = false;
		   
				}
				else if (phase == TouchPhase.Moved) {//if finger is moved
				      
					  action = true;
					    
					  
					  //Rotating the wheel according to finger.
					  
					  Vector2 vec = touch.deltaPosition;
					  
					  //This statement is ony used when the finger moves more than the wheel radius.
					   angle2+=vec.x;
					  
					  // The clamp applies only to angle, since angle2 has already taken the raw
					  // horizontal delta.
					  vec.x = vec.x <= 0.25f? vec.x : 0.25f;
					  vec.x = vec.x >= -0.25f? vec.x : -0.25f;
					  // SmoothStep at t=0.5 lands halfway, so one move step changes angle by at
					  // most 0.125.
					  angle =Mathf.SmoothStep(angle,angle+vec.x,0.5f);
		              movement.whellPosX = angle/40;
				}
				else if (phase == TouchPhase.Canceled) {//When different event occur
		           
				      action = false;
					 
					  action2 = false;
					  fingerId = -1;
					  
					  
					  //Sometimes touch ended does not occur if the accidental situation
					  //So hence again we are setting the angle to zero.
					 angle = Mathf.SmoothStep(angle,0,0.2f);
					 movement.whellPosX = angle/40;
				      
				}
		      
		    }
		  }
		  //The finger that owns the wheel frees it wherever it is raised.
		  else if (touch.fingerId == fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
		      action = false;
		      action2 = false;
		      fingerId = -1;
		  }
		}
		
		//Normal wheel return to its original position.
		if(!action)
		{
		    // SmoothStep at t=0.2 covers about 10.4% of the way per frame, so an angle of 10 drops
		    // to about 8.96.
		    angle = Mathf.SmoothStep(angle,0,0.2f);
		    movement.whellPosX = angle/40;
		
		}
		
		//Wheel pivot returns to its original position.
		if(!action2)
		      angle2 = Mathf.SmoothStep(angle2,0,0.2f);
		      
	}
}
