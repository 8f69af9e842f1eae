/*
 * Front trigger of a traffic car. When a different traffic car strictly ahead in the same lane
 * enters it, the car ahead is given this car's speed plus a gap clamped to 20..50. The result is
 * capped so the pair ends at 90 and 40. Afterwards a two-second timer in Update clears the
 * remembered name, so the same car can be handled again.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FrontCollider : MonoBehaviour
{
	public GameObject thisCar;
	
	public GameObject otherCar;
	
	public string otherCarName = string.Empty;
	
	public float time;
	
	public bool timeFlag;
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("TrafficCar"))
		{
			otherCar = col.transform.parent.gameObject;
			// The remembered name blocks repeat handling of the same car until Update clears it; a
			// different car is handled at once.
			if (otherCarName == string.Empty || otherCarName != otherCar.name)
			{
				otherCarName = otherCar.name;
				TrafficCar thisCarDetails = (TrafficCar) thisCar.GetComponent(typeof(TrafficCar));
				TrafficCar otherCarDetails = (TrafficCar) otherCar.GetComponent(typeof(TrafficCar));
				Vector3 relativeOtherCarPosisition = transform.InverseTransformPoint(otherCar.transform.position);
				// Ahead means a positive z in this trigger's local space; equal or behind is
				// ignored.
				if (otherCarDetails.laneName == thisCarDetails.laneName && !(relativeOtherCarPosisition.z <= 0))
				{
					float otherCarSpeed = otherCarDetails.speed;
					float thisCarSpeed = thisCarDetails.speed;
					float diffSpeed = thisCarSpeed - otherCarSpeed;
					// Clamp: this 30, other 25 gives diff 5, raised to 20, so the other car gets
					// 50; this 80 would exceed 90, so the other car gets 90 and this one drops to
					// 40.
					diffSpeed = diffSpeed >= 20 ? diffSpeed : 20;
					diffSpeed = diffSpeed <= 50 ? diffSpeed : 50;
					if (!(thisCarSpeed + diffSpeed <= 90))
					{
						otherCarDetails.speed = 90;
						thisCarDetails.speed = 40;
					}
					else
					{
						otherCarDetails.speed = thisCarSpeed + diffSpeed;
					}
					timeFlag = true;
				}
			}
		}
	}

	public virtual void Update()
	{
		if (timeFlag == true)
		{
			time += Time.deltaTime;
			// Only after more than 2 seconds are the flag, name and timer reset together.
			if (!(time <= 2f))
			{
				timeFlag = false;
				otherCarName = string.Empty;
				time = 0;
			}
		}
	}
}
