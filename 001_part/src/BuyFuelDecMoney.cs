using UnityEngine;

/// <summary>
/// Charges a fixed 10000 from the money held by carChange and fills the tank.
/// </summary>
public class BuyFuelDecMoney : MonoBehaviour
{
	public GameObject carContainer;

	void OnMouseDown()
	{
		carChange carChangeComponent = carContainer.GetComponent<carChange> ();
		carChangeComponent.decreaseCredit (10000);
		PlayerPrefs.SetFloat ("GAS", 100);
		PlayerPrefs.Save ();
	}
}
