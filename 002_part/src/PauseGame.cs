/*
 * Makes a GUI texture act as a touch pause button. Each frame, Update tests every touch against
 * the texture's pixel inset and passes it to the touch handler for its phase. A touch that begins
 * inside hides the listed screens, remembers which were active, shows the pause screen and sets
 * time scale to zero. showPausedScreen, which ResumeGame calls, shows only the remembered screens
 * again and hides the pause screen. It leaves time scale for the caller to restore.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PauseGame : MonoBehaviour
{
    public Camera cam;
    private object pause;
    public GameObject[] hiddeScreen;
    public GameObject pauseScreen;
    /// <summary>
    /// Holds the screens that were active at the latest pause. It is rebuilt on every pause, so
    /// resuming never brings back a screen that was already hidden before that pause.
    /// </summary>
    public Array pausedScreen = new Array();
    public Rect thisRect;
    public bool beginFlag;

    public virtual bool touchBegin()
    {
        // While beginFlag is set, a new touch does nothing; touchEnded and touchCanceled clear it.
        if (beginFlag == true) return false;
        pause = true;
        pausedScreen = new Array();
        if (hiddeScreen != null)
        {
            foreach (GameObject screen in hiddeScreen)
            {
                if (screen.active == true)
                {
                    pausedScreen.Push(screen);
                }

                // Every listed screen is hidden, but only the ones that were active are
                // remembered.
                screen.active = false;
            }
        }

        pauseScreen.active = true;
        Time.timeScale = 0;
        return false;
    }

    public virtual void touchEnded()
    {
        beginFlag = false;
    }

    public virtual void touchStatic()
    {
    }

    public virtual void touchCanceled()
    {
        beginFlag = false;
    }

    public virtual void Update()
    {
        thisRect = new Rect(transform.guiTexture.pixelInset.x,
            transform.guiTexture.pixelInset.y,
            transform.guiTexture.pixelInset.width,
            transform.guiTexture.pixelInset.height);
        Vector2 positionVector;
        int index = 0;
        Touch[] touches = Input.touches;
        for (int count = touches.Length; index < count; index++)
        {
            positionVector = new Vector2(touches[index].position.x, touches[index].position.y);
            if (touches[index].phase == TouchPhase.Began &&
                thisRect.Contains(positionVector))
            {
                touchBegin();
            }

            if (touches[index].phase == TouchPhase.Ended &&
                thisRect.Contains(positionVector))
            {
                touchEnded();
            }

            if (touches[index].phase == TouchPhase.Canceled &&
                thisRect.Contains(positionVector))
            {
                touchCanceled();
            }

            if (touches[index].phase != TouchPhase.Stationary ||
                !thisRect.Contains(positionVector))
            {
                continue;
            }

            touchStatic();
        }
    }

    public virtual void showPausedScreen()
    {
        if (0 < pausedScreen.length)
        {
            foreach (GameObject screen in pausedScreen)
            {
                screen.active = true;
            }
        }

        pauseScreen.active = false;
    }
}
