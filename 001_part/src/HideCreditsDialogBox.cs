/*
 * On click, deactivates the credit dialog through the container's carChange; ignored when
 * carContainer is unset.
 */
using UnityEngine;

public class HideCreditsDialogBox : MonoBehaviour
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
			carChangeComponent.hideCreditDialogBox ();
		}
	}
}
