/*
 * Rewards a near pass: when the player's body leaves this trigger after entering it, nearAction
 * runs on the Movement of the body's parent. It runs once per entry.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficCarNear : MonoBehaviour
{
    private bool inFlag;

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("MainCarBody")) inFlag = true;
    }

    public virtual void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("MainCarBody") && inFlag == true)
        {
            Movement mainCar = (Movement) col.gameObject.transform.parent.GetComponent(typeof(Movement));
            mainCar.nearAction();
            inFlag = false;
        }
    }
}
