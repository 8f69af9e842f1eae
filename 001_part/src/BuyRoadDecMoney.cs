/*
 * On click, charges the ROAD_MONEY price, 50000 if unset, via the container's carChange.
 */
using UnityEngine;

public class BuyRoadDecMoney : MonoBehaviour
{
	public GameObject carContainer;
	
	void OnMouseDown()
	{
		carChange carChangeComponent = carContainer.GetComponent<carChange> ();
		carChangeComponent.decreaseCredit (PlayerPrefs.GetInt ("ROAD_MONEY", 50000));
	}
}
