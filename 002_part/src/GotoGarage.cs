/*
 * Tears down the driving scene on click, as the other garage exits do. It then shows a loading
 * screen and loads the "garage" level asynchronously. While the level loads, each frame's progress
 * goes to the LoadingScreen component.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GotoGarage : MonoBehaviour
{
	public GameObject loadingScreen;
	
	public LoadingScreen loadingJs;
	
	/// <summary>
	/// Returning IEnumerator makes Unity run this handler as a coroutine, so it can wait on the
	/// level load.
	/// </summary>
	public virtual IEnumerator OnMouseDown()
	{
		Camera.mainCamera.transform.parent = null;
		GameObject[] trafficCars = GameObject.FindGameObjectsWithTag("TrafficCarPrefab");
		GameObject tracker = GameObject.Find("tracker");
		GameObject[] GUIScreen = GameObject.FindGameObjectsWithTag("GUIScreen");
		GameObject[] roadPrefabs = GameObject.FindGameObjectsWithTag("Road");
		loadingScreen.active = true;
		// Fetched before teardown because LoadLevelWithProgress calls it every frame.
		loadingJs = (LoadingScreen) loadingScreen.GetComponent(typeof(LoadingScreen));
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
		Time.timeScale = 1f;
		PlayerPrefs.SetString("EXIT_MODE", "GARAGE");
		PlayerPrefs.Save();
		// Waits until the nested load coroutine finishes.
		yield return StartCoroutine_Auto(LoadLevelWithProgress("garage"));
	}
	
	public virtual IEnumerator LoadLevelWithProgress(string levelToLoad)
	{
		AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
		// Progress is reported once per frame, with a value from 0 to 1, until the operation
		// reports done.
		while (!async.isDone)
		{
			loadingJs.recentUpdate(async.progress);
			yield return null;
		}
	}
}
