/*
 * Selects the next car; carChange clamps the shared index each frame.
 */
using UnityEngine;

public class nextCar : MonoBehaviour
{
	void OnMouseDown()
	{
		carChange.id += 1;
	}
}
