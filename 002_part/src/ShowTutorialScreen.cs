/*
 * Reads the GUIStart component on guiCamera and, based on screenName, swaps one menu screen for
 * its tutorial screen. The menu screen is moved to x = 4 and deactivated, and the tutorial screen
 * is activated and moved to x = 0. Names that match no case do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ShowTutorialScreen : MonoBehaviour
{
	public string screenName;
	public Camera guiCamera;
	
	virtual public void OnMouseDown()
	{
		GUIStart guiStart = (GUIStart) guiCamera.GetComponent(typeof(GUIStart));
		
		switch (screenName)
		{
			case "menu_screen_1_tutorial":
				SetPositionX(guiStart.guiScreens[0].transform, 4);
				guiStart.guiScreens[0].active = false;
				guiStart.tutorialScreens[0].active = true;
				SetPositionX(guiStart.tutorialScreens[0].transform, 0);
			break;
			
			case "menu_screen_2_tutorial":
				SetPositionX(guiStart.guiScreens[1].transform, 4);
				guiStart.guiScreens[1].active = false;
				guiStart.tutorialScreens[1].active = true;
				SetPositionX(guiStart.tutorialScreens[1].transform, 0);
			break;
			
			case "menu_screen_3_tutorial":
				SetPositionX(guiStart.guiScreens[2].transform, 4);
				guiStart.guiScreens[2].active = false;
				guiStart.tutorialScreens[2].active = true;
				SetPositionX(guiStart.tutorialScreens[2].transform, 0);
			break;
			
			case "menu_screen_3_1_tutorial":
				// This case does not follow the index pattern of the first three: menu screen 6
				// maps to tutorial 4, and below, menu screen 4 maps to tutorial 3.
				SetPositionX(guiStart.guiScreens[6].transform, 4);
				guiStart.guiScreens[6].active = false;
				guiStart.tutorialScreens[4].active = true;
				SetPositionX(guiStart.tutorialScreens[4].transform, 0);
			break;
			
			case "menu_screen_5_tutorial":
				SetPositionX(guiStart.guiScreens[4].transform, 4);
				guiStart.guiScreens[4].active = false;
				guiStart.tutorialScreens[3].active = true;
				SetPositionX(guiStart.tutorialScreens[3].transform, 0);
			break;
			
			default :
			break;
		}
	}
	
	/// <summary>
	/// Only x changes; y and z keep the target's current world position.
	/// </summary>
	private void SetPositionX(Transform target, float x)
	{
		Vector3 position = target.position;
		position.x = x;
		target.position = position;
	}
}
