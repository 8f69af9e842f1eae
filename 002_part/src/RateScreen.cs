/*
 * Counts app launches in PlayerPrefs and shows the rate prompt on launches 3, 6 and 9 until
 * RATE_FLAG is set. It also handles the Escape key: Escape closes the rate prompt if it is open,
 * and otherwise opens the exit screen.
 */
using System;
using UnityEngine;


[System.Serializable]
public class RateScreen : MonoBehaviour
{
    public GameObject rateScreen;
    public GameObject exitScreen;


    public virtual void Start()
    {
        int rateFlag = PlayerPrefs.GetInt("RATE_FLAG",0);
        // The count defaults to 1 and is raised once per Start, so the first three scene starts
        // read 1, 2 and 3.
        int executeCount = PlayerPrefs.GetInt("EXECUTE_COUNT",1);

        if(rateFlag == 0) {
            switch(executeCount) {
                case 3 :
                case 6 :
                case 9 :
                    rateScreen.active = true;
                    break;
            }
        }

        // The count is saved even when the prompt is skipped, so launches after 9 never match
        // again.
        PlayerPrefs.SetInt("EXECUTE_COUNT",executeCount+1); // iteration
        PlayerPrefs.Save();
    }


    public virtual void closeRateDialogBox()
    {
        rateScreen.active = false;
    }


    public virtual void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)){
            if(rateScreen.active) {
                closeRateDialogBox();
            } else {
                exitScreen.active = true;
            }
        }
    }
}
