/*
 * Accelerator button for the tracker's Movement component. Each OnGUI pass checks the touches on
 * this GUI texture, and only the one finger that owns the button writes force while it is down.
 * Lifting or cancelling that finger writes 0 and frees the button.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Gas : MonoBehaviour
{
	public float force;
	
	public GameObject carContainer;
	
	public Movement movementComponent;
	
	/// <summary>
	/// -1 means no finger owns the button; the first touch that lands on the texture claims it.
	/// </summary>
	public int fingerId = -1;
	
	public virtual void Start()
	{
		carContainer = GameObject.Find("tracker");
		movementComponent = (Movement) carContainer.GetComponent(typeof(Movement));
	}
	
	public virtual void touchBegin()
	{
		// The cast truncates, so a force of 12.7 is written as 12.
		movementComponent.force = (int) force;
	}
	
	public virtual void touchMoved()
	{
		movementComponent.force = (int) force;
	}
	
	public virtual void touchEnded()
	{
		movementComponent.force = 0;
		fingerId = -1;
	}
	
	public virtual void touchStatic()
	{
		movementComponent.force = (int) force;
	}
	
	public virtual void touchCanceled()
	{
		movementComponent.force = 0;
		fingerId = -1;
	}
	
	public virtual void OnGUI()
	{
		TouchPhase phase;
		// OnGUI can run several times per frame, so these writes may repeat within one frame.
		foreach (Touch touchTemp in Input.touches)
		{
			if (transform.guiTexture.HitTest(touchTemp.position))
			{
				if (fingerId == -1)
				{
					fingerId = touchTemp.fingerId;
				}
				if (touchTemp.fingerId == fingerId)
				{
					phase = touchTemp.phase;
					if (phase == TouchPhase.Began)
					{
						touchBegin();
					}
					else if (phase == TouchPhase.Canceled)
					{
						touchCanceled();
					}
					else if (phase == TouchPhase.Stationary)
					{
						touchStatic();
					}
					else if (phase == TouchPhase.Moved)
					{
						touchMoved();
					}
					else if (phase == TouchPhase.Ended)
					{
						touchEnded();
					}
				}
			}
			else if (touchTemp.fingerId == fingerId && (touchTemp.phase == TouchPhase.Ended || touchTemp.phase == TouchPhase.Canceled))
			{
				touchEnded();
			}
		}
	}
}
