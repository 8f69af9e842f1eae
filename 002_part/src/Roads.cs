/*
 * Runs the road selection screen, where each road is a four-slot array holding the object name,
 * display name, price text and an ACTIVE or PASSIVE state. Start builds the list from PlayerPrefs
 * and shows road 0. The arrows cycle arrCounter through ShowRoad, which enables only the selected
 * road's texture, shows or hides the lock and price, and writes its state and LEVEL_INDEX back for
 * LoadLevel. buyRoad opens the purchase dialog and locks the arrows, and checkBuy or cancelBuy
 * ends the purchase and unlocks them again.
 */
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class Roads : MonoBehaviour
{
    // road arrays
    public Array roadArr = new Array();
    /// <summary>
    /// Each road array uses slots 0 to 3: GameObject name, display name, price with dot thousands
    /// separators, and availability.
    /// </summary>
    public Array road1Arr = new Array();
    public Array road2Arr = new Array();
    public Array road3Arr = new Array();

    // other members
    public uint arrCounter;
    public GUITexture roadLockGUI;
    public GUITexture roadPriceGUI;
    public GUIText roadNameText;
    public GUIText roadPriceText;
    public GUITexture roadBuyButton;
    public GameObject dialogBox;
    public GameObject creditsBox;
    public GUIText dialogText;

    /// <summary>
    /// While true, NextRoad and PrevRoad return without moving, so the selection cannot change
    /// while a purchase dialog is open.
    /// </summary>
    public bool arrowFlag;


    public virtual void Start()
    {
        // Resetting the index here makes sure LoadLevel starts from road 0 until ShowRoad records
        // a different choice.
        PlayerPrefs.SetInt("LEVEL_INDEX",0);
        PlayerPrefs.Save();

        road1Arr[0] = "road_1";
        road1Arr[1] = "URBAN";
        road1Arr[2] = "FREE";
        // Road 1 defaults to ACTIVE and roads 2 and 3 default to PASSIVE until a purchase is
        // saved.
        road1Arr[3] = PlayerPrefs.GetString("ROAD_1_AVAILABLE","ACTIVE");
        roadArr.push(road1Arr);

        road2Arr[0] = "road_2";
        road2Arr[1] = "SEA SIDE";
        road2Arr[2] = "50.000";
        road2Arr[3] = PlayerPrefs.GetString("ROAD_2_AVAILABLE","PASSIVE");
        roadArr.push(road2Arr);

        road3Arr[0] = "road_3";
        road3Arr[1] = "CITY";
        road3Arr[2] = "150.000";
        road3Arr[3] = PlayerPrefs.GetString("ROAD_3_AVAILABLE","PASSIVE");
        roadArr.push(road3Arr);

        // init
        ShowRoad(0);
    }


    public virtual bool NextRoad()
    {
        if(arrowFlag == true) {
            return false;
        }

        arrCounter++;
        // Wraps past the end: with three roads, a counter of 2 becomes 3, which fails the check
        // and resets to 0.
        arrCounter = ((int)(arrCounter) < roadArr.length ? arrCounter : 0);  // for loop

        ShowRoad((int)arrCounter);

        return false;
    }


    public virtual bool PrevRoad()
    {
        if(arrowFlag == true) {
            return false;
        }

        arrCounter--;
        // Decrementing 0 wraps the uint to its maximum, which casts to -1 in an unchecked context,
        // so the check falls through to the last index.
        arrCounter = ((int)(arrCounter) >= 0 ? arrCounter : (uint)(roadArr.length -1)); // for loop

        ShowRoad((int)arrCounter);

        return false;
    }


    public virtual void ShowRoad(int roadIndex)
    {
        if(roadPriceText && roadPriceGUI && roadNameText && roadLockGUI && roadBuyButton) {
            // reset all roads
            foreach(Array roadsItemArr in roadArr) {
                GameObject roadGO = GameObject.Find((string)roadsItemArr[0]);
                GUITexture roadTexture = (GUITexture)roadGO.GetComponent(typeof(GUITexture));
                roadTexture.enabled = false;
            }

            // Show selected road
            Array roadItemArr = (Array)roadArr[roadIndex];
            GameObject selectedRoadGO = GameObject.Find((string)roadItemArr[0]);
            GUITexture selectedRoadTexture = (GUITexture)selectedRoadGO.GetComponent(typeof(GUITexture));
            selectedRoadTexture.enabled = true;

            // Unlocked roads hide the lock, price and buy button, while locked roads show them
            // with the price text from slot 2.
            if((string)roadItemArr[3] == "ACTIVE") {
                roadLockGUI.enabled = false;
                roadPriceGUI.enabled = false;
                roadPriceText.enabled = false;
                roadBuyButton.enabled = false;

                // Writes the shown road's state back using its one-based key, for example index 2
                // writes ROAD_3_AVAILABLE.
                PlayerPrefs.SetString("ROAD_"+(roadIndex+1)+"_AVAILABLE","ACTIVE");
                PlayerPrefs.Save();
            } else {
                roadLockGUI.enabled = true;
                roadPriceGUI.enabled = true;
                roadPriceText.enabled = true;
                roadPriceText.text = (string)roadItemArr[2];
                roadBuyButton.enabled = true;

                PlayerPrefs.SetString("ROAD_"+(roadIndex+1)+"_AVAILABLE","PASSIVE");
                PlayerPrefs.Save();
            }

            roadNameText.text = (string)roadItemArr[1];  // show road name

            // LoadLevel reads this value to decide which road to start or sell.
            PlayerPrefs.SetInt("LEVEL_INDEX",roadIndex);
            PlayerPrefs.Save();
        }
    }


    public virtual void buyRoad()
    {
        // The arrows stay locked until checkBuy or cancelBuy clears this flag.
        arrowFlag = true;
        Array selectedItem = (Array)roadArr[(int)arrCounter];

        if((string)selectedItem[3] == "PASSIVE") {
            int userMoney = PlayerPrefs.GetInt("USER_MONEY",5000);

            // The dots are removed before parsing, so "50.000" becomes 50000 and is compared with
            // the user's money, which defaults to 5000.
            if(userMoney >= UnityBuiltins.parseFloat(selectedItem[2].ToString().Replace(".", string.Empty))) { // convert to int str
                dialogText.text = "Are you sure buy this road to " + selectedItem[2] + " $ ?";
                dialogBox.active = true;
                int roadMoney = UnityBuiltins.parseInt(selectedItem[2].ToString().Replace(".", string.Empty));
                // The parsed price is saved as ROAD_MONEY so the confirmation step can read it.
                PlayerPrefs.SetInt("ROAD_MONEY",roadMoney);
                PlayerPrefs.Save();
            } else {
                dialogBox.active = false;
                creditsBox.active = true;
            }
        }
    }


    public virtual void checkBuy()
    {
        arrowFlag = false;
        dialogBox.active = false;

        // update buy status
        Array selectedItem = (Array)roadArr[(int)arrCounter];
        // The cached array is updated as well as PlayerPrefs, so ShowRoad sees the road as
        // unlocked without another Start.
        selectedItem[3] = "ACTIVE";

        // sync to player prefs
        PlayerPrefs.SetString("ROAD_"+(arrCounter+1)+"_AVAILABLE","ACTIVE");
        PlayerPrefs.Save();

        ShowRoad((int)arrCounter);
    }


    public virtual void cancelBuy()
    {
        // Closes both boxes, because cancelBuy is reached from the purchase dialog and from the
        // not-enough-credits box.
        arrowFlag = false;
        dialogBox.active = false;
        creditsBox.active = false;
    }
}
