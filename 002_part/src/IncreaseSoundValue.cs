using System;
using UnityEngine;

[System.Serializable]
public class IncreaseSoundValue : MonoBehaviour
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
			// Looks up SettingsRoot on the assigned texture on each tap; it must carry that
			// component.
			SettingsRoot settingsRoot = (SettingsRoot) settingsRootEl.GetComponent(typeof(SettingsRoot));
			settingsRoot.IncreaseSoundValue();
		}
	}
}
