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
        // Clearing the active text lets a bonus of the same type show its text again. This object
        // is then hidden and the flag re-armed.
        if ((disableFlag == false))
        {
            GameObject a = GameObject.Find("tracker/car_container");
            CarEvent aScript = (CarEvent)a.GetComponent(typeof(CarEvent));
            aScript.activeBonusText = null;
            transform.active = false;
            disableFlag = true;
        }
    }
}
