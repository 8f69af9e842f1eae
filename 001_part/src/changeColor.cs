/*
 * Attaches no behavior; its Start and Update are both empty.
 */
using UnityEngine;

public class changeColor : MonoBehaviour
{

	void Start()
	{
	
	}

	void Update()
	{
	
	}
}
