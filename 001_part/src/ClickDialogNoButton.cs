/*
 * On click, runs carChange's No handler, which closes the dialog only when its stored no-action
 * says so.
 */
using UnityEngine;

public class ClickDialogNoButton : MonoBehaviour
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
				carChangeComponent.dialogBoxNo();
			}
	}
}
