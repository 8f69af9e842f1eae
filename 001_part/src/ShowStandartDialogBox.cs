/*
 * On click, opens carChange's yes/no dialog with this object's text and the names of the actions
 * Yes and No should run.
 */
using UnityEngine;

public class ShowStandartDialogBox : MonoBehaviour
{
	public GameObject carContainer;
	public carChange carChangeComponent;
	public string dialogString;
	public string yesString;
	public string noString;
	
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
			// All three strings must be non-empty, or no dialog opens.
			if( dialogString != string.Empty && yesString != string.Empty && noString != string.Empty )
			{
				carChangeComponent.showDialogBox(dialogString , yesString , noString);
			}
		}
	}
}
