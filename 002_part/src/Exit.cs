/*
 * Shows or hides this object's own dialog through two public methods.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	
	public virtual void openExitDialogBox () {
	 transform.active = true;
	
	
	}
	
	public virtual void closeExitDialogBox () {
	
	  transform.active = false;
	}
}
