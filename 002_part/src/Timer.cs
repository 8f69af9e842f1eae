/*
 * Counts down from startTime in time mode and shows whole seconds and hundredths. Outside time
 * mode the object is switched off.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour {

	public GUIText timerText;
	
	public float startTime;
	public float currentTime;
	
	virtual public void Start () {
		
		string gameMode = PlayerPrefs.GetString("GAME_MODE", "ONE_WAY");
		if (gameMode == "TIME")	timerText.text = "120:00";
		else transform.active = false;
		
		currentTime = 0;
		// An unset startTime of 0 defaults to 120 seconds.
		startTime = (startTime == 0) ? 120 : startTime;
	}
	
	virtual public void Update () {		
		currentTime += Time.deltaTime;
		float time = startTime - currentTime;
		
		if (time >= 0)
		{	
			// With 83.456 seconds left, hundredths is 8345 % 100 = 45, and the text shows "83:45".
			int hundredths = (int) ((startTime - currentTime) * 100);
			hundredths %= 100;
			timerText.text = string.Format("{0:00}:{1:00}", (int) (startTime - currentTime), hundredths);
		}
		else
		{
			// Once time runs out, timesUp is called again on every frame that Update runs.
			GameObject tracker = GameObject.Find("tracker");
			Movement movement = (Movement) tracker.GetComponent(typeof(Movement));
			movement.timesUp();
		}
	}
}
