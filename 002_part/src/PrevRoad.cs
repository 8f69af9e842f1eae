/*
 * When clicked, moves the Roads component on roadRoot to the previous road and plays this object's
 * GUI texture audio if it has any.
 */
using System;
using UnityEngine;


[System.Serializable]
public class PrevRoad : MonoBehaviour
{
    public GameObject roadRoot;


    public virtual void Start()
    {

    }


    public virtual void Update()
    {

    }


    public virtual void OnMouseDown()
    {
        if(roadRoot) {
            Roads roads = (Roads)roadRoot.GetComponent(typeof(Roads));
            roads.PrevRoad();
        }
        if(guiTexture.audio) {
            guiTexture.audio.Play();
        }
    }
}
