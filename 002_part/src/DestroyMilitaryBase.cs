/*
 * Acts once when spawned to leave the rocket targeting state and set off the explosion. Start
 * looks up tracker and car_container by name, resets the player's GUI, puts the camera back in the
 * view saved under CAM_POS_INDEX, unfreezes the player and every TrafficCar, and spawns nukePrefab
 * under the nuke_container clone. It then hides the military base GUI, turns game sound back on
 * and destroys its own object. changeCamPos uses the same offsets as ChangeCameraAngle but leaves
 * the turbo particles alone.
 */
using UnityEngine;
[System.Serializable]
public class DestroyMilitaryBase : MonoBehaviour
{
    public GameObject nukePrefab;
    public GameObject tracker;
    public GameObject carContainer;
    public virtual void Start()
    {
        // The inspector values of tracker and carContainer are replaced by these lookups on every
        // start.
        tracker = GameObject.Find("tracker");
        Movement movementScript = (Movement)tracker.GetComponent(typeof(Movement));
        carContainer = GameObject.Find("car_container");
        movementScript.resetGUI();
        // Reapplies the stored view because ChooseRocketTarget moved the camera to its overhead
        // pose.
        int angleIndex = PlayerPrefs.GetInt("CAM_POS_INDEX", 0);
        changeCamPos(angleIndex);
        movementScript.freezeTrafficFlag = false;
        GameObject[] trafficArr = GameObject.FindGameObjectsWithTag("TrafficCarPrefab");
        foreach (GameObject traf in trafficArr)
        {
            TrafficCar trafficCarComp = (TrafficCar)traf.GetComponent(typeof(TrafficCar));
            if (trafficCarComp != null)
            {
                trafficCarComp.freezeTrafficFlag = false;
            }
        }
        // The nuke is placed at the container's position with identity rotation and parented to
        // it, so it moves with the container.
        GameObject nukeParent = GameObject.Find("nuke_container(Clone)");
        GameObject nukeInstance = (GameObject)Instantiate(nukePrefab, nukeParent.transform.position, Quaternion.identity);
        nukeInstance.transform.parent = nukeParent.transform;
        GameObject militaryBaseGuiScreen = GameObject.Find("gui/military_base_gui");
        // Hiding is skipped when no object sits at that path.
        if (militaryBaseGuiScreen != null)
        {
            militaryBaseGuiScreen.active = false;
        }
        movementScript.gameSoundOn();
        // Destroying its own object makes the sequence run once per instance.
        Destroy(transform.gameObject);
    }
    public virtual void changeCamPos(object angleIndex)
    {
        // Each branch finds the camera by hierarchy path, so the camera must already sit under
        // tracker for views 0 and 1 and under tracker/car_container for view 2.
        GameObject cam_o = null;
        if (object.Equals(angleIndex, 0))
        {
            cam_o = GameObject.Find("tracker/camera");
            cam_o.transform.parent = tracker.transform;
            float z = -5.85f;
            Vector3 localPos = cam_o.transform.localPosition;
            localPos.z = z;
            cam_o.transform.localPosition = localPos;
            int x = 0;
            Vector3 localPos2 = cam_o.transform.localPosition;
            localPos2.x = x;
            cam_o.transform.localPosition = localPos2;
            float y = 3.5f;
            Vector3 localPos3 = cam_o.transform.localPosition;
            localPos3.y = y;
            cam_o.transform.localPosition = localPos3;
            float xRotDegree = 13f;
            Vector3 localRot = cam_o.transform.localEulerAngles;
            localRot.x = xRotDegree;
            cam_o.transform.localEulerAngles = localRot;
        }
        else
        {
            if (object.Equals(angleIndex, 1))
            {
                // Position is set before the parent here; since the camera was found under
                // tracker, assigning the same parent leaves those local values unchanged.
                cam_o = GameObject.Find("tracker/camera");
                float z = -4.8f;
                Vector3 localPos = cam_o.transform.localPosition;
                localPos.z = z;
                cam_o.transform.localPosition = localPos;
                float y = 2.5f;
                Vector3 localPos2 = cam_o.transform.localPosition;
                localPos2.y = y;
                cam_o.transform.localPosition = localPos2;
                int x = 0;
                Vector3 localPos3 = cam_o.transform.localPosition;
                localPos3.x = x;
                cam_o.transform.localPosition = localPos3;
                cam_o.transform.parent = tracker.transform;
                float xRotDegree = 15f;
                Vector3 localRot = cam_o.transform.localEulerAngles;
                localRot.x = xRotDegree;
                cam_o.transform.localEulerAngles = localRot;
            }
            else
            {
                if (object.Equals(angleIndex, 2))
                {
                    // Found under tracker/car_container and then parented to carContainer, the
                    // object Start found by name.
                    cam_o = GameObject.Find("tracker/car_container/camera");
                    float z = 5.5f;
                    Vector3 localPos = cam_o.transform.localPosition;
                    localPos.z = z;
                    cam_o.transform.localPosition = localPos;
                    float y = 2.5f;
                    Vector3 localPos2 = cam_o.transform.localPosition;
                    localPos2.y = y;
                    cam_o.transform.localPosition = localPos2;
                    float xRotDegree = 3f;
                    Vector3 localRot = cam_o.transform.localEulerAngles;
                    localRot.x = xRotDegree;
                    cam_o.transform.localEulerAngles = localRot;
                    cam_o.transform.parent = carContainer.transform;
                    int x = 0;
                    Vector3 localPos3 = cam_o.transform.localPosition;
                    localPos3.x = x;
                    cam_o.transform.localPosition = localPos3;
                }
                else
                {
                    // Any other index gets view 0's position without its tilt.
                    cam_o = GameObject.Find("tracker/camera");
                    cam_o.transform.parent = tracker.transform;
                    float z = -5.85f;
                    Vector3 localPos = cam_o.transform.localPosition;
                    localPos.z = z;
                    cam_o.transform.localPosition = localPos;
                    float y = 3.5f;
                    Vector3 localPos2 = cam_o.transform.localPosition;
                    localPos2.y = y;
                    cam_o.transform.localPosition = localPos2;
                    int x = 0;
                    Vector3 localPos3 = cam_o.transform.localPosition;
                    localPos3.x = x;
                    cam_o.transform.localPosition = localPos3;
                }
            }
        }
    }
}
