/*
 * Builds lane waypoint lists and randomly fills them with traffic, and keeps only the player's
 * chosen race car. Start reads the saved car index, destroys every race car left inactive and
 * points the SmoothFollow on carDestroyer at the one kept. Callers pass addWaypointsToLane one
 * container of waypoint Transforms per lane. Each child is appended to one of four lane arrays,
 * and once a lane holds more than three points a random roll may spawn a TrafficCar there, linked
 * back to this object with its lane name and index. trafficCounter is shared across all calls and
 * lanes, so spawned car names don't repeat.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TrafficWaypoints : MonoBehaviour
{

	/// <summary>
	/// Last angle passed to addWaypointsToLane or updateLastAngle; each spawned car gets a copy.
	/// </summary>
	public float lastAngleAllRoads;
	public Array rightWaypoint1 = new Array();
	public Array rightWaypoint2 = new Array();
	public Array leftWaypoint1 = new Array();
	public Array leftWaypoint2 = new Array();
	public GameObject[] possibleCar;
	public GameObject[] raceCar;
	public GameObject carDestroyer;
	/// <summary>
	/// Incremented once per waypoint on every lane, not per car, so car names can skip numbers,
	/// e.g. traffic_car_7 then traffic_car_12.
	/// </summary>
	private uint trafficCounter;

	public virtual void Start()
	{
		// Index 0 is used when nothing was saved; an index outside raceCar throws here.
		var id = PlayerPrefs.GetInt("ID_KEY", 0);
		raceCar[id].active = true;
		// Any race car still inactive is destroyed, and any active one becomes the SmoothFollow
		// target; if several are active, the last one wins.
		foreach (var g in raceCar)
			if (!g.active)
				Destroy(g);
			else
			{
				var c = (SmoothFollow) carDestroyer.GetComponent(typeof(SmoothFollow));
				c.target = g.transform;
			}
	}

	/// <summary>
	/// Stores the angle and always returns false, like addWaypointsToLane.
	/// </summary>
	public virtual bool updateLastAngle(float angle)
	{
		if (!RuntimeServices.EqualityOperator(angle, null))
			lastAngleAllRoads = angle;
		return false;
	}

	public virtual bool addWaypointsToLane(Transform waypointsContainer, string laneName, object turnFlag,
		float lastAng)
	{
		// A missing container or lane name returns false before anything changes,
		// lastAngleAllRoads included.
		if (!waypointsContainer || string.IsNullOrEmpty(laneName))
			return false;
		var rotation = Quaternion.identity;
		uint carProbability;
		uint thisIndex;
		lastAngleAllRoads = lastAng;
		// An unknown laneName matches no case, so its waypoints are ignored and no car spawns,
		// though lastAngleAllRoads was already set.
		foreach (Transform wp in waypointsContainer)
			switch (laneName)
			{
				case "RW1":
					trafficCounter++;
					rightWaypoint1.Push(wp);
					// Spawning needs turnFlag equal to false and at least four waypoints in the
					// lane, so the first three points of a lane never get a car.
					if (RuntimeServices.EqualityOperator(turnFlag, false) && rightWaypoint1.length > 3)
					{
						// Integer Random.Range excludes the max, so the roll is 1 to 99; here 26
						// to 74 passes, 49 chances in 99.
						carProbability = (uint) UnityEngine.Random.Range(1, 100);
						thisIndex = (uint) UnityEngine.Random.Range(0, possibleCar.Length);
						if (carProbability > 25 && carProbability < 75)
						{
							var carRef1 = (GameObject) Instantiate(possibleCar[thisIndex], wp.position, rotation);
							carRef1.name = "traffic_car_" + trafficCounter;
							var tc1 = (TrafficCar) carRef1.GetComponent(typeof(TrafficCar));
							// Index of the waypoint just pushed, so the car starts from its spawn
							// point.
							tc1.waypointIndex = (uint) (rightWaypoint1.length - 1);
							tc1.allRoads = transform.gameObject;
							tc1.laneName = "RW1";
							tc1.speed = UnityEngine.Random.Range(70, 90);
							tc1.lastAngle = lastAng;
							tc1.enabled = true;
							tc1.direction = true;
						}
					}

					break;
				case "RW2":
					trafficCounter++;
					rightWaypoint2.Push(wp);
					if (RuntimeServices.EqualityOperator(turnFlag, false) && rightWaypoint2.length > 3)
					{
						carProbability = (uint) UnityEngine.Random.Range(1, 100);
						thisIndex = (uint) UnityEngine.Random.Range(0, possibleCar.Length);
						// Only rolls 1 to 19 spawn here, 19 in 99, the lowest chance of the four
						// lanes.
						if (carProbability > 0 && carProbability < 20)
						{
							var carRef2 = (GameObject) Instantiate(possibleCar[thisIndex], wp.position, rotation);
							carRef2.name = "traffic_car_" + trafficCounter;
							var tc2 = (TrafficCar) carRef2.GetComponent(typeof(TrafficCar));
							tc2.waypointIndex = (uint) (rightWaypoint2.length - 1);
							tc2.allRoads = transform.gameObject;
							tc2.laneName = "RW2";
							tc2.speed = UnityEngine.Random.Range(20, 60);
							tc2.lastAngle = lastAng;
							tc2.enabled = true;
							tc2.direction = true;
						}
					}

					break;
				case "LW1":
					trafficCounter++;
					leftWaypoint1.Push(wp);
					if (RuntimeServices.EqualityOperator(turnFlag, false) && leftWaypoint1.length > 3)
					{
						carProbability = (uint) UnityEngine.Random.Range(1, 100);
						thisIndex = (uint) UnityEngine.Random.Range(0, possibleCar.Length);
						// Rolls 66 to 99 spawn, 34 in 99.
						if (carProbability > 65 && carProbability < 100)
						{
							var carRef3 = (GameObject) Instantiate(possibleCar[thisIndex], wp.position, rotation);
							carRef3.name = "traffic_car_" + trafficCounter;
							var tc3 = (TrafficCar) carRef3.GetComponent(typeof(TrafficCar));
							tc3.waypointIndex = (uint) (leftWaypoint1.length - 1);
							tc3.allRoads = transform.gameObject;
							tc3.laneName = "LW1";
							tc3.speed = UnityEngine.Random.Range(50, 80);
							tc3.lastAngle = lastAng;
							tc3.enabled = true;
							// Left-lane cars get direction true, like right-lane cars, only when
							// GAME_MODE is ONE_WAY; otherwise it is false.
							tc3.direction = PlayerPrefs.GetString("GAME_MODE") == "ONE_WAY";
						}
					}

					break;
				case "LW2":
					trafficCounter++;
					leftWaypoint2.Push(wp);
					if (RuntimeServices.EqualityOperator(turnFlag, false) && leftWaypoint2.length > 3)
					{
						carProbability = (uint) UnityEngine.Random.Range(1, 100);
						thisIndex = (uint) UnityEngine.Random.Range(0, possibleCar.Length);
						if (carProbability > 25 && carProbability < 75)
						{
							var carRef4 = (GameObject) Instantiate(possibleCar[thisIndex], wp.position, rotation);
							carRef4.name = "traffic_car_" + trafficCounter;
							var tc4 = (TrafficCar) carRef4.GetComponent(typeof(TrafficCar));
							tc4.waypointIndex = (uint) (leftWaypoint2.length - 1);
							tc4.allRoads = transform.gameObject;
							tc4.laneName = "LW2";
							tc4.speed = UnityEngine.Random.Range(30, 70);
							tc4.lastAngle = lastAng;
							tc4.enabled = true;
							tc4.direction = PlayerPrefs.GetString("GAME_MODE") == "ONE_WAY";
						}
					}

					break;
			}

		// Always false, whether or not any car spawned.
		return false;
	}
}
