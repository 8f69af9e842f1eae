/*
 * On click, shows dialogBox if one is assigned; otherwise does nothing.
 */
using UnityEngine;

public class ContinueDrive : MonoBehaviour
{
	
	public GameObject dialogBox;
	
	void OnMouseDown()
	{
	   if(dialogBox)
		    dialogBox.active = true;
		
	}
}
