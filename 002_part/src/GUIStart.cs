using UnityEngine;

[System.Serializable]
public class GUIStart : MonoBehaviour {
	public GameObject[] guiScreens;
	public GameObject[] tutorialScreens;
	/// <summary>
	/// Shows screen 0 at x = 0. The other menu screens sit inactive at x = 2 and the tutorials sit
	/// inactive at x = 4, the same offsets the navigation scripts use.
	/// </summary>
	public void Start() {
		guiScreens[0].active = true;
		guiScreens[1].active = false;
		guiScreens[2].active = false;
		guiScreens[3].active = false;
		guiScreens[4].active = false;
		guiScreens[5].active = false;
		guiScreens[6].active = false;
		int x = 0;
		Vector3 menu_main_position = guiScreens[0].transform.position;
		menu_main_position.x = x;
		guiScreens[0].transform.position = menu_main_position;
		int xx = 2;
		Vector3 menu_settings_position = guiScreens[1].transform.position;
		menu_settings_position.x = xx;
		guiScreens[1].transform.position = menu_settings_position;
		int xxx = 2;
		Vector3 menu_mode_position = guiScreens[2].transform.position;
		menu_mode_position.x = xxx;
		guiScreens[2].transform.position = menu_mode_position;
		int xxxx = 2;
		Vector3 menu_credits_position = guiScreens[3].transform.position;
		menu_credits_position.x = xxxx;
		guiScreens[3].transform.position = menu_credits_position;
		int xxxxx = 2;
		Vector3 menu_selfcars_position = guiScreens[4].transform.position;
		menu_selfcars_position.x = xxxxx;
		guiScreens[4].transform.position = menu_selfcars_position;
		int xxxxxx = 2;
		Vector3 menu_highscores_position = guiScreens[5].transform.position;
		menu_highscores_position.x = xxxxxx;
		guiScreens[5].transform.position = menu_highscores_position;
		int xxxxxxx = 2;
		Vector3 menu_gamemode_position = guiScreens[6].transform.position;
		menu_gamemode_position.x = xxxxxxx;
		guiScreens[6].transform.position = menu_gamemode_position;
		// Tutorials start hidden, and HideTutorialScreen returns them to x = 4 when they are
		// dismissed.
		tutorialScreens[0].active = false;
		tutorialScreens[1].active = false;
		tutorialScreens[2].active = false;
		tutorialScreens[3].active = false;
		tutorialScreens[4].active = false;
		int menu_tutorial_position = 4;
		Vector3 menu_tutorial1_position = tutorialScreens[0].transform.position;
		menu_tutorial1_position.x = menu_tutorial_position;
		tutorialScreens[0].transform.position = menu_tutorial1_position;
		int menu_tutorial2_x = 4;
		Vector3 menu_tutorial2_position = tutorialScreens[1].transform.position;
		menu_tutorial2_position.x = menu_tutorial2_x;
		tutorialScreens[1].transform.position = menu_tutorial2_position;
		int menu_tutorial3_x = 4;
		Vector3 menu_tutorial3_position = tutorialScreens[2].transform.position;
		menu_tutorial3_position.x = menu_tutorial3_x;
		tutorialScreens[2].transform.position = menu_tutorial3_position;
		int menu_tutorial4_x = 4;
		Vector3 menu_tutorial4_position = tutorialScreens[3].transform.position;
		menu_tutorial4_position.x = menu_tutorial4_x;
		tutorialScreens[3].transform.position = menu_tutorial4_position;
		int menu_tutorial5_x = 4;
		Vector3 menu_tutorial5_position = tutorialScreens[4].transform.position;
		menu_tutorial5_position.x = menu_tutorial5_x;
		tutorialScreens[4].transform.position = menu_tutorial5_position;
	}
}
