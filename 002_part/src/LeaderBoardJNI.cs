/*
 * Opens the leaderboard through the Android bridge: a press calls openLeaderboard on the current
 * activity, while callAnon calls it on a new instance of the native activity class.
 */
using UnityEngine;

[System.Serializable]
public class LeaderBoardJNI : MonoBehaviour {
	public void OnMouseDown() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("openLeaderboard");
	}
	public void callAnon() {
		AndroidJavaObject nativeActivity = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity", new object[0]);
		nativeActivity.Call("openLeaderboard");
	}
}
