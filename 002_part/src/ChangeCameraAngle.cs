/*
 * Switches between three camera views on tap and remembers the choice. Start restores the index
 * saved under CAM_POS_INDEX, or 0, and applies it through changeCamPos, which reparents the
 * camera, sets its local offset and tilt, moves the turbo particles to suit, and saves the index
 * to PlayerPrefs. Update turns touches inside this object's GUITexture rectangle into touchBegin
 * calls, and touchBegin advances the index by one, wrapping after 2. CarEvent and
 * DestroyMilitaryBase read the same key, so the view chosen here also decides how they place the
 * particles and the camera.
 */
using UnityEngine;
[System.Serializable]
public class ChangeCameraAngle : MonoBehaviour
{
    /// <summary>
    /// Index of the active view, 0 to 2, kept equal to the saved key.
    /// </summary>
    public int currentAngle;
    public Camera cam;
    public GameObject tracker;
    public GameObject carContainer;
    public GameObject turboParticle;
    public Rect thisRect;
    /// <summary>
    /// Set on a touch begin and cleared on end or cancel, so one press switches the view only once.
    /// </summary>
    public bool beginFlag;
    public virtual void Start()
    {
        // Both branches end in changeCamPos, so the key is written even on a first run when it is
        // absent.
        if (PlayerPrefs.HasKey("CAM_POS_INDEX"))
        {
            currentAngle = PlayerPrefs.GetInt("CAM_POS_INDEX", 0);
            changeCamPos(currentAngle);
        }
        else
        {
            currentAngle = 0;
            changeCamPos(currentAngle);
        }
    }
    /// <summary>
    /// angleIndex is an object, so object.Equals compares boxed values: an int 1 matches, but a 1f
    /// or 1L does not and falls to the last branch.
    /// </summary>
    public virtual void changeCamPos(object angleIndex)
    {
        if (object.Equals(angleIndex, 0))
        {
            // Assigning Transform.parent keeps the world pose and changes the local values.
            // Each view sets the parent first, so its offsets are relative to that parent.
            cam.transform.parent = tracker.transform;
            // View 0 sits at local (0, 3.5, -5.85) under the tracker with a 13 degree tilt about
            // x.
            float z = -5.85f;
            Vector3 localPos = cam.transform.localPosition;
            localPos.z = z;
            cam.transform.localPosition = localPos;
            int x = 0;
            Vector3 localPos2 = cam.transform.localPosition;
            localPos2.x = x;
            cam.transform.localPosition = localPos2;
            float y = 3.5f;
            Vector3 localPos3 = cam.transform.localPosition;
            localPos3.y = y;
            cam.transform.localPosition = localPos3;
            float xRotDegree = 13f;
            Vector3 localRot = cam.transform.localEulerAngles;
            localRot.x = xRotDegree;
            cam.transform.localEulerAngles = localRot;
            // This particle pose matches what CarEvent applies on a speed pickup for views 0 and
            // 1; changing one without the other leaves them out of step.
            float xPos = 13.6f;
            Vector3 currentRot = turboParticle.transform.localEulerAngles;
            currentRot.x = xPos;
            turboParticle.transform.localEulerAngles = currentRot;
            float yPos = 3.916256f;
            Vector3 localPos4 = turboParticle.transform.localPosition;
            localPos4.y = yPos;
            turboParticle.transform.localPosition = localPos4;
            PlayerPrefs.SetInt("CAM_POS_INDEX", 0);
        }
        else
        {
            if (object.Equals(angleIndex, 1))
            {
                // View 1 is closer and lower, at local (0, 2.5, -4.8) with a 15 degree tilt.
                cam.transform.parent = tracker.transform;
                float z = -4.8f;
                Vector3 localPos = cam.transform.localPosition;
                localPos.z = z;
                cam.transform.localPosition = localPos;
                float y = 2.5f;
                Vector3 localPos2 = cam.transform.localPosition;
                localPos2.y = y;
                cam.transform.localPosition = localPos2;
                int x = 0;
                Vector3 localPos3 = cam.transform.localPosition;
                localPos3.x = x;
                cam.transform.localPosition = localPos3;
                float xRotDegree = 15f;
                Vector3 localRot = cam.transform.localEulerAngles;
                localRot.x = xRotDegree;
                cam.transform.localEulerAngles = localRot;
                float xPos = 13.6f;
                Vector3 currentRot = turboParticle.transform.localEulerAngles;
                currentRot.x = xPos;
                turboParticle.transform.localEulerAngles = currentRot;
                float yPos = 3.916256f;
                Vector3 localPos4 = turboParticle.transform.localPosition;
                localPos4.y = yPos;
                turboParticle.transform.localPosition = localPos4;
                PlayerPrefs.SetInt("CAM_POS_INDEX", 1);
            }
            else
            {
                if (object.Equals(angleIndex, 2))
                {
                    // View 2 hangs off carContainer instead of the tracker, at local (0, 2.5, 5.5)
                    // with a 3 degree tilt, and zeroes the particle tilt and height.
                    cam.transform.parent = carContainer.transform;
                    float z = 5.5f;
                    Vector3 localPos = cam.transform.localPosition;
                    localPos.z = z;
                    cam.transform.localPosition = localPos;
                    float y = 2.5f;
                    Vector3 localPos2 = cam.transform.localPosition;
                    localPos2.y = y;
                    cam.transform.localPosition = localPos2;
                    float xRotDegree = 3f;
                    Vector3 localRot = cam.transform.localEulerAngles;
                    localRot.x = xRotDegree;
                    cam.transform.localEulerAngles = localRot;
                    int x = 0;
                    Vector3 localPos3 = cam.transform.localPosition;
                    localPos3.x = x;
                    cam.transform.localPosition = localPos3;
                    int xPos = 0;
                    Vector3 currentRot = turboParticle.transform.localEulerAngles;
                    currentRot.x = xPos;
                    turboParticle.transform.localEulerAngles = currentRot;
                    int yPos = 0;
                    Vector3 localPos4 = turboParticle.transform.localPosition;
                    localPos4.y = yPos;
                    turboParticle.transform.localPosition = localPos4;
                    PlayerPrefs.SetInt("CAM_POS_INDEX", 2);
                }
                else
                {
                    // Any other index rebuilds view 0's position and particle pose but keeps the
                    // current rotation, and stores 0 so the next start uses view 0.
                    cam.transform.parent = tracker.transform;
                    float z = -5.85f;
                    Vector3 localPos = cam.transform.localPosition;
                    localPos.z = z;
                    cam.transform.localPosition = localPos;
                    float y = 3.5f;
                    Vector3 localPos2 = cam.transform.localPosition;
                    localPos2.y = y;
                    cam.transform.localPosition = localPos2;
                    int x = 0;
                    Vector3 localPos3 = cam.transform.localPosition;
                    localPos3.x = x;
                    cam.transform.localPosition = localPos3;
                    float xPos = 13.6f;
                    Vector3 currentRot = turboParticle.transform.localEulerAngles;
                    currentRot.x = xPos;
                    turboParticle.transform.localEulerAngles = currentRot;
                    float yPos = 3.916256f;
                    Vector3 localPos4 = turboParticle.transform.localPosition;
                    localPos4.y = yPos;
                    turboParticle.transform.localPosition = localPos4;
                    PlayerPrefs.SetInt("CAM_POS_INDEX", 0);
                }
            }
        }
        // Writes the prefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Always returns false. beginFlag is set before the null check, so even a press that changes
    /// nothing has to end before another one counts.
    /// </summary>
    public virtual bool  touchBegin()
    {
        if (beginFlag == true)
        {
            return false;
        }
        beginFlag = true;
        if (cam == null || turboParticle == null) {
            return false;
        }
        currentAngle += 1;
        // Wraps after 2: from 2 the index becomes 3, fails the test and resets to 0.
        currentAngle = currentAngle <= 2 ? currentAngle : 0;
        changeCamPos(currentAngle);
        return false;
    }
    public virtual void touchEnded()
    {
        beginFlag = false;
    }
    /// <summary>
    /// Called for a stationary touch inside the rect; it does nothing.
    /// </summary>
    public virtual void touchStatic()
    {
    }
    public virtual void touchCanceled()
    {
        beginFlag = false;
    }
    public virtual void Update()
    {
        // Rebuilt every frame from the GUITexture's pixelInset, so a moved or resized button is
        // picked up at once; touch positions are compared in screen pixels.
        thisRect = new UnityEngine.Rect(transform.guiTexture.pixelInset.x, transform.guiTexture.pixelInset.y, transform.guiTexture.pixelInset.width, transform.guiTexture.pixelInset.height);
        // Begin and stationary count only inside the rect; an end or cancel anywhere clears
        // beginFlag.
        for (int i = 0, u = Input.touches.Length; i < u; i++)
        {
            Touch touch = Input.touches[i];
            Vector2 touchpoint = new Vector2(Input.touches[i].position.x, Input.touches[i].position.y);
            //On Touch Begin
            if (touch.phase == TouchPhase.Began && thisRect.Contains(touchpoint))
            {
                touchBegin();
            }
            //On Touch Ended
            if (touch.phase == TouchPhase.Ended)
            {
                touchEnded();
            }
            //On Touch Canceled
            if (touch.phase == TouchPhase.Canceled)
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
