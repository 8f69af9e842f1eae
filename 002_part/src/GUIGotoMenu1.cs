/*
 * On release, shows only the first of the camera's guiScreens: screen 0 becomes active at x = 0,
 * and screens 1 to 6 are deactivated and moved to x = 2. It also sets the camera's MouseOrbit
 * yMaxLimit to 20 and plays DistanceOutAnimation only when the orbit distance is below 9.
 * guiScreens must hold at least seven entries.
 */
using UnityEngine;

public class GUIGotoMenu1 : MonoBehaviour
{
	public Camera guiCamera;
	
		
	
	void OnMouseUp()
	{
   
       MouseOrbit  mouseOrbit = (MouseOrbit) guiCamera.GetComponent(typeof(MouseOrbit));
	   mouseOrbit.yMaxLimit = 20;
	   //Play distance animation if distance is less than 9
	   if(mouseOrbit.distance<9)
	       guiCamera.animation.Play("DistanceOutAnimation");
   
       GUIStart guiStart = (GUIStart) guiCamera.GetComponent(typeof(GUIStart));
	   guiStart.guiScreens[0].active = true;
       setPositionX(guiStart.guiScreens[0].transform, 0);//level_select_screen
   
       guiStart.guiScreens[1].active = false;
   	   setPositionX(guiStart.guiScreens[1].transform, 2);//vihicle_select_screen
   
   
       guiStart.guiScreens[2].active = false;
   	   setPositionX(guiStart.guiScreens[2].transform, 2);//vihicle_upgrade_screen
  
   
   
       guiStart.guiScreens[3].active = false;
   	   setPositionX(guiStart.guiScreens[3].transform, 2);    //offer box
   
       guiStart.guiScreens[4].active = false;
   	   setPositionX(guiStart.guiScreens[4].transform, 2); //outofgame screen
   
       guiStart.guiScreens[5].active = false;
   	   setPositionX(guiStart.guiScreens[5].transform, 2); 
   
      guiStart.guiScreens[6].active = false;
   	   setPositionX(guiStart.guiScreens[6].transform, 2); 
  
	}
	
	//Moves a screen horizontally.
	static void setPositionX(Transform screen, float x)
	{
	   // position returns a Vector3 copy, so only x is changed on it before it is assigned back.
	   Vector3 position = screen.position;
	   position.x = x;
	   screen.position = position;
	}
}
