/*
 * Sizes a loading screen to the current screen width and animates a progress bar toward a target
 * width. The background fills the full width, with its height set to a fixed fraction of that
 * width. The tracker spans the width, the bar starts at zero, and the text is placed near the
 * right edge. recentUpdate sets the target, and Update moves the bar toward it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LoadingScreen : MonoBehaviour
{
    public GameObject background;
    public GameObject tracker;
    public GameObject bar;
    public GameObject text;
    /// <summary>
    /// Target bar width in pixels; recentUpdate sets it and Update moves toward it.
    /// </summary>
    public float bar_width;


    public virtual void Start()
    {
        float ratio = 0.6669922f;
        int screenWidth = Screen.width;
        Rect backgroundInset = background.guiTexture.pixelInset;
        backgroundInset.x = 0;
        backgroundInset.y = 0;
        backgroundInset.width = screenWidth;
        // For example, a screen 1024 pixels wide gives a background about 683 pixels high.
        float backgroundHeight = ratio*Screen.width;
        backgroundInset.height = backgroundHeight;
        background.guiTexture.pixelInset = backgroundInset;

        Rect trackerInset = tracker.guiTexture.pixelInset;
        trackerInset.width = screenWidth;
        tracker.guiTexture.pixelInset = trackerInset;

        Rect barInset = bar.guiTexture.pixelInset;
        barInset.width = 0;
        bar.guiTexture.pixelInset = barInset;

        Rect textInset = text.guiTexture.pixelInset;
        textInset.x = screenWidth - 400; //about
        text.guiTexture.pixelInset = textInset;
    }


    public virtual void Update()
    {
        // SmoothStep with t = 0.25 gives a weight of 0.15625, so each frame the bar covers about
        // 15.6% of the remaining gap, for example 0 to 125 when the target is 800.
        float barWidth = Mathf.SmoothStep(bar.guiTexture.pixelInset.width, bar_width, 0.25f);
        Rect barInset = bar.guiTexture.pixelInset;
        barInset.width = barWidth;
        bar.guiTexture.pixelInset = barInset;
    }


    public virtual void recentUpdate(float progress)
    {
        // A progress value of 0.5 on a screen 800 pixels wide gives a target of 400.
        bar_width = Screen.width * progress;
    }
}
