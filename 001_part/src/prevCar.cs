/*
 * Selects the previous car; carChange raises negative indexes back to zero.
 */
using UnityEngine;

public class prevCar : MonoBehaviour
{

	void Start()
	{
	
	}

	void Update()
	{
	
	}


	void OnMouseDown()
	{
		carChange.id -= 1;
	}

}
