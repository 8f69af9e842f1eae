/*
 * Starts the selected road when it is clicked and it is unlocked, or otherwise offers to buy it or
 * shows the credits box. Roads keeps LEVEL_INDEX and the ROAD_n_AVAILABLE keys in PlayerPrefs, and
 * this class reads them back. Level loading runs as a coroutine that passes progress to
 * LoadingScreen each frame.
 */
using System;
using UnityEngine;
using System.Collections;


[System.Serializable]
public class LoadLevel : MonoBehaviour
{
    public string levelName;

    // load tasks
    public GameObject loadingScreen;
    public GameObject[] destroyObjects;
    public LoadingScreen loadingJs;
    public GameObject dialogBox;
    public GameObject creditsBox;
    public GUIText dialogText;

    public virtual IEnumerator OnMouseDown()
    {
        // LEVEL_INDEX is zero-based, but the road keys are one-based, so index 1 reads
        // ROAD_2_AVAILABLE.
        int levelIndex = PlayerPrefs.GetInt("LEVEL_INDEX",0);
        string levelAvailable = PlayerPrefs.GetString("ROAD_"+(int)(levelIndex+1)+"_AVAILABLE");
        if(levelAvailable == "ACTIVE") {
            loadingScreen.active = true;
            // The loading screen must be activated before this lookup so that
            // LoadLevelWithProgress has a component to report progress to.
            loadingJs = (LoadingScreen)loadingScreen.GetComponent(typeof(LoadingScreen));  // cast as javascript

            // destroy objects
            foreach(GameObject destroyObjectRoot in destroyObjects) {
                Destroy(destroyObjectRoot.gameObject);
            }

            // An empty levelName leaves the loading screen showing without starting a load.
            if (levelName.Length > 0) {
                yield return StartCoroutine(LoadLevelWithProgress(levelName));
            }

        } else {
            int userMoney = PlayerPrefs.GetInt("USER_MONEY",5000);
            // Road 2 needs 100000 and every other road needs 200000, so index 2 gives 3 and asks
            // for 200000; the dialog text checks levelIndex == 1, which is the same case.
            int roadMoneyNeed = ((levelIndex+1) == 2 ? 100000 : 200000);
            if(userMoney >= roadMoneyNeed) {
                dialogText.text = "Are you sure buy this road to " + (levelIndex == 1 ? "100.000" : "200.000") + " $ ?";
                dialogBox.active = true;
            } else {
                dialogBox.active = false;
                creditsBox.active = true;
            }
        }
    }


    public virtual IEnumerator LoadLevelWithProgress(string levelToLoad)
    {
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);  // level name

        while (!async.isDone) {

            // progress is a value from 0 to 1, and LoadingScreen turns it into a target bar width.
            loadingJs.recentUpdate(async.progress);

            yield return null;
        }
    }
}
