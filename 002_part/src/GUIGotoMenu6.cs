/*
 * Closes selfBox, then switches the GUIStart menu on guiCamera to the screen at index 5. That
 * screen becomes the only active one and the only one at x = 0, while the rest sit at x = 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIGotoMenu6 : MonoBehaviour {
	public Camera guiCamera;
	public GameObject selfBox;
	public void OnMouseUp() {
		// selfBox is hidden first, so an unassigned selfBox throws before any screen is touched
		// and the menu stays as it was.
		selfBox.active = false;
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		getScript.guiScreens[0].active = false;
		getScript.guiScreens[1].active = false;
		getScript.guiScreens[2].active = false;
		getScript.guiScreens[3].active = false;
		getScript.guiScreens[4].active = false;
		getScript.guiScreens[5].active = true;
		getScript.guiScreens[6].active = false;
		Vector3 menu_main_position = getScript.guiScreens[0].transform.position;
		menu_main_position.x = 2;
		getScript.guiScreens[0].transform.position = menu_main_position;
		Vector3 menu_settings_position = getScript.guiScreens[1].transform.position;
		menu_settings_position.x = 2;
		getScript.guiScreens[1].transform.position = menu_settings_position;
		Vector3 menu_mode_position = getScript.guiScreens[2].transform.position;
		menu_mode_position.x = 2;
		getScript.guiScreens[2].transform.position = menu_mode_position;
		Vector3 menu_credits_position = getScript.guiScreens[3].transform.position;
		menu_credits_position.x = 2;
		getScript.guiScreens[3].transform.position = menu_credits_position;
		Vector3 menu_selfcars_position = getScript.guiScreens[4].transform.position;
		menu_selfcars_position.x = 2;
		getScript.guiScreens[4].transform.position = menu_selfcars_position;
		// Index 5 is the one screen set to 0 here; copying position, changing x and writing it
		// back keeps each screen's y and z.
		Vector3 menu_highscores_position = getScript.guiScreens[5].transform.position;
		menu_highscores_position.x = 0;
		getScript.guiScreens[5].transform.position = menu_highscores_position;
		Vector3 menu_gamemode_position = getScript.guiScreens[6].transform.position;
		menu_gamemode_position.x = 2;
		getScript.guiScreens[6].transform.position = menu_gamemode_position;
	}
}
