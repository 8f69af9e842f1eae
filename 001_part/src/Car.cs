/*
 * Holds one car's name, colors, stats, ownership flag, price and garage model. carChange builds
 * seven of these from saved values and reads them every frame to fill the garage display.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	private string carName;
	private string carColor;
	/// <summary>
	/// Six-digit hex string, like carColor, that carChange converts for the material's
	/// _ReflectColor property.
	/// </summary>
	private string carRefColor;
	private int carSpeed;
	private int carHandling;
	private int carBraking;
	/// <summary>
	/// 1 means owned; carChange treats any other value as locked and shows the price instead.
	/// </summary>
	private int carAvailable;
	private int carPrice;
	/// <summary>
	/// Garage model that carChange activates while this car is the selected one.
	/// </summary>
	public GameObject go;

	/// <summary>
	/// Stats are on a 0–100 scale, and carChange caps them at 100 when upgrading. Price is set
	/// when the car is built, or by setCarPrice from its text.
	/// </summary>
	public Car(string cname, int cspeed, int chandling, int cbraking, GameObject go, int cavailable, string color, string refcolor , int cprice)
	{
		carName = cname;
		carColor = color;
		carRefColor = refcolor;
		carSpeed = cspeed;
		carHandling = chandling;
		carBraking = cbraking;
		this.go = go;
		carAvailable = cavailable;
		carPrice = cprice;
	}

	/// <summary>
	/// Throws FormatException unless p is a whole number that fits in an int.
	/// </summary>
	public void setCarPrice(string p)
	{
		carPrice = int.Parse(p);
	}

	public void setCarName(string s)
	{
		carName = s;
	}

	public void setCarSpeed(int s)
	{
		carSpeed = s;
	}

	public void setCarColor(string s)
	{
		carColor = s;
	}

	public void setCarAvailable(int s)
	{
		carAvailable = s;
	}

	public string getCarColor()
	{
		return carColor;
	}

	public void setRefColor(string s)
	{
		carRefColor = s;
	}

	public void setCarBraking(int s)
	{
		carBraking = s;
	}

	public string getRefColor()
	{
		return carRefColor;
	}

	public void setCarHandling(int s)
	{
		carHandling = s;
	}

	public int getCarPrice()
	{
		return carPrice;
	}


	public string getCarName()
	{
		return carName;
	}

	public int getCarAvailable()
	{
		return carAvailable;
	}

	public int getCarSpeed()
	{
		return carSpeed;
	}

	public int getCarBraking()
	{
		return carBraking;
	}

	public int getCarHandling()
	{
		return carHandling;
	}

	public GameObject getCarGameObject()
	{
		return go;
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}
}
