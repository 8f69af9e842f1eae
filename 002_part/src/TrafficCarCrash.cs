/*
 * When the player's body enters this trigger, it ends the game on both the Movement of the body's
 * parent and thisCar's TrafficCar. It does nothing if that Movement's death bonus flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficCarCrash : MonoBehaviour
{
    public GameObject thisCar;

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("MainCarBody"))
        {
            Movement mainCar = (Movement) col.transform.parent.GetComponent(typeof(Movement));
            TrafficCar thisTrafficCar =
                (TrafficCar) thisCar.GetComponent(typeof(TrafficCar));
            if (mainCar.deathBonusFlag == true)
            {
                return;
            }

            mainCar.gameOver();
            thisTrafficCar.gameOver();
        }
    }
}
