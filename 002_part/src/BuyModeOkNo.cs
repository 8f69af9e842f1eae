using UnityEngine;

public class BuyModeOkNo : MonoBehaviour
{

	public GameObject dialogBox;
    /// <summary>
    /// True makes this the confirm button and false makes it the cancel button.
    /// </summary>
    public bool type = true;

	void OnMouseDown()
	{

        if (type == true)
        {
            // MODE_MONEY holds the price of the pending unlock, which GUIGotoMenu4 sets: 50000
            // for snowy, 25000 for rainy.
            string modeKey = PlayerPrefs.GetInt("MODE_MONEY", 25000) == 50000 ? "SNOWY_MODE" : "RAINY_MODE";
            PlayerPrefs.SetString(modeKey, "ON");
            PlayerPrefs.Save();
        }
        dialogBox.active = false;

	}
}
