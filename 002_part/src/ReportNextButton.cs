/*
 * Leaves the report screen. The default EXIT_MODE "GARAGE" loads the garage scene asynchronously
 * and feeds its progress to the loading screen. Any other stored name is loaded directly, with no
 * progress shown.
 */
using System;
using UnityEngine;
using System.Collections;


[System.Serializable]
public class ReportNextButton : MonoBehaviour
{
    // load tasks
    public GameObject loadingScreen;
    /// <summary>
    /// This class does not look up loadingJs, so it must be assigned before the garage load starts.
    /// </summary>
    public LoadingScreen loadingJs;


    public virtual IEnumerator OnMouseDown()
    {
        // EXIT_MODE is written by RestartAplication and RestartTime before the report screen
        // appears.
        string levelName = PlayerPrefs.GetString("EXIT_MODE","GARAGE");

        if(levelName == "GARAGE") {
            loadingScreen.active = true;
            yield return StartCoroutine(LoadLevelWithProgress("garage"));
        } else {
            Application.LoadLevel(levelName);
        }
    }


    public virtual IEnumerator LoadLevelWithProgress(string levelToLoad)
    {
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);  // level name

        while (!async.isDone) {

            loadingJs.recentUpdate(async.progress);

            yield return null;
        }
    }
}
