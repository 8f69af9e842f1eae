using UnityEngine;
using System;

[System.Serializable]
public class SwitchEffects : MonoBehaviour
{
	public GUITexture settingsRootEl;
	
	// Use this for initialization
	virtual public void Start () {}
	
	// Update is called once per frame
	virtual public void Update () {}
	
	virtual public void OnMouseDown()
	{
		if (settingsRootEl)
		{
			SettingsRoot settingsRoot = (SettingsRoot) settingsRootEl.GetComponent(typeof(SettingsRoot));
			// Flips the stored effects setting; SettingsRoot ignores it unless all three effects
			// widgets are assigned.
			settingsRoot.SwitchEffects();
		}
	}
}
