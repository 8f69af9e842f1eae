/*
 * Drives a traffic car along one lane's waypoint transforms, taken from a TrafficWaypoints
 * component by lane name. Start places the car on the waypoint at waypointIndex. Update moves the
 * car only while its body is rendered and neither gameOver nor the freeze flag has stopped it. It
 * steers toward nextWaypoint and eases toward the target speed. When the waypoint is at or behind
 * the car, it steps the index in the travel direction and updates the start and target headings
 * from the 35 or 325 degree turns marked on the waypoints.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TrafficCar : MonoBehaviour
{
    /// <summary>
    /// Selects the lane list: RW1, RW2, LW1 or LW2. Any other value leaves allWaypoints as the
    /// empty Array.
    /// </summary>
    public string laneName;
    public GameObject bodyMesh;
    public bool freezeTrafficFlag;
    public Array allWaypoints = new Array();
    public TrafficWaypoints allRoadsArray;
    public GameObject allRoads;
    public float speed = 50f;
    /// <summary>
    /// True follows the waypoint list in increasing index order; false walks it backwards.
    /// </summary>
    public bool direction;
    public float updateSpeed;
    /// <summary>
    /// Index of nextWaypoint in allWaypoints. Its value when Start runs picks the starting
    /// waypoint.
    /// </summary>
    public uint waypointIndex;
    public Transform nextWaypoint;
    public Transform prevWaypoint;
    public GameObject whellFR;
    public GameObject whellFL;
    public GameObject whellBR;
    public GameObject whellBL;
    /// <summary>
    /// lastAngle is the heading at the waypoint behind the car and roadAngle the heading at the one
    /// ahead. Update treats any difference between them as a curve.
    /// </summary>
    public float lastAngle;
    public float roadAngle;
    public float eulerAngle;
    private float minusLastAngel;
    /// <summary>
    /// The sign follows the current turn: positive after a 35 mark and negative after a 325 mark.
    /// It is added to each curve offset.
    /// </summary>
    private float angleFix = 0.415f;
    /// <summary>
    /// Set only when the car changes waypoint. It is read only while the two headings differ, and
    /// they first differ at a waypoint change, so it is set before it is used.
    /// </summary>
    private float roadDistance;
    /// <summary>
    /// Makes LookAt run once per straight stretch instead of every frame.
    /// </summary>
    private bool lookAtFlag;
    private bool gameOverFlag;
    private bool calcFlag;

    public virtual void Start()
    {
        // Starts at full speed, so there is no ease-in from zero.
        updateSpeed = speed;
        if (allRoads)
        {
            allRoadsArray =
                (TrafficWaypoints) allRoads.GetComponent(typeof(TrafficWaypoints));
            if (laneName == "RW1")
            {
                allWaypoints = allRoadsArray.rightWaypoint1;
            }
            else if (laneName == "RW2")
            {
                allWaypoints = allRoadsArray.rightWaypoint2;
            }
            else if (laneName == "LW1")
            {
                allWaypoints = allRoadsArray.leftWaypoint1;
            }
            else if (laneName == "LW2")
            {
                allWaypoints = allRoadsArray.leftWaypoint2;
            }

            allRoadsArray = null;
            // waypointIndex must be a valid index into the lane list. The car jumps onto that
            // waypoint and takes its facing.
            Transform firstWaypoint = (Transform) allWaypoints[(int) waypointIndex];
            transform.position = firstWaypoint.position;
            transform.forward = firstWaypoint.transform.forward;
            nextWaypoint = (Transform) allWaypoints[(int) waypointIndex];
            roadAngle = transform.eulerAngles.y;
            // Maps Euler yaw from 0..360 into -180..180, so 270 becomes -90. This keeps headings
            // comparable with the signed turn offsets added later.
            roadAngle = roadAngle <= 180 ? roadAngle : roadAngle - 360;
            lastAngle = transform.eulerAngles.y;
            lastAngle = lastAngle <= 180 ? lastAngle : lastAngle - 360;
            // A reverse car adds 180 to both headings and targets the previous entry; from index 5
            // it drives toward waypoint 4.
            if (!direction)
            {
                lastAngle += 180;
                roadAngle += 180;
                waypointIndex--;
                nextWaypoint = (Transform) allWaypoints[(int) waypointIndex];
                transform.LookAt(nextWaypoint.transform.position);
            }
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // Destroy is deferred to the end of the frame, so the road-end check below still runs in
        // this call.
        if (col.CompareTag("CarDestroyer"))
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        // Reaching a road end reloads the lane list from allRoads without resetting waypointIndex.
        if (col.CompareTag("RoadEndCollider") && allRoads)
        {
            allRoadsArray =
                (TrafficWaypoints) allRoads.GetComponent(typeof(TrafficWaypoints));
            if (laneName == "RW1")
            {
                allWaypoints = allRoadsArray.rightWaypoint1;
            }
            else if (laneName == "RW2")
            {
                allWaypoints = allRoadsArray.rightWaypoint2;
            }
            else if (laneName == "LW1")
            {
                allWaypoints = allRoadsArray.leftWaypoint1;
            }
            else if (laneName == "LW2")
            {
                allWaypoints = allRoadsArray.leftWaypoint2;
            }

            allRoadsArray = null;
        }
    }

    public virtual void Update()
    {
        // A car that is off-screen, in game over or frozen stays where it is, and its wheels stop
        // too.
        if ((bodyMesh.GetComponent(typeof(Renderer)) as Renderer).isVisible == true &&
            gameOverFlag == false &&
            freezeTrafficFlag == false)
        {
            // A missing or destroyed target waypoint removes the car.
            if (!nextWaypoint)
            {
                Debug.Log("Destroy Object: WP1");
                UnityEngine.Object.Destroy(transform.gameObject);
                return;
            }

            float distance = Vector3.Distance(transform.position, nextWaypoint.position);
            // This is the target in the car's local space. A z of zero or less means the car has
            // reached or passed the waypoint, which triggers the index step below.
            Vector3 relativePos = transform.InverseTransformPoint(nextWaypoint.position);
            // Equal headings mean a straight stretch: the car aims at the waypoint once and
            // Translate carries it there.
            if (roadAngle == lastAngle)
            {
                if (!(lookAtFlag))
                {
                    transform.LookAt(nextWaypoint.position);
                    lookAtFlag = true;
                }
            }
            else
            {
                // Heading moves from lastAngle toward roadAngle in proportion to the distance
                // covered. E.g. lastAngle 0, roadAngle 35, roadDistance 20 and distance 10 give
                // 10*(35/20)+0.415 = 17.915. When roadAngle has wrapped past ±360 the 360 offset
                // takes the short way round: lastAngle 340, roadAngle 15 gives a difference of 35,
                // not -325.
                if (lastAngle - roadAngle > 180)
                {
                    eulerAngle = ((roadDistance - distance) *
                                  ((roadAngle + 360 - lastAngle) / roadDistance)) + angleFix;
                }
                else if (roadAngle - lastAngle > 180)
                {
                    eulerAngle = ((roadDistance - distance) *
                                  ((roadAngle + -360 - lastAngle) / roadDistance)) + angleFix;
                }
                else
                {
                    eulerAngle = ((roadDistance - distance) *
                                  ((roadAngle - lastAngle) / roadDistance)) + angleFix;
                }

                // Limits the offset from lastAngle to one turn of 35 degrees either way. Values
                // just beyond ±34.8 snap to ±35, so 34.9 becomes 35.
                eulerAngle = eulerAngle <= 34.8f ? eulerAngle : 35;
                eulerAngle = !(eulerAngle >= -34.8f) ? -35 : eulerAngle;
                // Yaw is set outright each frame as lastAngle plus the offset. It is not added to
                // the current rotation.
                float newAngle = lastAngle + eulerAngle;
                Vector3 localAngles = transform.localEulerAngles;
                localAngles.y = newAngle;
                transform.localEulerAngles = localAngles;
                // Clearing the flag inside a curve makes the next straight aim at its waypoint
                // again.
                if (lookAtFlag == true)
                {
                    lookAtFlag = false;
                }
            }

            // With t at 0.2, SmoothStep moves updateSpeed 10.4% of the way toward speed each
            // frame; from 0 toward 50 that is 5.2.
            updateSpeed = Mathf.SmoothStep(updateSpeed, speed, 0.2f);
            // Moves along the car's own forward axis; an updateSpeed of 50 gives about 22.2 units
            // per second.
            transform.Translate(Vector3.forward * (updateSpeed / 2.25f) * Time.deltaTime);
            if (!(0 < relativePos.z))
            {
                if (direction == true)
                {
                    lookAtFlag = false;
                    waypointIndex++;
                    eulerAngle = 0;
                    // If reading the next entry throws, the car is destroyed.
                    try
                    {
                        nextWaypoint = (Transform) allWaypoints[(int) waypointIndex];
                    }
                    catch (Exception)
                    {
                        UnityEngine.Object.Destroy(transform.gameObject);
                    }

                    // The waypoint's rounded local yaw marks a turn. A value of 35 adds 35 degrees
                    // to roadAngle, and 325 (that is, -35) subtracts 35. Any other value leaves
                    // roadAngle unchanged.
                    float nextRotation = Mathf.Round(nextWaypoint.localRotation.eulerAngles.y);
                    if (nextRotation == 35)
                    {
                        roadAngle += nextRotation;
                        // Keeps roadAngle within ±360, so 340 + 35 = 375 becomes 15.
                        roadAngle = roadAngle <= 360 ? roadAngle : roadAngle - 360;
                        angleFix = 0.415f;
                    }
                    else if (nextRotation == 325)
                    {
                        roadAngle += nextRotation - 360;
                        roadAngle = roadAngle >= -360 ? roadAngle : roadAngle + 360;
                        angleFix = -0.415f;
                    }

                    // lastAngle now holds the turns up to the waypoint just passed, and roadAngle
                    // the turns up to the new target. They differ by the new target's turn, which
                    // Update spreads over roadDistance. The index was just raised, so index - 1 is
                    // at least 0.
                    prevWaypoint = (Transform) allWaypoints[(int) waypointIndex - 1];
                    roadDistance = Vector3.Distance(prevWaypoint.position, nextWaypoint.position);
                    float prevRotation = Mathf.Round(prevWaypoint.localRotation.eulerAngles.y);
                    if (prevRotation == 35)
                    {
                        lastAngle += prevRotation;
                        lastAngle = lastAngle <= 360 ? lastAngle : lastAngle - 360;
                    }
                    else if (prevRotation == 325)
                    {
                        lastAngle += prevRotation - 360;
                        lastAngle = lastAngle >= -360 ? lastAngle : lastAngle + 360;
                    }
                }
                else
                {
                    // In reverse, the turn marks are taken away instead of added. lastAngle drops
                    // the turn of entry index + 1 and roadAngle drops the turn of the waypoint
                    // just reached, then the target steps back one entry.
                    Transform nextOne = (Transform) allWaypoints[(int) waypointIndex + 1];
                    float nextOneRotation = Mathf.Round(nextOne.localRotation.eulerAngles.y);
                    if (nextOneRotation == 35)
                    {
                        lastAngle -= 35;
                        lastAngle = lastAngle <= 360 ? lastAngle : lastAngle - 360;
                    }
                    else if (nextOneRotation == 325)
                    {
                        lastAngle += 35;
                        lastAngle = lastAngle >= -360 ? lastAngle : lastAngle + 360;
                    }

                    prevWaypoint = (Transform) allWaypoints[(int) waypointIndex];
                    float prevRotation = Mathf.Round(prevWaypoint.localRotation.eulerAngles.y);
                    if (prevRotation == 35)
                    {
                        roadAngle -= 35;
                        roadAngle = roadAngle <= 360 ? roadAngle : roadAngle - 360;
                        angleFix = 0.415f;
                    }
                    else if (prevRotation == 325)
                    {
                        roadAngle += 35;
                        roadAngle = (roadAngle >= -360) ? roadAngle : (roadAngle + 360);
                        angleFix = -0.415f;
                    }

                    waypointIndex--;
                    try
                    {
                        nextWaypoint = (Transform) allWaypoints[(int) waypointIndex];
                    }
                    catch (Exception)
                    {
                        UnityEngine.Object.Destroy(transform.gameObject);
                    }

                    // Here prevWaypoint is the waypoint just reached, so roadDistance spans the
                    // segment the car is about to drive.
                    roadDistance = Vector3.Distance(prevWaypoint.position, nextWaypoint.position);
                }
            }

            // Wheel spin grows with speed and frame time and is capped at 100 degrees per frame; a
            // speed of 50 at 0.02 s gives 25 degrees.
            float wheelRotation = updateSpeed * 25f * Time.deltaTime;
            wheelRotation = wheelRotation <= 100 ? wheelRotation : 100;
            whellFR.transform.Rotate(wheelRotation, 0f, 0f);
            whellFL.transform.Rotate(wheelRotation, 0f, 0f);
            whellBL.transform.Rotate(wheelRotation, 0f, 0f);
            whellBR.transform.Rotate(wheelRotation, 0f, 0f);
        }
    }

    /// <summary>
    /// TrafficCarCrash calls this. Setting the flag makes Update skip all movement from then on.
    /// </summary>
    public virtual void gameOver()
    {
        gameOverFlag = true;
    }
}
