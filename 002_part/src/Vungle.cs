/*
 * Shows an ad on the Android side when this object is clicked.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Vungle : MonoBehaviour
{
    public virtual void callAnon()
    {
        // Constructs a new instance of the named Java class and calls showVungle on it, not on the
        // current activity.
        var nativeActivity = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
        nativeActivity.Call("showVungle");
    }
    
	public virtual void OnMouseDown()
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
        // Schedules callAnon to run on the Android UI thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(callAnon));
	}
}
