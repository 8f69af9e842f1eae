/*
 * Turns touches on this object's GUI texture into braking on the Movement component of the object
 * named "tracker". OnGUI claims the first finger that hits the texture by storing its id, then
 * routes that finger's phases to handlers. Began, Moved and Stationary apply the brake force, flag
 * and back light, while Ended and Canceled clear them and release the claim. Start must have found
 * the tracker before any touch arrives.
 */
using System;

[Serializable]
public class Break: UnityEngine.MonoBehaviour
{
    public float force;
    public UnityEngine.GameObject carContainer;
    public Movement movementComponent;
    public UnityEngine.Rect thisRect;
    /// <summary>
    /// Id of the finger that owns the button; -1 means no finger is claimed, so the next touch on
    /// the texture takes it.
    /// </summary>
    public int fingerId;
    
    public Break() {
        fingerId = -1;
    }
    
    public virtual void Start() {
        carContainer = UnityEngine.GameObject.Find("tracker");
        movementComponent = ((Movement) carContainer.GetComponent(typeof(Movement)));
    }
    
    public virtual void touchBegin() {
        // The float is truncated toward zero, so a force of 7.9 is sent as 7.
        movementComponent.force = ((int) force);
        movementComponent.breakForceFlag = 1;
        movementComponent.backLight();
    }
    
    public virtual void touchMoved() {
        movementComponent.force = ((int) force);
        movementComponent.breakForceFlag = 1;
        movementComponent.backLight();
    }
    
    public virtual void touchEnded() {
        movementComponent.force = 0;
        movementComponent.breakForceFlag = 0;
        movementComponent.disableBackLight();
        fingerId = -1;
    }
    
    public virtual void touchStatic() {
        movementComponent.force = ((int) force);
        movementComponent.breakForceFlag = 1;
        movementComponent.backLight();
    }
    
    public virtual void touchCanceled() {
        movementComponent.force = 0;
        movementComponent.breakForceFlag = 0;
        movementComponent.disableBackLight();
        fingerId = -1;
    }
    
    public virtual void OnGUI() {
        int i = 0;
        UnityEngine.Touch[] touches = UnityEngine.Input.touches;
        for (int j = touches.Length; i < j; i++) {
            // OnGUI can run several times per frame, so a held touch may set the same values more
            // than once.
            if (this.transform.guiTexture.HitTest(touches[i].position)) {
                if (fingerId == -1) {
                    fingerId = touches[i].fingerId;
                }
                if (touches[i].fingerId == fingerId) {
                    switch (touches[i].phase) {
                        case UnityEngine.TouchPhase.Began:
                            touchBegin();
                            break;
                        case UnityEngine.TouchPhase.Canceled:
                            touchCanceled();
                            break;
                        case UnityEngine.TouchPhase.Stationary:
                            touchStatic();
                            break;
                        case UnityEngine.TouchPhase.Moved:
                            touchMoved();
                            break;
                        case UnityEngine.TouchPhase.Ended:
                            touchEnded();
                            break;
                    }
                }
            } else if (touches[i].fingerId == fingerId && (touches[i].phase == UnityEngine.TouchPhase.Ended || touches[i].phase == UnityEngine.TouchPhase.Canceled)) {
                touchEnded();
            }
        }
    }
}
