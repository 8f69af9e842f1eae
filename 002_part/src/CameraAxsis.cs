/*
 * Eases this object's local x toward the target's each frame.
 */
using System;

[Serializable]
public class CameraAxsis: UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject target;
    
    public virtual void Update() {
        if (target) {
            // SmoothStep at t 0.1 yields 0.028, so going from 0 toward 10, x becomes 0.28.
            var smoothedX = UnityEngine.Mathf.SmoothStep(this.transform.localPosition.x, target.transform.localPosition.x, 0.1f);
            var localPosition = this.transform.localPosition;
            localPosition.x = smoothedX;
            this.transform.localPosition = localPosition;
        }
    }
}
