/*
 * Shows a 48-hour offer countdown measured from the saved time of this object's first start. Start
 * hides the object once more than 48 hours separate that time from now; while it stays active,
 * Update rewrites timerText each frame.
 */
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class HotOffer : MonoBehaviour {
	public GUIText timerText;
	private object offerTime;
	/// <summary>
	/// The offer start is stored once, on first run, as invariant-culture text; later runs keep
	/// that value, whatever the device's language.
	/// </summary>
	public void Start() {
		if (PlayerPrefs.HasKey("OFFER_TIME")) {
			
		}
		else {
			PlayerPrefs.SetString("OFFER_TIME", DateTime.Now.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
		offerTime = PlayerPrefs.GetString("OFFER_TIME", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		DateTime currentDate = DateTime.Now;
		DateTime offerDate = Convert.ToDateTime(offerTime, CultureInfo.InvariantCulture);
		TimeSpan difference = offerDate - DateTime.Now;
		float differenceHours = (float)difference.TotalHours;
		differenceHours = Mathf.Abs(differenceHours);
		// The absolute value means a saved time up to 48 hours ahead of now also counts as within
		// the offer.
		if (differenceHours <= 48.0) transform.active = true; else transform.active = false;
	}
	public void Update() {
		DateTime offerDate = Convert.ToDateTime(offerTime, CultureInfo.InvariantCulture);
		TimeSpan difference = offerDate - DateTime.Now;
		// For an offer started 1 h 30 min 20 s ago, the difference is -1:30:20, so hours = 47 - 1
		// = 46, minutes = 59 - 30 = 29 and seconds = 59 - 20 = 39, shown as 46:29:39.
		int hours = 47 + (int)difference.TotalHours;
		int minutes = 59 + difference.Minutes;
		int seconds = 59 + difference.Seconds;
		if (hours < 0 || hours == 0 && minutes <= 0 && seconds <= 0) return;
		string updatedMinutes = minutes.ToString();
		if (minutes.ToString().Length == 1) updatedMinutes = "0" + minutes.ToString();
		string updatedSeconds = seconds.ToString();
		if (seconds.ToString().Length == 1) updatedSeconds = "0" + seconds.ToString();
		timerText.text = hours.ToString() + ":" + updatedMinutes + ":" + updatedSeconds;
	}
}
