/*
 * Enters the rocket targeting screen when its button is tapped. touchBegin freezes the player and
 * every TrafficCar, mutes game sound, hides the bonus GUI and the listed screens, shows
 * rocketScreen with its audio, and lifts the camera into a high tilted pose before playing the
 * ChooseRocketTarget animation. DestroyMilitaryBase later undoes the freeze, the camera pose and
 * the muting.
 */
using UnityEngine;
[System.Serializable]
public class ChooseRocketTarget : MonoBehaviour
{
    public GameObject[] hideScreenArr;
    public GameObject rocketScreen;
    public Camera cam;
    public GameObject tracker;
    public GameObject carContainer;
    public Rect thisRect;
    public bool beginFlag;
    public virtual bool  touchBegin()
    {
        // Fetched again on each tap, replacing the inspector value.
        cam = Camera.mainCamera;
        // A missing BONUS_AVAILABLE key reads as TRUE, so only a stored FALSE blocks the screen.
        if (((beginFlag == true) || PlayerPrefs.GetString("BONUS_AVAILABLE", "TRUE") == "FALSE"))
        {
            return false;
        }
        beginFlag = true;
        Movement movementScript = (Movement)tracker.GetComponent(typeof(Movement));
        movementScript.freezeTrafficFlag = true;
        movementScript.gameSoundOff();
        CarEvent carEventComp = (CarEvent)carContainer.GetComponent(typeof(CarEvent));
        carEventComp.allGUIOff();
        GameObject[] trafficArr = GameObject.FindGameObjectsWithTag("TrafficCarPrefab");
        foreach (GameObject traf in trafficArr)
        {
            TrafficCar trafficCarComp = (TrafficCar)traf.GetComponent(typeof(TrafficCar));
            // Tagged objects without a TrafficCar component are skipped.
            if (trafficCarComp != null)
            {
                trafficCarComp.freezeTrafficFlag = true;
            }
        }
        foreach (GameObject g in hideScreenArr)
        {
            g.active = false;
        }
        rocketScreen.active = true;
        rocketScreen.audio.Play();
        // Field of view 70, a 40 degree tilt and local height 25 give the starting pose before the
        // animation plays.
        cam.fieldOfView = 70f;
        float xRotDegree = 40f;
        Vector3 localRot = cam.transform.localEulerAngles;
        localRot.x = xRotDegree;
        cam.transform.localEulerAngles = localRot;
        float yPos = 25f;
        Vector3 localPos = cam.transform.localPosition;
        localPos.y = yPos;
        cam.transform.localPosition = localPos;
        cam.animation.Play("ChooseRocketTarget");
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
    /// <summary>
    /// Clears the press when the object is disabled, so a touch still held at that moment does not
    /// block the next tap.
    /// </summary>
    public virtual void OnDisable()
    {
        beginFlag = false;
    }
    public virtual void Update()
    {
        thisRect = new UnityEngine.Rect(transform.guiTexture.pixelInset.x, transform.guiTexture.pixelInset.y, transform.guiTexture.pixelInset.width, transform.guiTexture.pixelInset.height);
        // Unlike ChangeCameraAngle, end and cancel count here only inside the rect, so a finger
        // that slides off leaves beginFlag set until a later end inside or OnDisable.
        for (int i = 0, u = Input.touches.Length; i < u; i++)
        {
            Touch touch = Input.touches[i];
            Vector2 touchpoint = new Vector2(Input.touches[i].position.x, Input.touches[i].position.y);
            //On Tap One Finger
            if (touch.phase == TouchPhase.Began && thisRect.Contains(touchpoint))
            {
                touchBegin();
            }
            //On Touch Ended
            if (touch.phase == TouchPhase.Ended && thisRect.Contains(touchpoint))
            {
                touchEnded();
            }
            //On Touch Canceled
            if (touch.phase == TouchPhase.Canceled && thisRect.Contains(touchpoint))
            {
                touchCanceled();
            }
            //On Touch Stationary
            if (touch.phase == TouchPhase.Stationary && thisRect.Contains(touchpoint))
            {
                touchStatic();
            }
        }
    }
}
