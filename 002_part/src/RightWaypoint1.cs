using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RightWaypoint1 : MonoBehaviour
{
    public Transform rightOneWaypointSpawn;
    public Array rightOneWaypoints = new Array();
    public object rightOneWaypointContainer;
    public Vector3 rightOnelastPosition;

    /// <summary>
    /// Editor drawing only. It puts a green sphere on each child Transform and a line back to the
    /// previous one, tracing the lane in hierarchy order.
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        rightOneWaypointContainer = typeof(Transform);
        object containerType = rightOneWaypointContainer;
        if (!(containerType is Type))
        {
            containerType = RuntimeServices.Coerce(containerType, typeof(Type));
        }

        // The result includes this object's own Transform first. It gets a sphere but no line, and
        // it seeds rightOnelastPosition as the start of the first segment.
        rightOneWaypoints = (Array) gameObject.GetComponentsInChildren((Type) containerType);
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(rightOneWaypoints);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }

            Transform waypoint = (Transform) current;
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(waypoint.position, 0.25f);
            UnityRuntimeServices.Update(enumerator, waypoint);
            if (waypoint.position != transform.position)
            {
                Gizmos.DrawLine(waypoint.position, rightOnelastPosition);
                UnityRuntimeServices.Update(enumerator, waypoint);
                // Carried to the next iteration, so each segment joins consecutive children.
                rightOnelastPosition = waypoint.position;
                UnityRuntimeServices.Update(enumerator, waypoint);
            }
            else
            {
                rightOnelastPosition = transform.position;
            }
        }
    }
}
