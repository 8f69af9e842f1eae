/*
 * Forwards a click on this object to the SettingsRoot component on settingsRootEl, which shows the
 * sensor checkbox, and stores the sensor controller choice.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SelectSensor: MonoBehaviour
{
	public GUITexture settingsRootEl;
	
	// Use this for initialization
	virtual public void Start() {}
	
	// Update is called once per frame
	virtual public void Update() {}
	
	virtual public void OnMouseDown()
	{
		if (settingsRootEl)
		{
			SettingsRoot settingsRoot = (SettingsRoot) settingsRootEl.GetComponent(typeof(SettingsRoot));
			settingsRoot.SelectSensor();
			
			// SettingsRoot.Start reads this key when the settings screen opens to decide which
			// checkbox to show.
			PlayerPrefs.SetString("CONTROLLER_MODE", "SENSOR");
			PlayerPrefs.Save();
		}
	}
}
