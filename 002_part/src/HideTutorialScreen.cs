using UnityEngine;

[System.Serializable]
public class HideTutorialScreen : MonoBehaviour {
	public string screenName;
	public Camera guiCamera;
	/// <summary>
	/// Dismisses one tutorial overlay by name and shows the menu screen beneath it. Other screens
	/// are not touched, and an unknown name does nothing.
	/// </summary>
	public void OnMouseDown() {
		// guiCamera must carry GUIStart, because its arrays are indexed directly.
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		if (screenName == "menu_screen_1_tutorial") {
			getScript.guiScreens[0].active = true;
			int x = 0;
			Vector3 menu_main_position = getScript.guiScreens[0].transform.position;
			menu_main_position.x = x;
			getScript.guiScreens[0].transform.position = menu_main_position;
			// The overlay goes back to x = 4, where GUIStart parks it, before it is deactivated.
			int xx = 4;
			Vector3 menu_tutorial1_position = getScript.tutorialScreens[0].transform.position;
			menu_tutorial1_position.x = xx;
			getScript.tutorialScreens[0].transform.position = menu_tutorial1_position;
			getScript.tutorialScreens[0].active = false;
		}
		else if (screenName == "menu_screen_2_tutorial") {
			getScript.guiScreens[1].active = true;
			int xxx = 0;
			Vector3 menu_settings_position = getScript.guiScreens[1].transform.position;
			menu_settings_position.x = xxx;
			getScript.guiScreens[1].transform.position = menu_settings_position;
			int xxxx = 4;
			Vector3 menu_tutorial2_position = getScript.tutorialScreens[1].transform.position;
			menu_tutorial2_position.x = xxxx;
			getScript.tutorialScreens[1].transform.position = menu_tutorial2_position;
			getScript.tutorialScreens[1].active = false;
		}
		else if (screenName == "menu_screen_3_tutorial") {
			getScript.guiScreens[2].active = true;
			int xxxxx = 0;
			Vector3 menu_mode_position = getScript.guiScreens[2].transform.position;
			menu_mode_position.x = xxxxx;
			getScript.guiScreens[2].transform.position = menu_mode_position;
			int xxxxxx = 4;
			Vector3 menu_tutorial3_position = getScript.tutorialScreens[2].transform.position;
			menu_tutorial3_position.x = xxxxxx;
			getScript.tutorialScreens[2].transform.position = menu_tutorial3_position;
			getScript.tutorialScreens[2].active = false;
		}
		else if (screenName == "menu_screen_3_1_tutorial") {
			getScript.guiScreens[6].active = true;
			int xxxxxxx = 0;
			Vector3 menu_gamemode_position1 = getScript.guiScreens[6].transform.position;
			menu_gamemode_position1.x = xxxxxxx;
			getScript.guiScreens[6].transform.position = menu_gamemode_position1;
			int xxxxxxxx = 4;
			Vector3 menu_tutorial3_position1 = getScript.tutorialScreens[4].transform.position;
			menu_tutorial3_position1.x = xxxxxxxx;
			getScript.tutorialScreens[4].transform.position = menu_tutorial3_position1;
			getScript.tutorialScreens[4].active = false;
		}
		else if (screenName == "menu_screen_5_tutorial") {
			getScript.guiScreens[4].active = true;
			int xxxxxxxxx = 0;
			Vector3 menu_selfcars_position = getScript.guiScreens[4].transform.position;
			menu_selfcars_position.x = xxxxxxxxx;
			getScript.guiScreens[4].transform.position = menu_selfcars_position;
			int xxxxxxxxxx = 4;
			Vector3 menu_tutorial4_position = getScript.tutorialScreens[3].transform.position;
			menu_tutorial4_position.x = xxxxxxxxxx;
			getScript.tutorialScreens[3].transform.position = menu_tutorial4_position;
			getScript.tutorialScreens[3].active = false;
		}
	}
}
