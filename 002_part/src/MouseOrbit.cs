using UnityEngine;

/// <summary>
/// Garage camera: while actionFlag is set, a moved touch turns the camera round the shown car at
/// the world origin, freely across and upward no further than yMaxLimit. The camera stays distance
/// away and looks at the car. GUIGotoMenu1 and GUIGotoMenu2 set yMaxLimit, and GUIAligmentText
/// clears actionFlag while its text is pressed.
/// </summary>
[System.Serializable]
public class MouseOrbit : MonoBehaviour
{
	public float distance = 10;
	public float xSpeed = 0.5f;
	public float ySpeed = 0.5f;
	public float yMinLimit = 0;
	public float yMaxLimit = 55;
	public bool actionFlag = true;

	private float x;
	private float y;

	void Start ()
	{
		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;
		Place ();
	}

	void LateUpdate ()
	{
		if (!actionFlag)
			return;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Moved) {
				x += touch.deltaPosition.x * xSpeed;
				y += touch.deltaPosition.y * ySpeed;
			}
		}
		Place ();
	}

	void Place ()
	{
		y = Mathf.Clamp (y, yMinLimit, yMaxLimit);
		Quaternion rotation = Quaternion.Euler (y, x, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3 (0, 0, -distance);
	}
}
