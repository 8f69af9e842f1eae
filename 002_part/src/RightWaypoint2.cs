/*
 * Draws this object's child transforms as green editor spheres of radius 0.25. Lines link them in
 * the order GetComponentsInChildren returns them.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RightWaypoint2 : MonoBehaviour
{
    public Transform rightTwoWaypointSpawn;
    public Array rightTwoWaypoints = new Array();
    public object rightTwoWaypointContainer;
    public Vector3 rightTwolastPosition;

    public virtual void OnDrawGizmos()
    {
        rightTwoWaypointContainer = typeof(Transform);
        rightTwoWaypoints = (Array) gameObject.GetComponentsInChildren((Type) rightTwoWaypointContainer);
        foreach (Transform waypoint in rightTwoWaypoints)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(waypoint.position, 0.25f);
            // A transform at this object's position draws no line and sets the line start to this
            // object. GetComponentsInChildren returns the object's own transform as well.
            if (waypoint.position != transform.position)
            {
                Gizmos.DrawLine(waypoint.position, rightTwolastPosition);
                rightTwolastPosition = waypoint.position;
            }
            else
            {
                rightTwolastPosition = transform.position;
            }
        }
    }
}
