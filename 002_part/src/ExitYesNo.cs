using UnityEngine;

public class ExitYesNo : MonoBehaviour
{
	public GameObject exit_screen;
	//Is it yes button or no button
	public bool type;
	
	/// <summary>
	/// True quits the application, while false only hides exit_screen.
	/// </summary>
	void OnMouseUp()
	{
	   //If exit button
	   if(type == true)
	   {
		
		 Application.Quit();
	   }
	   else
	   {
	     //If not exit button
		 exit_screen.active = false;
	   }
	}
}
