/*
 * Leaves play from the game-over screen. It detaches the camera, destroys traffic cars, GUI
 * screens, roads and the tracker, and resets time scale. It stores EXIT_MODE as "GARAGE" and swaps
 * the game-over screen for the report screen.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GotoGarageWithReport : MonoBehaviour
{
	public GameObject gameOverScreen;
	
	public GameObject reportScreen;
	
	public virtual void OnMouseDown()
	{
		// Detaching first keeps the camera alive if it is parented under the tracker, which is
		// destroyed below.
		Camera.mainCamera.transform.parent = null;
		GameObject[] trafficCars = GameObject.FindGameObjectsWithTag("TrafficCarPrefab");
		GameObject tracker = GameObject.Find("tracker");
		GameObject[] GUIScreen = GameObject.FindGameObjectsWithTag("GUIScreen");
		GameObject[] roadPrefabs = GameObject.FindGameObjectsWithTag("Road");
		foreach (GameObject traffic in trafficCars)
		{
			UnityEngine.Object.Destroy(traffic);
		}
		foreach (GameObject guiScreen in GUIScreen)
		{
			UnityEngine.Object.Destroy(guiScreen);
		}
		foreach (GameObject roadPrefab in roadPrefabs)
		{
			UnityEngine.Object.Destroy(roadPrefab);
		}
		UnityEngine.Object.Destroy(tracker);
		// Undoes any pause or slow motion left from play.
		Time.timeScale = 1f;
		PlayerPrefs.SetString("EXIT_MODE", "GARAGE");
		PlayerPrefs.Save();
		gameOverScreen.active = false;
		reportScreen.active = true;
	}
}
