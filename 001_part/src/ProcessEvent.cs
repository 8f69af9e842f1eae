/*
 * On click, sends category, action and value joined by hyphens to the Android activity's
 * analyticsEventFromUnity method over JNI, so "menu", "tap", "buy" becomes "menu-tap-buy".
 */
using UnityEngine;

public class ProcessEvent : MonoBehaviour {

	public string category;
	public string action;
	public string value;

	void OnMouseDown() 
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		var methodName = "analyticsEventFromUnity";
		string[] methodValues = new string[1] { category + "-" + action + "-" + value }; 
		// The text is wrapped in a one-element Java String array, which is the method's only
		// argument.
		System.IntPtr methodArgs = AndroidJNIHelper.ConvertToJNIArray(methodValues);
		
		jvalue[] args = new jvalue[1];
		args[0].l = methodArgs;
		
		System.IntPtr methodID = AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), methodName);
		AndroidJNI.CallVoidMethod(currentActivity.GetRawObject(), methodID, args);
	}
}
