/*
 * Draws editor gizmos for a waypoint chain: a blue sphere at each Transform under this object and
 * lines joining them in the order they are returned.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ab : MonoBehaviour
{
	public Transform waypointSpawn;
	public Array waypoints = new Array();
	public object waypointContainer;
	public Vector3 lastPosition;

	public virtual void OnDrawGizmos()
	{
		waypointContainer = typeof(Transform);
		waypoints = (Array) gameObject.GetComponentsInChildren((Type) waypointContainer);
		foreach (Transform waypoint in waypoints)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(waypoint.position, 0.25f);
			// A Transform at this object's own position gets no line and restarts the chain from
			// here; lastPosition carries over between draws.
			if (waypoint.position != transform.position)
			{
				Gizmos.DrawLine(waypoint.position, lastPosition);
				lastPosition = waypoint.position;
			}
			else lastPosition = transform.position;
		}
	}
}
