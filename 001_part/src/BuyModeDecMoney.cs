/*
 * On click, charges the MODE_MONEY price, 25000 if unset, via the container's carChange.
 */
using UnityEngine;

public class BuyModeDecMoney : MonoBehaviour
{
	public GameObject carContainer;

	void OnMouseDown()
	{
		carChange carChangeComponent = carContainer.GetComponent<carChange> ();
		carChangeComponent.decreaseCredit (PlayerPrefs.GetInt ("MODE_MONEY", 25000));
	}
}
