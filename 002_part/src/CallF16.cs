/*
 * Lets a touch on this GUI texture call callF16 on the tracker's Movement once per press. Update
 * rebuilds the hit rectangle from the texture's pixel inset each frame and routes touches inside
 * it by phase. beginFlag blocks repeat calls until one of two things clears it: an Ended or
 * Canceled touch inside the rectangle, or disabling the component.
 */
using System;

[Serializable]
public class CallF16: UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject tracker;
    public UnityEngine.Rect thisRect;
    public bool beginFlag;
    
    public virtual bool touchBegin() {
        bool result = false;
        // A missing BONUS_AVAILABLE key reads as "TRUE", so the call is allowed unless the key
        // holds exactly "FALSE".
        if (((beginFlag == true) || (UnityEngine.PlayerPrefs.GetString("BONUS_AVAILABLE", "TRUE") == "FALSE"))) {
            result = false;
        } else {
            // The flag is set before the tracker check, so even with no tracker a press is
            // consumed until release.
            beginFlag = true;
            if (!tracker) {
                result = false;
            } else {
                Movement movementComponent = ((Movement) tracker.GetComponent(typeof(Movement)));
                movementComponent.callF16();
                result = false;
            }
        }
        // Every path returns false.
        return result;
    }
    
    public virtual void touchEnded() {
        beginFlag = false;
    }
    
    public virtual void touchStatic() {}
    
    public virtual void touchCanceled() {
        beginFlag = false;
    }
    
    public virtual void OnDisable() {
        beginFlag = false;
    }
    
    public virtual void Update() {
        var pixelInset = this.transform.guiTexture.pixelInset;
        thisRect = new UnityEngine.Rect(pixelInset.x, pixelInset.y, pixelInset.width, pixelInset.height);
        int i = 0;
        UnityEngine.Touch[] touches = UnityEngine.Input.touches;
        for (int j = touches.Length; i < j; i++) {
            float x = touches[i].position.x;
            var position = touches[i].position;
            UnityEngine.Vector2 vector2 = new UnityEngine.Vector2(x, position.y);
            if (((touches[i].phase == UnityEngine.TouchPhase.Began) && thisRect.Contains(vector2))) {
                touchBegin();
            }
            if (((touches[i].phase == UnityEngine.TouchPhase.Ended) && thisRect.Contains(vector2))) {
                touchEnded();
            }
            if (((touches[i].phase == UnityEngine.TouchPhase.Canceled) && thisRect.Contains(vector2))) {
                touchCanceled();
            }
            if (((touches[i].phase == UnityEngine.TouchPhase.Stationary) && thisRect.Contains(vector2))) {
                touchStatic();
            }
        }
    }
}
