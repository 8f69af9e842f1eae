/*
 * Switches the menu held by the GUIStart on guiCamera to the screen at index 4 when the object is
 * released under the mouse. That screen is made active and moved to x = 0, and all six others are
 * made inactive and moved to x = 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIGotoMenu5 : MonoBehaviour {
	public Camera guiCamera;
	public void OnMouseUp() {
		// guiCamera must carry a GUIStart whose guiScreens has at least seven entries; otherwise
		// the lookup or the indexing below throws, possibly after some screens have already been
		// changed.
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		getScript.guiScreens[0].active = false;
		getScript.guiScreens[1].active = false;
		getScript.guiScreens[2].active = false;
		getScript.guiScreens[3].active = false;
		getScript.guiScreens[4].active = true;
		getScript.guiScreens[5].active = false;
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
		menu_selfcars_position.x = 0;
		getScript.guiScreens[4].transform.position = menu_selfcars_position;
		Vector3 menu_highscores_position = getScript.guiScreens[5].transform.position;
		menu_highscores_position.x = 2;
		getScript.guiScreens[5].transform.position = menu_highscores_position;
		Vector3 menu_gamemode_position = getScript.guiScreens[6].transform.position;
		menu_gamemode_position.x = 2;
		getScript.guiScreens[6].transform.position = menu_gamemode_position;
	}
}
