/*
 * On click, calls the current Android activity's achievement method through JNI with a one-element
 * int array, but only when the saved availability flag of every car numbered 1 to 7 is nonzero.
 */
using UnityEngine;

public class ControlAllCars : MonoBehaviour
{
	
	void OnMouseDown()
	{
		bool flag = true;
		
	    for (int i=1; i <= 7; i++)
		{
		   // A missing key reads as 0, so a car that was never saved blocks the call.
		   if(PlayerPrefs.GetInt("CAR_"+i+"_AVAILABLE",0) == 0)
		        flag = false;
		}
		   
		if(flag == true){
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    int[] arguments = new int[1];

        // Converting as jni array
        System.IntPtr valuesArray = AndroidJNIHelper.ConvertToJNIArray(arguments);

        // calling java methods
        jvalue[] jParams = new jvalue[1];
        jParams[0].l = valuesArray;

        System.IntPtr methodId = AndroidJNIHelper.GetMethodID(mainActivity.GetRawClass(), "achievement");
        AndroidJNI.CallVoidMethod(mainActivity.GetRawObject(), methodId, jParams);

		}
	}
}
