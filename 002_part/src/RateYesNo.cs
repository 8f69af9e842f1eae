/*
 * Handles the yes and no buttons of the rate prompt. When type is true, it asks the native
 * activity on its UI thread to show its rating dialog and sets RATE_FLAG to 1, which stops
 * RateScreen from prompting again. Both buttons then close the prompt through the RateScreen on
 * cam.
 */
using System;
using UnityEngine;


[System.Serializable]
public class RateYesNo : MonoBehaviour
{
    public Camera cam;
    public bool type;


    public virtual void OnMouseDown()
    {
        // cam must carry a RateScreen, because both branches end by closing the prompt through it.
        RateScreen rateScreen = (RateScreen)cam.GetComponent(typeof(RateScreen));
        if(type == true) {
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("runOnUiThread", new AndroidJavaRunnable(this.callAnon));

            PlayerPrefs.SetInt("RATE_FLAG",1);
            PlayerPrefs.Save();
        }
        rateScreen.closeRateDialogBox();
    }


    public virtual void callAnon()
    {
        var javaObj = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
        javaObj.Call("rateAppFromDialog");
    }
}
