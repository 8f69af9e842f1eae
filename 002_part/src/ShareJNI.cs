/*
 * Sends the score shown in a GUIText, tagged with the current game mode, to a share method on the
 * Android activity through raw JNI calls.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShareJNI : MonoBehaviour {
	
	/* Properties */
	public string socialPlatform = "facebook";
	public GameObject scoreTextObject;
	
	/* Methods */
	public virtual void OnMouseDown() {
		// int.Parse throws if the text is not a plain integer.
		int score = int.Parse(scoreTextObject.guiText.text);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		string scoreMode = string.Empty;
		string gameMode = PlayerPrefs.GetString("GAME_MODE", "ONE_WAY");
		if (gameMode == "ONE_WAY") scoreMode = "One Way";
		else if (gameMode == "TWO_WAY") scoreMode = "Two Way";
		else if (gameMode == "TIME") scoreMode = "Time";
		else scoreMode = "One Way";
		
		// The Java method receives a one-element string array, for example "1200-Two Way".
		string[] toPass = {score + "-" + scoreMode};
		IntPtr arrayOfStrings = AndroidJNIHelper.ConvertToJNIArray(toPass);
		jvalue[] passToNative = new jvalue[1];
        passToNative[0].l = arrayOfStrings;
		
		IntPtr methodID = IntPtr.Zero;
		// Any platform value other than "facebook" calls twitterShare.
		if (socialPlatform == "facebook") {
			methodID = AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), "facebookShare");
			AndroidJNI.CallVoidMethod(
				currentActivity.GetRawObject(),
				methodID, passToNative
			);
		} else {
			methodID = AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), "twitterShare");
			AndroidJNI.CallVoidMethod(
				currentActivity.GetRawObject(),
				methodID, passToNative
			);
		}
	}
	
}
