/*
 * Shows ads when the report screen starts, based on a persisted game-over counter. Every tenth
 * game over shows a video ad, and every other even count shows an interstitial. Both calls run on
 * the Android UI thread through the native activity. The counter is then raised and saved.
 */
using System;
using UnityEngine;


[System.Serializable]
public class ReportScreen : MonoBehaviour
{
    public virtual void Start()
    {
        int gameOverCount = PlayerPrefs.GetInt("GAMEOVER_COUNT",1);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The multiple-of-ten check comes first, so 10 shows a video, 4 shows an interstitial, and
        // 3 shows nothing.
        if(gameOverCount%10 == 0) {
            Debug.Log("gameovercount-->video");
            jo.Call("runOnUiThread", new AndroidJavaRunnable(this.showVideoAd));
        } else if(gameOverCount%2 == 0) {
            jo.Call("runOnUiThread", new AndroidJavaRunnable(this.showInterAd));
        }
        PlayerPrefs.SetInt("GAMEOVER_COUNT",gameOverCount+1);
        PlayerPrefs.Save();
    }


    public virtual void showVideoAd()
    {
        // show video
        AndroidJavaObject javaObj = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
        javaObj.Call("showVideoAd");
    }


    public virtual void showInterAd()
    {
        // show interstitial
        AndroidJavaObject javaObj = new AndroidJavaObject("com.elmera.trafficsmash.UnityPlayerNativeActivity");
        javaObj.Call("showInterstitial");
    }
}
