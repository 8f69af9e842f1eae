/*
 * Spins its transform continuously at speed degrees per second on each axis, after a random
 * initial turn so that separate instances start out of step.
 */
using System;
using UnityEngine;


[System.Serializable]
public class Rotate : MonoBehaviour
{
    public Vector3 speed;


    public virtual void Start()
    {
        // Turns the object by a random fraction between 0 and 1 of speed, so instances with the
        // same speed start at different angles.
        transform.Rotate(speed*UnityEngine.Random.Range(0f,1f));
    }


    public virtual void Update()
    {
        // Multiplying by deltaTime makes speed a rate in degrees per second that does not depend
        // on frame rate.
        transform.Rotate(speed*Time.deltaTime);
    }
}
