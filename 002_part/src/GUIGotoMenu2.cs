/*
 * On release, shows only the second of the camera's guiScreens: screen 1 becomes active at x = 0,
 * and screens 0 and 2 to 6 are deactivated and moved to x = 2, so guiScreens needs at least seven
 * entries. When animateFlag is the text "true", it also plays DistanceAnimation, enables the
 * camera's MouseOrbit and raises its yMaxLimit to 55. The comparison is exact, so any other value,
 * such as "True", skips these steps.
 */
using UnityEngine;

public class GUIGotoMenu2 : MonoBehaviour
{
	public Camera guiCamera;
	
	public string animateFlag = "false";
	void OnMouseUp()
	{
	
	   MouseOrbit  mouseOrbit = null;
	   //If play distance animation flag is true then only this condition for animation works.
	   mouseOrbit = (MouseOrbit) guiCamera.GetComponent(typeof(MouseOrbit));
  
      if(animateFlag == "true"){
        guiCamera.animation.Play("DistanceAnimation");
        mouseOrbit.enabled = true;
	    mouseOrbit.yMaxLimit = 55;
	    }


       GUIStart guiStart  = (GUIStart) guiCamera.GetComponent(typeof(GUIStart));
       guiStart.guiScreens[0].active = false;  //Level_select_screen
       setPositionX(guiStart.guiScreens[0].transform, 2);
   
       guiStart.guiScreens[1].active = true;
   	   setPositionX(guiStart.guiScreens[1].transform, 0);//vihicle_select_screen
   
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
	   // position returns a Vector3 copy, so it is edited and assigned back.
	   Vector3 position = screen.position;
	   position.x = x;
	   screen.position = position;
	}
}
