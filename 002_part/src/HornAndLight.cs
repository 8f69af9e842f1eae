/*
 * Touch button for horn and lights on the tracker's Movement component. OnGUI passes the phases of
 * the finger that owns the button on to handlers. Began turns horn and lights on once per press,
 * while Ended or Cancelled turns them off and frees the finger. The handlers skip Movement calls
 * once the tracker object is gone.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HornAndLight : MonoBehaviour
{
	public GameObject tracker;
	
	/// <summary>
	/// Set by the first Began and cleared on release, so extra Began phases within one press do
	/// nothing.
	/// </summary>
	public bool beginFlag;
	
	private Movement trackerMovement;
	
	public int fingerId = -1;
	
	public virtual void Start()
	{
		tracker = GameObject.Find("tracker");
		trackerMovement = (Movement) tracker.GetComponent(typeof(Movement));
	}
	
	public virtual bool touchBegin()
	{
		if (beginFlag == true)
		{
			return false;
		}
		beginFlag = true;
		// Unity's implicit check is false once the tracker is destroyed, for example after a scene
		// teardown, so the Movement call is skipped.
		if (!tracker)
		{
			return false;
		}
		trackerMovement.hornAndLight();
		return false;
	}
	
	public virtual bool touchEnded()
	{
		beginFlag = false;
		if (!tracker)
		{
			return false;
		}
		trackerMovement.disableHornAndLight();
		fingerId = -1;
		return false;
	}
	
	/// <summary>
	/// Holding or moving the finger needs no action; horn and lights stay on until release.
	/// </summary>
	public virtual void touchStatic()
	{
	}
	
	public virtual void touchMoved()
	{
	}
	
	public virtual bool touchCanceled()
	{
		beginFlag = false;
		if (!tracker)
		{
			return false;
		}
		trackerMovement.disableHornAndLight();
		fingerId = -1;
		return false;
	}
	
	public virtual void OnGUI()
	{
		TouchPhase phase;
		foreach (Touch touchTemp in Input.touches)
		{
			if (transform.guiTexture.HitTest(touchTemp.position))
			{
				// The first touch landing on the texture claims the button; others are ignored
				// until it is freed.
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
