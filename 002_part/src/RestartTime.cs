/*
 * When clicked with a level name set, stores that name as EXIT_MODE, sets the time scale back to 1
 * and replaces the times-up screen with the report screen, so ReportNextButton later loads that
 * level.
 */
using System;
using UnityEngine;


[System.Serializable]
public class RestartTime : MonoBehaviour
{
    public string levelName;
    public GameObject reportScreen;
    public GameObject timesUpScreen;


    public virtual bool OnMouseDown()
    {
        if(!string.IsNullOrEmpty(levelName)) {
            PlayerPrefs.SetString("EXIT_MODE",levelName);
            PlayerPrefs.Save();

            Time.timeScale = 1;
            timesUpScreen.active = false;
            reportScreen.active = true;
        }
        return false;
    }
}
