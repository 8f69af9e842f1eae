/*
 * Destroys its own game object when a collider tagged MainCarBody leaves its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class NukeEvents : MonoBehaviour
{
    public virtual void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("MainCarBody"))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
