/*
 * Draws this object's child transforms in the editor as green spheres of radius 0.25. Lines join
 * them in the order GetComponentsInChildren returns them.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RightWaypoint1 : MonoBehaviour
{
    public Transform rightOneWaypointSpawn;
    public Array rightOneWaypoints = new Array();
    public object rightOneWaypointContainer;
    public Vector3 rightOnelastPosition;

    public virtual void OnDrawGizmos()
    {
        rightOneWaypointContainer = typeof(Transform);
        rightOneWaypoints = (Array) gameObject.GetComponentsInChildren((Type) rightOneWaypointContainer);
        foreach (Transform waypoint in rightOneWaypoints)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(waypoint.position, 0.25f);
            // A transform at this object's position draws no line and resets the line start to
            // this object. This includes the object's own transform, which GetComponentsInChildren
            // also returns.
            if (waypoint.position != transform.position)
            {
                Gizmos.DrawLine(waypoint.position, rightOnelastPosition);
                rightOnelastPosition = waypoint.position;
            }
            else
            {
                rightOnelastPosition = transform.position;
            }
        }
    }
}
