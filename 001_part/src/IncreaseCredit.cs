/*
 * On click, adds the inspector-set credit to the player's money via carChange.
 */
using UnityEngine;

public class IncreaseCredit : MonoBehaviour
{
	public GameObject carContainer;
	public carChange carChangeComponent;
	public int credit;

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	void OnMouseDown()
	{
		// Zero or negative credit is ignored.
		if (carContainer && credit > 0) {
			carChangeComponent = carContainer.GetComponent<carChange> ();
			carChangeComponent.increaseCredit (credit);
		}
	}
}
