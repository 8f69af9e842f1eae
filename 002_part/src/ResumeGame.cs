/*
 * Clicking resumes: the PauseGame on pauseButton restores its hidden screens, then game time
 * restarts.
 */
using System;
using UnityEngine;

[Serializable]
public class ResumeGame : MonoBehaviour
{
    public GameObject pauseButton;

    public virtual void OnMouseDown()
    {
        PauseGame pauseGame;
        pauseGame = (PauseGame) pauseButton.GetComponent(typeof(PauseGame));
        pauseGame.showPausedScreen();
        Time.timeScale = 1f;
    }
}
