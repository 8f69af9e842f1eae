/*
 * On click, passes this ball's two hex colors to carChange, which repaints the selected car only
 * if owned.
 */
using UnityEngine;

public class ClickColorBall : MonoBehaviour
{
	public string mainColor;
	public string reflectColor;
	public GameObject carContainer;
	public carChange carChangeComponent;

	void OnMouseDown()
	{
		if (carContainer) {
			carChangeComponent = carContainer.GetComponent<carChange> ();
			carChangeComponent.colorChange (mainColor , reflectColor);
		}
	}
}
