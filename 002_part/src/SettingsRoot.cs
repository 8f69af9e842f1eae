/*
 * Drives the settings screen. Start restores the controller choice, the effects switch and the
 * sound and music levels from PlayerPrefs, then sizes the two level bars and starts the camera's
 * music. The click handlers in the other scripts call the public methods here. Those methods flip
 * the paired active and passive checkbox textures, change the levels in steps of 10 within 0 to
 * 100, resize the bars, and save every change to PlayerPrefs at once. Only the music level is
 * applied to audio, through UpdateMusicValue.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SettingsRoot : MonoBehaviour
{
	public GUITexture soundBar;
	public GUITexture musicBar;
	
	public GUITexture analogCheckActive;
	public GUITexture analogCheckPassive;
	public GUITexture sensorCheckActive;
	public GUITexture sensorCheckPassive;
	
	public GUITexture effectsCheckActive;
	public GUITexture effectsCheckPassive;
	public GUIText effectsCheckText;
	
	public Camera guiCamera;

	/// <summary>
	/// Levels run from 0 to 100 and move in steps of 10.
	/// </summary>
	public uint soundValue = 50;	
	public uint musicValue = 50;
	
	/// <summary>
	/// The bar width is barRatio times the level, so on a 1120-pixel-wide screen barRatio is 3.16
	/// and a level of 50 gives a 158-pixel bar.
	/// </summary>
	public float barRatio;
	
	// Use this for initialization
	public IEnumerator Start ()
	{		
		// Width per 10 value
		barRatio = (Screen.width * 3.16f / 1120);
		
		// Controller
		if (analogCheckActive && analogCheckPassive && sensorCheckActive && sensorCheckPassive)
		{
			// If the key is missing, sensor mode is used, and any stored value other than "ANALOG"
			// also selects sensor mode.
			string controller = PlayerPrefs.GetString("CONTROLLER_MODE", "SENSOR");
			if (controller == "ANALOG") SelectAnalog();
			else SelectSensor();
		}
		
		// Effects
		if (effectsCheckActive && effectsCheckPassive && effectsCheckText)
		{
			string effects = PlayerPrefs.GetString("SETTINGS_EFFECTS", "ON");
			if (effects == "ON") EffectsOn();
			else EffectsOff();
		}

		// The Increase and Decrease methods only ever store values from 0 to 100, so these casts
		// to uint stay in range.
		soundValue = (uint) PlayerPrefs.GetInt("SETTINGS_SOUND_VALUE", 50);
		musicValue = (uint) PlayerPrefs.GetInt("SETTINGS_MUSIC_VALUE", 50);
		
		// The volume is applied before the wait below, so the music starts at the stored level.
		UpdateMusicValue();
		
		if (soundBar && musicBar)
		{
			// The bars are resized only after one second, so Start ends on a later frame. If
			// either bar is unset, there is no wait and the music starts in the first frame.
			yield return new WaitForSeconds(1);
			Rect soundInset = soundBar.pixelInset;
			soundInset.width = barRatio * ((int) soundValue);
			soundBar.pixelInset = soundInset;
			Rect musicInset = musicBar.pixelInset;
			musicInset.width = barRatio * ((int) musicValue);
			musicBar.pixelInset = musicInset;
		}

		guiCamera.audio.Play();
	}
	
	// Update is called once per frame
	virtual public void Update () {}
	
	virtual public void UpdateMusicValue()
	{
		if (guiCamera)
		{
			AudioSource audioSource = (AudioSource) guiCamera.GetComponent(typeof(AudioSource));
			// A level of 70 gives a volume of 0.7.
			audioSource.volume = (int) musicValue / 100.0f;
		}
	}
	
	/// <summary>
	/// The toggle is decided by the stored PlayerPrefs value, not by which checkbox is currently
	/// shown.
	/// </summary>
	virtual public void SwitchEffects()
	{
		if (effectsCheckActive && effectsCheckPassive && effectsCheckText)
		{
			string effects = PlayerPrefs.GetString("SETTINGS_EFFECTS", "ON");
			if (effects == "ON") EffectsOff();
			else EffectsOn();
		}
	}
	
	virtual public void EffectsOn()
	{
		if (effectsCheckActive && effectsCheckPassive && effectsCheckText)
		{
			effectsCheckActive.enabled = true;
			effectsCheckPassive.enabled = false;
			effectsCheckText.text = "On";
			
			// Resources.FindObjectsOfTypeAll also returns inactive objects, so their flares are
			// switched as well. Lights that have no LensFlare are skipped.
			LensFlare lensFlare;
			foreach(Light light in Resources.FindObjectsOfTypeAll(typeof(Light)))
			{
				lensFlare = (LensFlare) light.GetComponent(typeof(LensFlare));
				if (lensFlare) lensFlare.enabled = true;
			}

			PlayerPrefs.SetString("SETTINGS_EFFECTS", "ON");
			PlayerPrefs.Save();
		}
	}
	
	virtual public void EffectsOff()
	{
		if (effectsCheckActive && effectsCheckPassive && effectsCheckText)
		{
			effectsCheckActive.enabled = false;
			effectsCheckPassive.enabled = true;
			effectsCheckText.text = "Off";
			
			LensFlare lensFlare;
			foreach(Light light in Resources.FindObjectsOfTypeAll(typeof(Light)))
			{
				lensFlare = (LensFlare) light.GetComponent(typeof(LensFlare));
				if (lensFlare) lensFlare.enabled = false;
			}

			PlayerPrefs.SetString("SETTINGS_EFFECTS", "OFF");
			PlayerPrefs.Save();			
		}
	}
	
	virtual public void SelectSensor()
	{
		if (analogCheckActive && analogCheckPassive && sensorCheckActive && sensorCheckPassive)
		{
			analogCheckActive.enabled = false;
			analogCheckPassive.enabled = true;
			sensorCheckActive.enabled = true;
			sensorCheckPassive.enabled = false;
			
			PlayerPrefs.SetString("SETTINGS_CONTROL", "SENSOR");
			PlayerPrefs.Save();
		}
	}
	
	virtual public void SelectAnalog()
	{
		if (analogCheckActive && analogCheckPassive && sensorCheckActive && sensorCheckPassive)
		{
			analogCheckActive.enabled = true;
			analogCheckPassive.enabled = false;
			sensorCheckActive.enabled = false;
			sensorCheckPassive.enabled = true;
			
			PlayerPrefs.SetString("SETTINGS_CONTROL", "ANALOG");
			PlayerPrefs.Save();
		}
	}
	
	virtual public void IncreaseMusicValue()
	{
		musicValue += 10;
		// Starting from 90, the level rises to 100. Starting from 100, it reaches 110 and is
		// clamped back to 100.
		musicValue = (musicValue < 100) ? musicValue : 100;
		
		PlayerPrefs.SetInt("SETTINGS_MUSIC_VALUE", (int)musicValue);
		PlayerPrefs.Save();
		
		Rect inset = musicBar.pixelInset;
		inset.width = barRatio * ((int) musicValue);
		musicBar.pixelInset = inset;
		UpdateMusicValue();
	}
	
	virtual public void IncreaseSoundValue()
	{
		// Unlike the music methods, this one only stores and displays the level and does not touch
		// any audio source.
		soundValue += 10;
		soundValue = (soundValue < 100) ? soundValue : 100;
				
		PlayerPrefs.SetInt("SETTINGS_SOUND_VALUE", (int)soundValue);
		PlayerPrefs.Save();
		
		Rect inset = soundBar.pixelInset;
		inset.width = barRatio * ((int) soundValue);
		soundBar.pixelInset = inset;
	}
	
	virtual public void DecreaseMusicValue()
	{
		musicValue -= 10;
		// Subtracting 10 from a uint of 0 wraps to 4294967286. Cast to int, that is -10, so the
		// check catches it and clamps the level to 0.
		musicValue = ((int) musicValue > 0) ? musicValue : 0;
		
		PlayerPrefs.SetInt("SETTINGS_MUSIC_VALUE", (int)musicValue);
		PlayerPrefs.Save();
		
		Rect inset = musicBar.pixelInset;
		inset.width = barRatio * ((int) musicValue);
		musicBar.pixelInset = inset;
		UpdateMusicValue();
	}
	
	virtual public void DecreaseSoundValue()
	{
		soundValue -= 10;
		// The same wraparound applies here: 0 minus 10 reads as -10 after the cast to int, so the
		// level clamps to 0.
		soundValue = ((int) soundValue > 0) ? soundValue : 0;
		
		PlayerPrefs.SetInt("SETTINGS_SOUND_VALUE", (int)soundValue);
		PlayerPrefs.Save();
		
		Rect inset = soundBar.pixelInset;
		inset.width = barRatio * ((int) soundValue);
		soundBar.pixelInset = inset;
	}
}
