/*
 * Handles a click on the time's-up screen. It detaches the camera, then destroys all traffic cars,
 * GUI screens, road pieces and the tracker. It restores normal time scale, saves EXIT_MODE as
 * "GARAGE" in PlayerPrefs and shows the report screen.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameOverTime : MonoBehaviour
{
	public GameObject timesUpScreen;

	public GameObject reportScreen;
	
	public virtual void OnMouseDown()
	{
		// Detaching first keeps the camera alive if it is a child of the tracker, which is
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
		timesUpScreen.active = false;
		reportScreen.active = true;
	}
}
