using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class RightWaypoint2 : MonoBehaviour
{
    public Transform rightTwoWaypointSpawn;
    public Array rightTwoWaypoints = new Array();
    public object rightTwoWaypointContainer;
    public Vector3 rightTwolastPosition;

    /// <summary>
    /// Editor drawing only. It puts a green sphere on each child Transform and a line back to the
    /// previous one, tracing the lane in hierarchy order.
    /// </summary>
    public virtual void OnDrawGizmos()
    {
        rightTwoWaypointContainer = typeof(Transform);
        object containerType = rightTwoWaypointContainer;
        if (!(containerType is Type))
        {
            containerType = RuntimeServices.Coerce(containerType, typeof(Type));
        }

        // The result includes this object's own Transform first. It gets a sphere but no line, and
        // it seeds rightTwolastPosition as the start of the first segment.
        rightTwoWaypoints = (Array) gameObject.GetComponentsInChildren((Type) containerType);
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(rightTwoWaypoints);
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
                Gizmos.DrawLine(waypoint.position, rightTwolastPosition);
                UnityRuntimeServices.Update(enumerator, waypoint);
                // Carried to the next iteration, so each segment joins consecutive children.
                rightTwolastPosition = waypoint.position;
                UnityRuntimeServices.Update(enumerator, waypoint);
            }
            else
            {
                rightTwolastPosition = transform.position;
            }
        }
    }
}
