/*
 * Records the chosen game mode, then switches the GUIStart menu on guiCamera to the screen at
 * index 6. That screen becomes the only active one and the only one at x = 0, while the others are
 * parked at x = 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIGotoMenu3_1 : MonoBehaviour {
	public Camera guiCamera;
	public string gameMode;
	public void OnMouseUp() {
		// Only ONE_WAY, TWO_WAY and TIME are saved; any other gameMode, including an empty one,
		// leaves the stored GAME_MODE as it was, yet the screen change below still happens.
		if (gameMode == "ONE_WAY" || gameMode == "TWO_WAY" || gameMode == "TIME") {
			// Save writes the preference at once, so the choice persists even if the app stops
			// before Unity saves preferences on quit.
			PlayerPrefs.SetString("GAME_MODE", gameMode);
			PlayerPrefs.Save();
		}
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		getScript.guiScreens[0].active = false;
		getScript.guiScreens[1].active = false;
		getScript.guiScreens[2].active = false;
		getScript.guiScreens[3].active = false;
		getScript.guiScreens[4].active = false;
		getScript.guiScreens[5].active = false;
		getScript.guiScreens[6].active = true;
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
		Vector3 menu_highscores_position = getScript.guiScreens[5].transform.position;
		menu_highscores_position.x = 2;
		getScript.guiScreens[5].transform.position = menu_highscores_position;
		Vector3 menu_gamemode_position = getScript.guiScreens[6].transform.position;
		menu_gamemode_position.x = 0;
		getScript.guiScreens[6].transform.position = menu_gamemode_position;
	}
}
