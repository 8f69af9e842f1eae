/*
 * Handles a click by finding the SettingsRoot component on the object that holds settingsRootEl
 * and asking it to raise the music value; nothing happens if settingsRootEl is unset.
 */
using System;
using UnityEngine;


[System.Serializable]
public class IncreaseMusicValue : MonoBehaviour
{
    public GUITexture settingsRootEl;


    public virtual void Start()
    {

    }


    public virtual void Update()
    {

    }


    public virtual void OnMouseDown()
    {
        if(settingsRootEl) {
            SettingsRoot settingsRoot = (SettingsRoot)settingsRootEl.GetComponent(typeof(SettingsRoot));
            settingsRoot.IncreaseMusicValue();
        }
    }
}
