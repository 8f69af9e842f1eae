/*
 * Fills three score labels from the saved high scores when the object is released under the mouse.
 * Only while RACE_FLAG is 1, it also switches the menu held by the GUIStart on guiCamera to the
 * screen at index 2. The switch follows the same pattern as the other menu buttons: one screen is
 * made active and moved to x = 0, and the other six are made inactive and moved to x = 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIGotoMenu3 : MonoBehaviour {
	public Camera guiCamera;
	public GUIText oneWayText;
	public GUIText twoWayText;
	public GUIText timeText;
	public void OnMouseUp() {
		// Unity objects test false when unassigned, so the labels are filled only if all three are
		// set; one missing label skips all three instead of throwing.
		if (oneWayText && twoWayText && timeText) {
			oneWayText.text = PlayerPrefs.GetInt("HIHG_SCORE_ONE_WAY", 0).ToString();
			twoWayText.text = PlayerPrefs.GetInt("HIHG_SCORE_TWO_WAY", 0).ToString();
			timeText.text = PlayerPrefs.GetInt("HIHG_SCORE_TIME", 0).ToString();
		}
		// With RACE_FLAG at its default 0, or at any value but 1, the labels still update but no
		// screen changes.
		if (PlayerPrefs.GetInt("RACE_FLAG", 0) == 1) {
			GUIStart getScript = guiCamera.GetComponent<GUIStart>();
			getScript.guiScreens[0].active = false;
			getScript.guiScreens[1].active = false;
			getScript.guiScreens[2].active = true;
			getScript.guiScreens[3].active = false;
			getScript.guiScreens[4].active = false;
			getScript.guiScreens[5].active = false;
			getScript.guiScreens[6].active = false;
			// transform.position returns a Vector3 copy, so x is changed on a local and written
			// back, which leaves y and z as they were.
			Vector3 menu_main_position = getScript.guiScreens[0].transform.position;
			menu_main_position.x = 2;
			getScript.guiScreens[0].transform.position = menu_main_position;
			Vector3 menu_settings_position = getScript.guiScreens[1].transform.position;
			menu_settings_position.x = 2;
			getScript.guiScreens[1].transform.position = menu_settings_position;
			Vector3 menu_mode_position = getScript.guiScreens[2].transform.position;
			menu_mode_position.x = 0;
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
			menu_gamemode_position.x = 2;
			getScript.guiScreens[6].transform.position = menu_gamemode_position;
		}
	}
}
