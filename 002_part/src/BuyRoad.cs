using System;
using UnityEngine;


[System.Serializable]
public class BuyRoad : MonoBehaviour
{
    public GameObject roadRoot;


    /// <summary>
    /// Hands the buy button's click to roadRoot's Roads component, then plays this object's click
    /// sound if it has one.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if(roadRoot) {
            Roads roads = (Roads)roadRoot.GetComponent(typeof(Roads));
            roads.buyRoad();
        }
        if(guiTexture.audio) {
            guiTexture.audio.Play();
        }
    }
}
