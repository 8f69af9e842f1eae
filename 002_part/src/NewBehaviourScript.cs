/*
 * A behaviour whose Start and Update are empty, so it does nothing.
 */
using System;
using UnityEngine;


[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    public virtual void Start()
    {
    }


    public virtual void Update()
    {
    }
}
