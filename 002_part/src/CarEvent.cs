/*
 * Reacts to the car entering bonus triggers and runs a timed turbo boost. OnTriggerEnter matches
 * the collider's tag against four bonus kinds, plays the pickup's destroy animation, swaps the
 * shown bonus text and hands the reward to the Movement component found on tracker; a speed pickup
 * also arms the turbo. Update then eases the turbo multiplier, particle emission and camera field
 * of view toward boost values until the timer runs out, eases them back, and clears turboFlag once
 * the multiplier passes 1.99. Start has to run before any pickup, since it caches the Movement
 * component every reward goes through.
 */
using UnityEngine;
[System.Serializable]
public class CarEvent : MonoBehaviour
{
    public GameObject turboBonusText;
    public GameObject moneyBonusText;
    public GameObject fuelBonusText;
    public GameObject luckyBonusText;
    /// <summary>
    /// Seconds of turbo elapsed; it counts up in Update only while turboFlag is set and is reset to
    /// 0 when the boost finishes.
    /// </summary>
    public float currentSeconds;
    /// <summary>
    /// Seconds the boost lasts; each speed pickup adds 3, so two pickups before the boost ends give
    /// 6, compared against currentSeconds which keeps running.
    /// </summary>
    public float targetSeconds;
    public bool turboFlag;
    public GameObject tracker;
    public Camera cam;
    /// <summary>
    /// Multiplier eased every frame and written to Movement.turboMultiplier; it starts at 1.75.
    /// </summary>
    private float turboMult;
    /// <summary>
    /// Resting multiplier, read from Movement in Start; the boost eases toward 0.25 below it and
    /// then back up to it.
    /// </summary>
    private float targetTurboMult;
    public GameObject turboParticalObject;
    /// <summary>
    /// Bonus text currently shown; a pickup of the same kind leaves it playing instead of
    /// restarting it, and DisableAfterAnimation sets it back to null.
    /// </summary>
    public GameObject activeBonusText;
    private Movement movementComp;
    public CarEvent()
    {
        turboMult = 1.75f;
        targetTurboMult = 2.25f;
    }
    public virtual void Start()
    {
        if (((tracker) != null))
        {
            movementComp = (Movement)tracker.GetComponent(typeof(Movement));
            // Read once, so the writes Update makes to Movement.turboMultiplier never change the
            // value restored at the end of a boost.
            targetTurboMult = movementComp.turboMultiplier;
        }
    }
    /// <summary>
    /// Hides the four bonus texts and the turbo particles; activeBonusText keeps its value.
    /// </summary>
    public virtual void allGUIOff()
    {
        turboBonusText.active = false;
        moneyBonusText.active = false;
        fuelBonusText.active = false;
        luckyBonusText.active = false;
        turboParticalObject.active = false;
    }
    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("BonusLucky"))
        {
            col.gameObject.animation.Play("BonusDestroy");
            if (((luckyBonusText != null) && (activeBonusText != luckyBonusText)))
            {
                if ((activeBonusText != null))
                {
                    activeBonusText.animation.Play("FadeOutBonusText");
                }
                luckyBonusText.active = true;
                luckyBonusText.animation.Play("BonusText");
                activeBonusText = luckyBonusText;
                // The lucky reward sits inside the text check, so a lucky pickup while the lucky
                // text is already active grants nothing; the money, speed and fuel rewards are
                // granted outside their checks. The value is an int from 1 to 999, since int
                // Random.Range excludes the upper bound.
                movementComp.getLucky(UnityEngine.Random.Range(1, 1000));
            }
        }
        if (col.CompareTag("BonusMoney"))
        {
            col.gameObject.animation.Play("BonusDestroy");
            if (((moneyBonusText != null) && (activeBonusText != moneyBonusText)))
            {
                if ((activeBonusText != null))
                {
                    activeBonusText.animation.Play("FadeOutBonusText");
                }
                moneyBonusText.active = true;
                moneyBonusText.animation.Play("BonusText");
                activeBonusText = moneyBonusText;
            }
            // Random int from 1 to 999.
            movementComp.increaseMoney(UnityEngine.Random.Range(1, 1000));
        }
        if (col.CompareTag("BonusSpeed"))
        {
            col.gameObject.animation.Play("BonusDestroy");
            if (((turboBonusText != null) && (activeBonusText != turboBonusText)))
            {
                if ((activeBonusText != null))
                {
                    activeBonusText.animation.Play("FadeOutBonusText");
                }
                turboBonusText.active = true;
                turboBonusText.animation.Play("BonusText");
                activeBonusText = turboBonusText;
            }
            targetSeconds += 3f;
            // Emission starts from 0 and Update eases it up toward 3.
            turboParticalObject.particleSystem.emissionRate = 0;
            // Places the particles to suit the camera view saved by ChangeCameraAngle: views 0 and
            // 1 share one pose, view 2 zeroes tilt and height, and any other index leaves the
            // transform as it was.
            int indexPos = PlayerPrefs.GetInt("CAM_POS_INDEX", 0);
            if ((indexPos == 0))
            {
                float xPos = 13.6f;
                Vector3 currentRot = turboParticalObject.transform.localEulerAngles;
                currentRot.x = xPos;
                turboParticalObject.transform.localEulerAngles = currentRot;
                float yPos = 3.916256f;
                Vector3 localPos = turboParticalObject.transform.localPosition;
                localPos.y = yPos;
                turboParticalObject.transform.localPosition = localPos;
            }
            else
            {
                if ((indexPos == 1))
                {
                    float xPos = 13.6f;
                    Vector3 currentRot = turboParticalObject.transform.localEulerAngles;
                    currentRot.x = xPos;
                    turboParticalObject.transform.localEulerAngles = currentRot;
                    float yPos = 3.916256f;
                    Vector3 localPos = turboParticalObject.transform.localPosition;
                    localPos.y = yPos;
                    turboParticalObject.transform.localPosition = localPos;
                }
                else
                {
                    if ((indexPos == 2))
                    {
                        int xPos = 0;
                        Vector3 currentRot = turboParticalObject.transform.localEulerAngles;
                        currentRot.x = xPos;
                        turboParticalObject.transform.localEulerAngles = currentRot;
                        int yPos = 0;
                        Vector3 localPos = turboParticalObject.transform.localPosition;
                        localPos.y = yPos;
                        turboParticalObject.transform.localPosition = localPos;
                    }
                }
            }
            turboParticalObject.active = true;
            turboFlag = true;
        }
        if (col.CompareTag("Bonus2X"))
        {
            col.gameObject.animation.Play("BonusDestroy");
            if (((fuelBonusText != null) && (activeBonusText != fuelBonusText)))
            {
                if ((activeBonusText != null))
                {
                    activeBonusText.animation.Play("FadeOutBonusText");
                }
                fuelBonusText.active = true;
                fuelBonusText.animation.Play("BonusText");
                activeBonusText = fuelBonusText;
            }
            // Random int from 5 to 14.
            movementComp.increaseFuel(UnityEngine.Random.Range(5, 15));
        }
    }
    public virtual void Update()
    {
        if ((turboFlag == true))
        {
            currentSeconds += Time.deltaTime;
            // Mathf.SmoothStep with t 0.1 moves 2.8% of the remaining gap each frame (0.1 smoothed
            // to 0.028); the field of view, for example, goes from 60 to 60.42 on the first frame
            // toward 75.
            if ((currentSeconds <= targetSeconds))
            {
                // Boost phase: with a resting multiplier of 2.25 the target here is 2.0.
                turboMult = Mathf.SmoothStep(turboMult, (targetTurboMult - 0.25f), 0.1f);
                turboParticalObject.particleSystem.emissionRate = Mathf.SmoothStep(turboParticalObject.particleSystem.emissionRate, 3f, 0.1f);
                cam.fieldOfView = Mathf.SmoothStep(cam.fieldOfView, 75, 0.1f);
                movementComp.turboMultiplier = turboMult;
            }
            else
            {
                turboMult = Mathf.SmoothStep(turboMult, targetTurboMult, 0.1f);
                turboParticalObject.particleSystem.emissionRate = Mathf.SmoothStep(turboParticalObject.particleSystem.emissionRate, 0, 0.1f);
                cam.fieldOfView = Mathf.SmoothStep(cam.fieldOfView, 60, 0.1f);
                movementComp.turboMultiplier = turboMult;
                // The boost only ends once the eased value reaches 1.99; then everything snaps to
                // resting values and both timers reset, so the next pickup starts a fresh 3
                // seconds.
                if ((turboMult >= 1.99f))
                {
                    currentSeconds = 0;
                    targetSeconds = 0;
                    movementComp.turboMultiplier = targetTurboMult;
                    turboParticalObject.active = false;
                    turboParticalObject.particleSystem.emissionRate = 0;
                    cam.fieldOfView = 60;
                    turboFlag = false;
                }
            }
        }
    }
}
