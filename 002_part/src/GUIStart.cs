/*
 * Sets the starting state of the menu that the other menu scripts reach through GetComponent on
 * the GUI camera. Screen 0 starts active at x = 0, screens 1 to 6 inactive at x = 2, and all five
 * tutorial screens inactive at x = 4. Later clicks move one screen at a time between these
 * positions, so every script relies on the index layout fixed here.
 */
using UnityEngine;

[System.Serializable]
public class GUIStart : MonoBehaviour {
	/// <summary>
	/// Needs at least seven entries; menu scripts address them by fixed index 0 to 6, and a shorter
	/// array throws partway through Start.
	/// </summary>
	public GameObject[] guiScreens;
	/// <summary>
	/// Needs at least five entries; HideTutorialScreen pairs tutorial 3 with screen 4 and tutorial
	/// 4 with screen 6, so the tutorial and screen indices differ for those two.
	/// </summary>
	public GameObject[] tutorialScreens;
	public void Start() {
		guiScreens[0].active = true;
		guiScreens[1].active = false;
		guiScreens[2].active = false;
		guiScreens[3].active = false;
		guiScreens[4].active = false;
		guiScreens[5].active = false;
		guiScreens[6].active = false;
		Vector3 menu_main_position = guiScreens[0].transform.position;
		menu_main_position.x = 0;
		guiScreens[0].transform.position = menu_main_position;
		Vector3 menu_settings_position = guiScreens[1].transform.position;
		menu_settings_position.x = 2;
		guiScreens[1].transform.position = menu_settings_position;
		Vector3 menu_mode_position = guiScreens[2].transform.position;
		menu_mode_position.x = 2;
		guiScreens[2].transform.position = menu_mode_position;
		Vector3 menu_credits_position = guiScreens[3].transform.position;
		menu_credits_position.x = 2;
		guiScreens[3].transform.position = menu_credits_position;
		Vector3 menu_selfcars_position = guiScreens[4].transform.position;
		menu_selfcars_position.x = 2;
		guiScreens[4].transform.position = menu_selfcars_position;
		Vector3 menu_highscores_position = guiScreens[5].transform.position;
		menu_highscores_position.x = 2;
		guiScreens[5].transform.position = menu_highscores_position;
		Vector3 menu_gamemode_position = guiScreens[6].transform.position;
		menu_gamemode_position.x = 2;
		guiScreens[6].transform.position = menu_gamemode_position;
		tutorialScreens[0].active = false;
		tutorialScreens[1].active = false;
		tutorialScreens[2].active = false;
		tutorialScreens[3].active = false;
		tutorialScreens[4].active = false;
		Vector3 menu_tutorial1_position = tutorialScreens[0].transform.position;
		menu_tutorial1_position.x = 4;
		tutorialScreens[0].transform.position = menu_tutorial1_position;
		Vector3 menu_tutorial2_position = tutorialScreens[1].transform.position;
		menu_tutorial2_position.x = 4;
		tutorialScreens[1].transform.position = menu_tutorial2_position;
		Vector3 menu_tutorial3_position = tutorialScreens[2].transform.position;
		menu_tutorial3_position.x = 4;
		tutorialScreens[2].transform.position = menu_tutorial3_position;
		Vector3 menu_tutorial4_position = tutorialScreens[3].transform.position;
		menu_tutorial4_position.x = 4;
		tutorialScreens[3].transform.position = menu_tutorial4_position;
		Vector3 menu_tutorial5_position = tutorialScreens[4].transform.position;
		menu_tutorial5_position.x = 4;
		tutorialScreens[4].transform.position = menu_tutorial5_position;
	}
}
