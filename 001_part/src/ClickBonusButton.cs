/*
 * On click, opens the credit dialog of the container's carChange; ignored when carContainer is
 * unset.
 */
using UnityEngine;

public class ClickBonusButton : MonoBehaviour
{
	public GameObject carContainer;
	public carChange carChangeComponent;

	void Start()
	{

	}
	
	void Update()
	{

	}
	
	void OnMouseDown()
	{
		if (carContainer) {
			carChangeComponent = carContainer.GetComponent<carChange> ();
			carChangeComponent.showCreditDialogBox ();
		}
	}
}
