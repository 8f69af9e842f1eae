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


    /// <summary>
    /// Moves the road selection back on roadRoot's Roads component, then plays this object's click
    /// sound if it has one.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if(roadRoot) {
            Roads roadSelectJs = (Roads)roadRoot.GetComponent(typeof(Roads));
            roadSelectJs.PrevRoad();
        }
        if(guiTexture.audio) {
            guiTexture.audio.Play();
        }
    }
}
