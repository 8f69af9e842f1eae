/*
 * Reacts to three trigger tags on a traffic car. Each one hides the listed objects and, when
 * expPoint is set, spawns one of the first two explosion prefabs there. Contact with the player's
 * body keeps the explosion under expPoint, plays expPoint's audio and tells the player's Movement.
 * Missile and F16 hits leave the explosion at the scene root, destroy expPoint's parent and credit
 * the Movement on the object named tracker.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class TrafficCarExplosion : MonoBehaviour
{
    public GameObject[] hiddenObjects;
    public GameObject expPoint;
    public GameObject[] expObjects;
    public string thisName = "none";

    public virtual void OnTriggerEnter(Collider col)
    {
        // The int overload of Range excludes its upper bound, so rand is 0 or 1 and expObjects
        // needs at least two entries.
        int rand = Random.Range(0, 2);
        if (col.CompareTag("MainCarBody"))
        {
            foreach (GameObject hiddenObject in hiddenObjects)
            {
                hiddenObject.active = false;
            }

            if (expPoint)
            {
                GameObject expObject = (GameObject) UnityEngine.Object.Instantiate(
                    expObjects[rand], expPoint.transform.position,
                    Quaternion.identity);
                // Parented to expPoint, so the explosion moves with it.
                expObject.transform.parent = expPoint.transform;
                AudioSource audio1 = expPoint.GetComponent(typeof(AudioSource)) as AudioSource;
                audio1.Play();
                Movement mainCar = (Movement) col.transform.parent.gameObject.GetComponent(typeof(Movement));
                // Passes thisName, which is "none" unless set, to the player's Movement before
                // explodeAction runs.
                mainCar.afterExplode(thisName);
                mainCar.explodeAction();
            }

            return;
        }

        if (col.CompareTag("ExplosionContainer"))
        {
            foreach (GameObject hiddenObject in hiddenObjects)
            {
                hiddenObject.active = false;
            }

            if (expPoint)
            {
                GameObject expObject =
                    (GameObject) UnityEngine.Object.Instantiate(expObjects[rand],
                        expPoint.transform.position, Quaternion.identity);
                // Left at the scene root, so destroying expPoint's parent, and expPoint with it,
                // does not remove the explosion.
                expObject.transform.parent = null;
                UnityEngine.Object.Destroy(expPoint.transform.parent.gameObject);
            }

            // The hit is credited to the object named tracker even when expPoint is not set.
            GameObject findTracker = GameObject.Find("tracker");
            Movement movement =
                (Movement) findTracker.GetComponent(typeof(Movement));
            movement.increaseMissileAttackValue(1);
            return;
        }

        if (col.CompareTag("ExplosionF16"))
        {
            foreach (GameObject hiddenObject in hiddenObjects)
            {
                hiddenObject.active = false;
            }

            if (expPoint)
            {
                GameObject expObject =
                    (GameObject) UnityEngine.Object.Instantiate(expObjects[rand],
                        expPoint.transform.position, Quaternion.identity);
                expObject.transform.parent = null;
                UnityEngine.Object.Destroy(expPoint.transform.parent.gameObject);
            }

            GameObject findTracker = GameObject.Find("tracker");
            Movement movement =
                (Movement) findTracker.GetComponent(typeof(Movement));
            movement.increaseF16StrikeValue(1);
            // Only the F16 case plays a sound through Movement; the missile case plays none here.
            movement.explodeSoundPlay();
        }
    }
}
