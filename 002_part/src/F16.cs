/*
 * Flies this object along a chain of waypoint transforms, starting just behind the "tracker"
 * object and turning toward the current target each frame while moving forward at half of speed
 * units per second. The child body is banked from the next waypoint's local yaw. Travel adds up in
 * distance; once it reaches distanceLimit the object drops its collider, lifts the body and keeps
 * flying until the renderer object is off screen, then asks the tracker's Movement component to
 * remove it. If setup in Start throws, the object logs and destroys itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class F16 : MonoBehaviour
{
	public GameObject f16Body;
	
	public GameObject f16RendererObj;
	
	/// <summary>
	/// Read in order by index; the constructor leaves it empty, and while it stays empty Start
	/// skips setup, so both waypoints stay null and Update does nothing.
	/// </summary>
	public Array allWaypoints;
	
	public int waypointIndex;
	
	private Transform prevWaypoint;
	
	private Transform nextWaypoint;
	
	private float distance;
	
	/// <summary>
	/// Once set it is never cleared, so Update runs only the exit climb from then on.
	/// </summary>
	private bool destroyMode;
	
	private GameObject tracker;
	
	public int distanceLimit;
	
	public uint speed;
	
	public int waypointLimit = 3;
	
	public F16()
	{
		allWaypoints = new Array();
	}
	
	public virtual void Start()
	{
		if (allWaypoints.length > 0)
		{
			try
			{
				tracker = GameObject.Find("tracker");
				// Start uses two entries: with waypointIndex 0, prev is entry 0, next is entry 1,
				// and waypointIndex is left at 1.
				prevWaypoint = (Transform) allWaypoints[waypointIndex];
				waypointIndex++;
				nextWaypoint = (Transform) allWaypoints[waypointIndex];
				// Subtracting Vector3.forward * 3 places the root 3 units behind the tracker along
				// world Z.
				transform.position = tracker.transform.position - Vector3.forward * 3;
				transform.LookAt(nextWaypoint.position);
				f16Body.transform.localPosition = new Vector3(0, 6, 0);
				f16Body.transform.localRotation = Quaternion.identity;
			}
			catch (Exception)
			{
				Debug.Log("F16 Err!");
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
	}
	
	public virtual bool Update()
	{
		// Unity's implicit bool check is false for null or destroyed transforms.
		if (nextWaypoint && prevWaypoint)
		{
			if (!destroyMode)
			{
				float distanceToWaypoint = Vector3.Distance(transform.position, nextWaypoint.position);
				Vector3 direction = nextWaypoint.position - transform.position;
				Quaternion rotation = Quaternion.LookRotation(direction);
				// Slerp by deltaTime * 15 turns part of the way each frame, for example a factor
				// of 0.25 at 60 frames per second.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 15);
				transform.Translate(Vector3.forward * ((int) speed / 2f) * Time.deltaTime);
				// Bank target comes from the next waypoint's local yaw: between 30 and 300 it is
				// -3, above 320 it is 3, and below 10 it returns to 0 with a larger step; between
				// 10 and 30 or 300 and 320 the bank is left alone.
				if (nextWaypoint.localEulerAngles.y > 30 && nextWaypoint.localEulerAngles.y < 300)
				{
					float value = Mathf.SmoothStep(f16Body.transform.localRotation.z, -3f, 0.025f);
					Quaternion bodyRotation = f16Body.transform.localRotation;
					bodyRotation.z = value;
					f16Body.transform.localRotation = bodyRotation;
				}
				else if (nextWaypoint.localEulerAngles.y > 320)
				{
					float value = Mathf.SmoothStep(f16Body.transform.localRotation.z, 3f, 0.025f);
					Quaternion bodyRotation = f16Body.transform.localRotation;
					bodyRotation.z = value;
					f16Body.transform.localRotation = bodyRotation;
				}
				else if (nextWaypoint.localEulerAngles.y < 10)
				{
					float value = Mathf.SmoothStep(f16Body.transform.localRotation.z, 0, 0.1f);
					Quaternion bodyRotation = f16Body.transform.localRotation;
					bodyRotation.z = value;
					f16Body.transform.localRotation = bodyRotation;
				}
				// Within 5 units the next entry becomes the target; prevWaypoint is not advanced.
				if (distanceToWaypoint < 5)
				{
					waypointIndex++;
					nextWaypoint = (Transform) allWaypoints[waypointIndex];
				}
				// Uses the same half-speed rate as the translation, so speed 40 and distanceLimit
				// 100 trigger exit mode after 5 seconds.
				distance += (int) speed * Time.deltaTime / 2f;
				if (distance >= distanceLimit)
				{
					destroyMode = true;
					transform.collider.enabled = false;
				}
			}
			else
			{
				// Body climbs 20 local units per second while the root keeps its forward flight.
				float value = f16Body.transform.localPosition.y + Time.deltaTime * 20;
				Vector3 bodyPosition = f16Body.transform.localPosition;
				bodyPosition.y = value;
				f16Body.transform.localPosition = bodyPosition;
				transform.Translate(Vector3.forward * ((int) speed / 2f) * Time.deltaTime);
				// Called on each frame in which the renderer object is not visible to any camera,
				// until the object is removed.
				if (!f16RendererObj.renderer.isVisible)
				{
					Movement movement = (Movement) tracker.GetComponent(typeof(Movement));
					movement.destroyF16();
				}
			}
		}
		return false;
	}
}
