using UnityEngine;

public class EarnCredits : MonoBehaviour
{
	
	void OnMouseDown()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		//Calling to UI thread
		AndroidJavaObject mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    // The Java call is posted to the Android UI thread through a runnable instead of running
	    // on Unity's thread.
	    mainActivity.Call("runOnUiThread",new AndroidJavaRunnable(callAnon));
		
	}
	
	public  void callAnon () {
	
		//Native Activity
    	AndroidJavaObject nativeActivity = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
		
		//Show vungle function to show vungle ad.
	    nativeActivity.Call("showVungle");
	
    }
}
