/*
 * On click, runs carChange's Yes handler: the stored yes-action executes, then the dialog hides.
 */
using UnityEngine;

public class ClickDialogYesButton : MonoBehaviour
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
		if( carContainer )
		{
			carChangeComponent = carContainer.GetComponent<carChange>();
			carChangeComponent.dialogBoxYes();
		}
	}
}
