/*
 * Claims a reward when it is clicked on the matching day. It marks the reward index as used, hides
 * the rewards screen, and passes the money amount to the Android activity's increaseCredit method
 * over JNI.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UseRewards : MonoBehaviour
{
	public GameObject rewardsScreen;
	public int money;
	public int index;
	public int dayIndex;
	
	virtual public void OnMouseDown()
	{
		// Clicks on rewards for any other day do nothing.
		if (dayIndex == index)
		{
			PlayerPrefs.SetString("REWARDS_" + index, "USED");
			PlayerPrefs.Save();
			
			rewardsScreen.active = false;
			
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string[] toPass = {money.ToString()};
            IntPtr arrayOfStrings = AndroidJNIHelper.ConvertToJNIArray(toPass);
            jvalue[] passToNative = new jvalue[1];
            passToNative[0].l = arrayOfStrings;
            // increaseCredit receives a one-element string array holding the amount.
            IntPtr methodID = AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), "increaseCredit");
            AndroidJNI.CallVoidMethod(currentActivity.GetRawObject(), methodID, passToNative);
		}
	}
}
