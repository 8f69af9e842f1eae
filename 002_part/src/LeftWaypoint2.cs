/*
 * Editor-only drawing of a second lane path. It gathers all Transforms under this object,
 * including its own, then draws a yellow sphere at each and links each child to the point before
 * it in hierarchy order.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LeftWaypoint2 : MonoBehaviour
{
	public Transform leftTwoWaypointSpawn;
	
	public Array leftTwoWaypoints;
	
	public object leftTwoWaypointContainer;
	
	public Vector3 leftTwolastPosition;
	
	public LeftWaypoint2()
	{
		leftTwoWaypoints = new Array();
	}
	
	public virtual void OnDrawGizmos()
	{
		leftTwoWaypointContainer = typeof(Transform);
		// The list starts with this object's own Transform, so the chain start is reset on every
		// redraw.
		leftTwoWaypoints = (Array) gameObject.GetComponentsInChildren((Type) leftTwoWaypointContainer);
		foreach (Transform l in leftTwoWaypoints)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(l.position, 0.25f);
			// An entry at the root's position resets the chain; with children A and B this draws
			// root to A, then A to B.
			if (l.position != transform.position)
			{
				Gizmos.DrawLine(l.position, leftTwolastPosition);
				leftTwolastPosition = l.position;
			}
			else
			{
				leftTwolastPosition = transform.position;
			}
		}
	}
}
