/*
 * Handles a weather choice button. Every third count it posts an interstitial request to the
 * Android activity. It then either checks the price of a locked weather mode or saves the chosen
 * weather and switches the GUIStart menu to the screen at index 3. A locked rainy or snowy mode
 * never reaches the screen change; it opens the confirmation dialog or creditsBox and returns
 * early. OnMouseUp returns false on every path.
 */
using UnityEngine;

[System.Serializable]
public class GUIGotoMenu4 : MonoBehaviour {
	public Camera guiCamera;
	public string weatherMode;
	public GameObject dialogBox;
	public GUIText dialogText;
	public GameObject creditsBox;
	/// <summary>
	/// Runs on the Android UI thread, posted from OnMouseUp; it builds a new instance of the
	/// activity class named in the string, with no arguments, and calls showInterstitial on it.
	/// </summary>
	public void callAnon() {
		AndroidJavaObject interstitial = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity", new object[0]);
		interstitial.Call("showInterstitial");
	}
	public bool OnMouseUp() {
		// EXECUTE_COUNT is only read here and defaults to 1: counts 3, 6 and 9 post the ad
		// request, counts 1, 2 and 4 do not.
		int executeCount = PlayerPrefs.GetInt("EXECUTE_COUNT", 1);
		if (executeCount % 3 == 0) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("runOnUiThread", new AndroidJavaRunnable(callAnon));
		}
		string checkedWeatherMode = PlayerPrefs.GetString("RAINY_MODE", "OFF");
		string checkedSnow = PlayerPrefs.GetString("SNOWY_MODE", "OFF");
		int userMoney = PlayerPrefs.GetInt("USER_MONEY", 5000);
		// A flag still at OFF means the mode is locked. With the default USER_MONEY of 5000, the
		// 25000 check fails and creditsBox opens; with 30000, the price goes into MODE_MONEY for
		// the confirmation step. This method neither deducts money nor changes the flag.
		if (weatherMode == "RAINY" && checkedWeatherMode == "OFF") {
			if (userMoney >= 25000) {
				PlayerPrefs.SetInt("MODE_MONEY", 25000);
				PlayerPrefs.Save();
				dialogText.text = "Are you sure unlock this mode 25.000$ ?";
				dialogBox.active = true;
			}
			else {
				dialogBox.active = false;
				creditsBox.active = true;
			}
			return false;
		}
		if (weatherMode == "SNOWY" && checkedSnow == "OFF") {
			if (userMoney >= 50000) {
				PlayerPrefs.SetInt("MODE_MONEY", 50000);
				PlayerPrefs.Save();
				dialogText.text = "Are you sure unlock this mode 50.000$ ?";
				dialogBox.active = true;
			}
			else {
				dialogBox.active = false;
				creditsBox.active = true;
			}
			return false;
		}
		// Reached when SUNNY is picked or the picked mode's flag is not OFF; an unrecognised
		// weatherMode is not saved but still leads to the screen change.
		if (weatherMode == "SUNNY" || weatherMode == "RAINY" || weatherMode == "SNOWY") {
			PlayerPrefs.SetString("WEATHER_MODE", weatherMode);
			PlayerPrefs.Save();
		}
		GUIStart getScript = guiCamera.GetComponent<GUIStart>();
		getScript.guiScreens[0].active = false;
		getScript.guiScreens[1].active = false;
		getScript.guiScreens[2].active = false;
		getScript.guiScreens[3].active = true;
		getScript.guiScreens[4].active = false;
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
		menu_credits_position.x = 0;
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
		return false;
	}
}
