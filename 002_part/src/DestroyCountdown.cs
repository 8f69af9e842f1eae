/*
 * Deactivates this object on the first Update after activeFlag becomes true.
 */
using UnityEngine;

public class DestroyCountdown : MonoBehaviour
{
  
  public bool activeFlag = false;
	 
	 void Update(){
	 
	   if(activeFlag == true)  
	       transform.active = false;
	 
	 }
	
	
	
}
