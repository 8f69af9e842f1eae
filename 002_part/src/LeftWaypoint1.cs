/*
 * Editor-only drawing of a lane path. It collects every Transform under this object, including its
 * own, then draws a yellow sphere at each and links each child to the point before it in hierarchy
 * order.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LeftWaypoint1 : MonoBehaviour
{
	public Transform leftOneWaypointSpawn;
	
	public Array leftOneWaypoints;
	
	public object leftOneWaypointContainer;
	
	public Vector3 leftOnelastPosition;
	
	public LeftWaypoint1()
	{
		leftOneWaypoints = new Array();
	}
	
	public virtual void OnDrawGizmos()
	{
		leftOneWaypointContainer = typeof(Transform);
		// The list starts with this object's own Transform, so the chain start is reset on every
		// redraw.
		leftOneWaypoints = (Array) gameObject.GetComponentsInChildren((Type) leftOneWaypointContainer);
		foreach (Transform r in leftOneWaypoints)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(r.position, 0.25f);
			// An entry at the root's position resets the chain; with children A and B this draws
			// root to A, then A to B.
			if (r.position != transform.position)
			{
				Gizmos.DrawLine(r.position, leftOnelastPosition);
				leftOnelastPosition = r.position;
			}
			else
			{
				leftOnelastPosition = transform.position;
			}
		}
	}
}
