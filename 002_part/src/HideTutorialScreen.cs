/*
 * Closes one tutorial overlay when it is pressed and brings up the menu screen it belongs to,
 * chosen by screenName. Each branch activates one guiScreens entry and moves it to x = 0, then
 * moves the paired tutorialScreens entry back to x = 4 and deactivates it. Other menu screens are
 * left as they are, and an unmatched screenName changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class HideTutorialScreen : MonoBehaviour {
	public string screenName;
	public Camera guiCamera;
	public void OnMouseDown() {
		// Fetched before the name check, so an unassigned guiCamera, or one without GUIStart,
		// throws even when screenName matches no branch.
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		if (screenName == "menu_screen_1_tutorial") {
			getScript.guiScreens[0].active = true;
			Vector3 menu_main_position = getScript.guiScreens[0].transform.position;
			menu_main_position.x = 0;
			getScript.guiScreens[0].transform.position = menu_main_position;
			Vector3 menu_tutorial1_position = getScript.tutorialScreens[0].transform.position;
			menu_tutorial1_position.x = 4;
			getScript.tutorialScreens[0].transform.position = menu_tutorial1_position;
			// Moved to x = 4 before being deactivated, matching the position GUIStart gives every
			// tutorial screen, so a later reactivation starts from that parked spot.
			getScript.tutorialScreens[0].active = false;
		}
		else if (screenName == "menu_screen_2_tutorial") {
			getScript.guiScreens[1].active = true;
			Vector3 menu_settings_position = getScript.guiScreens[1].transform.position;
			menu_settings_position.x = 0;
			getScript.guiScreens[1].transform.position = menu_settings_position;
			Vector3 menu_tutorial2_position = getScript.tutorialScreens[1].transform.position;
			menu_tutorial2_position.x = 4;
			getScript.tutorialScreens[1].transform.position = menu_tutorial2_position;
			getScript.tutorialScreens[1].active = false;
		}
		else if (screenName == "menu_screen_3_tutorial") {
			getScript.guiScreens[2].active = true;
			Vector3 menu_mode_position = getScript.guiScreens[2].transform.position;
			menu_mode_position.x = 0;
			getScript.guiScreens[2].transform.position = menu_mode_position;
			Vector3 menu_tutorial3_position = getScript.tutorialScreens[2].transform.position;
			menu_tutorial3_position.x = 4;
			getScript.tutorialScreens[2].transform.position = menu_tutorial3_position;
			getScript.tutorialScreens[2].active = false;
		}
		else if (screenName == "menu_screen_3_1_tutorial") {
			getScript.guiScreens[6].active = true;
			Vector3 menu_gamemode_position = getScript.guiScreens[6].transform.position;
			menu_gamemode_position.x = 0;
			getScript.guiScreens[6].transform.position = menu_gamemode_position;
			Vector3 menu_tutorial5_position = getScript.tutorialScreens[4].transform.position;
			menu_tutorial5_position.x = 4;
			getScript.tutorialScreens[4].transform.position = menu_tutorial5_position;
			getScript.tutorialScreens[4].active = false;
		}
		else if (screenName == "menu_screen_5_tutorial") {
			getScript.guiScreens[4].active = true;
			Vector3 menu_selfcars_position = getScript.guiScreens[4].transform.position;
			menu_selfcars_position.x = 0;
			getScript.guiScreens[4].transform.position = menu_selfcars_position;
			Vector3 menu_tutorial4_position = getScript.tutorialScreens[3].transform.position;
			menu_tutorial4_position.x = 4;
			getScript.tutorialScreens[3].transform.position = menu_tutorial4_position;
			getScript.tutorialScreens[3].active = false;
		}
	}
}
