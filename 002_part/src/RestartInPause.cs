/*
 * Clicking sets time back to normal, hides the pause screen and reloads the all_road scene.
 */
using System;
using UnityEngine;

[Serializable]
public class RestartInPause : MonoBehaviour
{
    public GameObject pauseScreen;

    public virtual void OnMouseDown()
    {
        Time.timeScale = 1f;
        pauseScreen.active = false;
        Application.LoadLevel("all_road");
    }
}
