/*
 * When clicked, gets the current Android activity and schedules callAnon on its UI thread, and
 * callAnon then calls the native showMoreGames method.
 */
using System;
using UnityEngine;


[System.Serializable]
public class MoreGames : MonoBehaviour
{
    public virtual void OnMouseDown()
    {
        var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(this.callAnon));
    }


    public virtual void callAnon()
    {
        var javaObj = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
        javaObj.Call("showMoreGames");
    }
}
