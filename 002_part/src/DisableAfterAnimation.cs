/*
 * Waits for disableFlag to be cleared, then on the next frame frees CarEvent's activeBonusText so
 * that text can show again, deactivates this object and sets the flag again.
 */
using UnityEngine;
[System.Serializable]
public class DisableAfterAnimation : MonoBehaviour
{
    public bool disableFlag;
    public DisableAfterAnimation()
    {
        disableFlag = true;
    }
    public virtual void Update()
    {
        if ((disableFlag == false))
        {
            GameObject carContainer = GameObject.Find("tracker/car_container");
            CarEvent carEvent = (CarEvent)carContainer.GetComponent(typeof(CarEvent));
            carEvent.activeBonusText = null;
            transform.active = false;
            disableFlag = true;
        }
    }
}
