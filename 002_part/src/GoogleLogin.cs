/*
 * On start, calls connectGoogleService on the current Android activity that the Unity player runs
 * in.
 */
using UnityEngine;

[System.Serializable]
public class GoogleLogin : MonoBehaviour {
	public void Start() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("connectGoogleService");
	}
}
