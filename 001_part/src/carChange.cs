/*
 * Runs the garage screen: Start loads the balance and seven cars from PlayerPrefs, and Update
 * redraws the selected car's stats, colors, lock and the balance every frame. The selected index
 * id and the balance money are static, so click scripts such as nextCar and prevCar change id
 * directly and Update clamps it into range. Purchases and upgrades subtract money, save it and the
 * changed car field to PlayerPrefs at once, and play the money text's sound. The yes/no dialog
 * stores action names in static strings that dialogBoxYes and dialogBoxNo later dispatch on.
 */
using UnityEngine;
using System.Collections.Generic;

	public class carChange : MonoBehaviour
	{
		/// <summary>
		/// Index of the shown car, shared with nextCar and prevCar; Update keeps it within 0 to
		/// carCount-1.
		/// </summary>
		public static int id;
		public List<Car> cars = new List<Car> ();
		/// <summary>
		/// Scene models in car order; Start reads indexes 0 through 6, so at least seven entries
		/// are needed.
		/// </summary>
		public List<GameObject> garageCars = new List<GameObject> ();
		public List<GameObject> carGameObjects = new List<GameObject> ();
		public static int carCount;

		#region TextVariables

		public GUIText speedText;
		public GUIText handleText;
		public GUIText brakeText;
		public GUIText dialogText;
		public GUIText lockText;
		public GUIText creditDialogText;
		public GUIText moneyText;

		#endregion

		#region MaterialVariables

		public Material bodyMaterial;

		#endregion

		#region GUIVariables

		public GUITexture speed_bar;
		public GUITexture break_bar;
		public GUITexture handle_bar;
		public GUITexture carLock;

		public GUITexture dialogBox;
		public GUITexture dialogYes;
		public GUITexture dialogNo;

		public GUITexture creditDialogBoxBuy;
		public GUITexture creditDialogBoxEarn;
		public GUITexture creditDialogBoxClose;
		public GameObject creditDialogBox;

		#endregion

		#region StaticProcess

		/// <summary>
		/// Action names set by showDialogBox; static, so they persist across instances until the
		/// next dialog opens.
		/// </summary>
		private static string yesProcess;
		private static string noProcess;

		#endregion

		/// <summary>
		/// Replaced in Start by the saved USER_MONEY or 5000, so 2000 only holds before Start runs.
		/// </summary>
		public static int money = 2000;

		void Start()
		{
			// Reading with a default and writing it back ensures ADS_FLAG exists after the first
			// run.
			string adsFlag = PlayerPrefs.GetString ("ADS_FLAG", "ACTIVE");
			PlayerPrefs.SetString ("ADS_FLAG", adsFlag);
			PlayerPrefs.Save ();

			if (PlayerPrefs.HasKey ("USER_MONEY")) {
				money = PlayerPrefs.GetInt ("USER_MONEY", 5000);
			} else {
				money = 5000;
				PlayerPrefs.SetInt ("USER_MONEY", 5000);
				PlayerPrefs.Save ();
			}

			if (moneyText) {
				moneyText.text = money.ToString();
			}

			// The dialog starts hidden; all four parts must be assigned or none is touched.
			if (dialogBox && dialogText && dialogYes && dialogNo) {
				dialogBox.enabled = false;
				dialogText.enabled = false;
				dialogYes.enabled = false;
				dialogNo.enabled = false;
			}


			if (creditDialogBox) {
				creditDialogBox.SetActive (false);
			}

			#region Set Cars

			// Each car reads saved stats, ownership and colors, falling back to defaults; only the
			// first car is owned by default, and prices are fixed here.
			cars = new List<Car> ();
			cars.Add (new Car ("Peugeot", PlayerPrefs.GetInt ("CAR_1_SPEED", 60), PlayerPrefs.GetInt ("CAR_1_HANDLE", 80), PlayerPrefs.GetInt ("CAR_1_BREAK", 75), garageCars [0], PlayerPrefs.GetInt ("CAR_1_AVAILABLE", 1), PlayerPrefs.GetString ("CAR_1_COLOR", "004cff"),PlayerPrefs.GetString ("CAR_1_REFCOLOR", "00173c"), 10000));
			cars.Add (new Car ("F150", PlayerPrefs.GetInt ("CAR_2_SPEED", 60), PlayerPrefs.GetInt ("CAR_2_HANDLE", 70), PlayerPrefs.GetInt ("CAR_2_BREAK", 60), garageCars [1], PlayerPrefs.GetInt ("CAR_2_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_2_COLOR", "ffffff"), PlayerPrefs.GetString ("CAR_2_REFCOLOR", "333333"), 30000));
			cars.Add (new Car ("BMW S1", PlayerPrefs.GetInt ("CAR_3_SPEED", 70), PlayerPrefs.GetInt ("CAR_3_HANDLE", 80 ), PlayerPrefs.GetInt ("CAR_3_BREAK", 75), garageCars [2], PlayerPrefs.GetInt ("CAR_3_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_3_COLOR", "be0000"), PlayerPrefs.GetString ("CAR_3_REFCOLOR", "3c0000"), 75000));
			cars.Add (new Car ("Chevy Camaro", PlayerPrefs.GetInt ("CAR_4_SPEED", 70), PlayerPrefs.GetInt ("CAR_4_HANDLE", 65), PlayerPrefs.GetInt ("CAR_4_BREAK", 80 ), garageCars [3], PlayerPrefs.GetInt ("CAR_4_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_4_COLOR", "ffc300"), PlayerPrefs.GetString ("CAR_4_REFCOLOR", "382200"), 125000));
			cars.Add (new Car ("Volkswagen", PlayerPrefs.GetInt ("CAR_5_SPEED", 65), PlayerPrefs.GetInt ("CAR_5_HANDLE", 70), PlayerPrefs.GetInt ("CAR_5_BREAK", 75), garageCars [4], PlayerPrefs.GetInt ("CAR_5_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_5_COLOR", "3ebb00"), PlayerPrefs.GetString ("CAR_5_REFCOLOR", "1e5200"), 200000));
			cars.Add (new Car ("Hummer", PlayerPrefs.GetInt ("CAR_6_SPEED", 75), PlayerPrefs.GetInt ("CAR_6_HANDLE", 80), PlayerPrefs.GetInt ("CAR_6_BREAK", 90), garageCars [5], PlayerPrefs.GetInt ("CAR_6_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_6_COLOR", "0d0d0d"), PlayerPrefs.GetString ("CAR_6_REFCOLOR", "262626"), 350000));
			cars.Add (new Car ("Nissan 350Z", PlayerPrefs.GetInt ("CAR_7_SPEED", 80), PlayerPrefs.GetInt ("CAR_7_HANDLE", 90), PlayerPrefs.GetInt ("CAR_7_BREAK", 90), garageCars [6], PlayerPrefs.GetInt ("CAR_7_AVAILABLE", 0), PlayerPrefs.GetString ("CAR_7_COLOR", "be0000"), PlayerPrefs.GetString ("CAR_7_REFCOLOR", "3c0000"), 500000));

			#endregion

			// ID_KEY must hold an index below seven, because it is used here before Update clamps
			// id.
			id = PlayerPrefs.GetInt ("ID_KEY", 0);
			carCount = cars.Count;
			// Writes the loaded values back so defaults become saved keys; handling is saved only
			// by upgradeHandle.
			for (int i = 0; i < carCount; i++)
			{
				carGameObjects.Add (cars [i].getCarGameObject ());
				PlayerPrefs.SetInt ("CAR_"+(i+1)+"_AVAILABLE", cars [i].getCarAvailable () );
				PlayerPrefs.SetInt ("CAR_"+(i+1)+"_SPEED", cars [i].getCarSpeed () );
				PlayerPrefs.SetInt ("CAR_"+(i+1)+"_BREAK", cars [i].getCarBraking () );
				PlayerPrefs.SetString ("CAR_"+(i+1)+"_COLOR", cars [i].getCarColor () );
				PlayerPrefs.SetString ("CAR_"+(i+1)+"_REFCOLOR", cars [i].getRefColor () );
				PlayerPrefs.Save ();
			}
			carGameObjects [id].SetActive (true);
		}

		/// <summary>
		/// Shows the four dialog parts and remembers which actions Yes and No trigger; nothing
		/// changes if any part is unassigned.
		/// </summary>
		public void showDialogBox(string text , string yes_process = null , string no_process = null)
		{
			if (dialogBox && dialogText && dialogYes && dialogNo) {
				dialogBox.enabled = true;
				dialogText.text = text;
				dialogText.enabled = true;
				dialogYes.enabled = true;
				dialogNo.enabled = true;
				yesProcess = yes_process;
				noProcess = no_process;
			}
		}

		public void hideDialogBox()
		{
			if (dialogBox && dialogText && dialogYes && dialogNo) {
				dialogBox.enabled = false;
				dialogText.enabled = false;
				dialogYes.enabled = false;
				dialogNo.enabled = false;
			}
		}

		/// <summary>
		/// Runs the action named by yesProcess, ignoring unknown names and null, then hides the
		/// dialog in every case.
		/// </summary>
		public void dialogBoxYes()
		{
			switch (yesProcess) {
			case "upgradeSpeed":
				upgradeSpeed();
				break;
			case "upgradeBreak":
				upgradeBreak();
				break;
			case "upgradeHandle":
				upgradeHandle();
				break;
			case "buyThisCar":
				buyThisCar();
				break;
			default:
				break;
			}
			hideDialogBox ();
		}

		/// <summary>
		/// Only the name hideDialogBox closes the dialog; any other noProcess, including null,
		/// leaves it open.
		/// </summary>
		public void dialogBoxNo()
		{
			switch (noProcess) {
			case "hideDialogBox":
				hideDialogBox();
				break;
			default:
				break;
				}
		}
			
		public void showCreditDialogBox()
		{
			if (creditDialogBox) {
				creditDialogBox.SetActive (true);
			}
		}

		public void hideCreditDialogBox()
		{
			if (creditDialogBox) {
				creditDialogBox.SetActive (false);
			}
		}

		void Update()
		{

			// Clamps the index changed by nextCar and prevCar, e.g. id 7 with seven cars becomes 6
			// and -1 becomes 0.
			if (id > (carCount-1)) {
				id = (carCount-1);
			}
			if (id < 0) {
				id = 0;
			}

			speedText.text = "% "+cars [id].getCarSpeed ().ToString ();
			handleText.text = "% "+cars [id].getCarHandling ().ToString ();
			brakeText.text = "% "+cars [id].getCarBraking ().ToString ();
			bodyMaterial.color = HexToColor (cars [id].getCarColor ());
			bodyMaterial.SetColor ("_ReflectColor", HexToColor (cars [id].getRefColor ()));

			// Owned cars hide the lock; others show it with the price, e.g. 30000 for the second
			// car.
			if (cars [id].getCarAvailable () == 1) {
				carLock.enabled = false;
				lockText.enabled = false;
			} else {
				carLock.enabled = true;
				lockText.enabled = true;
				lockText.text = cars [id].getCarPrice ().ToString ();
			}

			// RACE_FLAG records whether the shown car is owned.
			PlayerPrefs.SetInt ("RACE_FLAG", cars [id].getCarAvailable ());
			PlayerPrefs.Save ();

			// Exactly one model is active; the loop also saves the selection and its speed every
			// frame.
			for(int i = 0 ; i < carCount; i++)
			{
				if(id == i)
				{
					carGameObjects[i].SetActive (true);
					PlayerPrefs.SetInt("ID_KEY",i);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("CUR_CAR_SPEED_RECENT", cars[i].getCarSpeed());
					PlayerPrefs.Save();
				}
				else
				{
					carGameObjects[i].SetActive (false);
				}
			}

			updateBars ();

			// Eases the shown balance toward money and needs moneyText to stay numeric for
			// int.Parse. SmoothStep at t 0.75 covers 84.375% of the gap, so 5000 toward 4000 shows
			// 4156 next frame.
			if (moneyText.text != money.ToString ()) {
				int lastMoneyAmount = int.Parse (moneyText.text);
				float currentMoney = Mathf.SmoothStep (lastMoneyAmount, money, 0.75f);
				moneyText.text = Mathf.Round (currentMoney).ToString ();
			}

		}

		/// <summary>
		/// Scales a 219-pixel bar to a 1120-pixel-wide reference screen and eases each bar's width
		/// toward stat/100 of that length; SmoothStep at t 0.25 moves 15.625% of the gap per frame.
		/// On a 1120-wide screen, speed 60 targets 131 pixels (131.4 truncated).
		/// </summary>
		public void updateBars()
		{
			int barWidth = 219;
			float barLength = Screen.width * barWidth / 1120f;
			int carspeed = cars [id].getCarSpeed ();
			int carhandling = cars [id].getCarHandling ();
			int carbreaking = cars [id].getCarBraking ();

			//#### SPEED CALC ####
			int currentSpeed = (int)speed_bar.pixelInset.width;
			int targetSpeed = (int)(barLength * carspeed / 100);
			float calculatedSpeed = Mathf.SmoothStep( currentSpeed, targetSpeed, 0.25f );
			speed_bar.pixelInset = new Rect (speed_bar.pixelInset.x, speed_bar.pixelInset.y, calculatedSpeed, speed_bar.pixelInset.height);

			//#### Break CALC ####
			int currentBreak = (int)break_bar.pixelInset.width;
			int targetBreak = (int)(barLength * carbreaking / 100);
			float calculatedBreak = Mathf.SmoothStep( currentBreak, targetBreak, 0.25f );
			break_bar.pixelInset = new Rect (break_bar.pixelInset.x, break_bar.pixelInset.y, calculatedBreak, break_bar.pixelInset.height);

			//#### Handle CALC ####
			int currentHandle = (int)handle_bar.pixelInset.width;
			int targetHandle = (int)(barLength * carhandling / 100);
			float calculatedHandle = Mathf.SmoothStep( currentHandle, targetHandle, 0.25f );
			handle_bar.pixelInset = new Rect (handle_bar.pixelInset.x, handle_bar.pixelInset.y, calculatedHandle, handle_bar.pixelInset.height);
			
		}

		/// <summary>
		/// Reads the first six characters as red, green and blue hex pairs with full alpha, e.g.
		/// "ffffff" gives white; shorter or non-hex strings throw.
		/// </summary>
		private Color HexToColor(string hex)
		{
			byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r, g, b , 255);
		}

		/// <summary>
		/// Locked cars keep their colors; for owned cars the pair is saved and stored, and Update
		/// repaints the material next frame.
		/// </summary>
		public void colorChange(string hex , string refHex)
		{
			if (cars [id].getCarAvailable () == 1) {

				PlayerPrefs.SetString ("CAR_" + (id + 1) + "_COLOR", hex);
				PlayerPrefs.SetString ("CAR_" + (id + 1) + "_REFCOLOR", refHex);
				PlayerPrefs.Save ();
				cars [id].setCarColor (hex);
				cars [id].setRefColor (refHex);
			}
		}

		/// <summary>
		/// Costs 1200, and locked cars are skipped; too little money opens the credit dialog
		/// instead. A stat already at 100 is not charged. The gain is 5% of the current value,
		/// rounded and capped at 100: 60 becomes 63, and 98 gives 102.9, rounded to 103, then
		/// capped to 100.
		/// </summary>
		public void upgradeSpeed()
		{
			if (cars [id].getCarAvailable () == 1) {
				if (money < 1200) {
					showCreditDialogBox ();
				} else {
					float currentSpeed = cars [id].getCarSpeed ();
					if (currentSpeed < 100) {
						money -= 1200;
						PlayerPrefs.SetInt ("USER_MONEY", money);
						PlayerPrefs.Save ();

						currentSpeed = currentSpeed > 100 ? 100 : currentSpeed;
						int newSpeed = (int)Mathf.Round(currentSpeed + (((currentSpeed) / 100) * 5));
						newSpeed = newSpeed > 100 ? 100 : newSpeed;
						cars [id].setCarSpeed (newSpeed);
						PlayerPrefs.SetInt ("CAR_" + (id + 1) + "_SPEED", newSpeed);
						PlayerPrefs.Save ();
						moneyText.audio.Play ();
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as upgradeSpeed at a cost of 800, e.g. braking 75 becomes 79 (78.75
		/// rounded).
		/// </summary>
		public void upgradeBreak()
		{
			if (cars [id].getCarAvailable () == 1) {
				if (money < 800) {
					showCreditDialogBox ();
				} else {
					float currentBreak = cars [id].getCarBraking ();
					if (currentBreak < 100) {
						money -= 800;
						PlayerPrefs.SetInt ("USER_MONEY", money);
						PlayerPrefs.Save ();

						currentBreak = currentBreak > 100 ? 100 : currentBreak;
						int newBreak = (int)Mathf.Round(currentBreak + (((currentBreak) / 100) * 5));
						newBreak = newBreak > 100 ? 100 : newBreak;
						cars [id].setCarBraking (newBreak);
						PlayerPrefs.SetInt ("CAR_" + (id + 1) + "_BREAK", newBreak);
						PlayerPrefs.Save ();
						moneyText.audio.Play ();
					}
				}
			}
		}

		/// <summary>
		/// Same scheme at a cost of 1000, saved under CAR_n_HANDLE, e.g. handling 80 becomes 84.
		/// </summary>
		public void upgradeHandle()
		{
			if (cars [id].getCarAvailable () == 1) {
				if (money < 1000) {
					showCreditDialogBox ();
				} else {
					float currentHandle = cars [id].getCarHandling ();
					if (currentHandle < 100) {
						money -= 1000;
						PlayerPrefs.SetInt ("USER_MONEY", money);
						PlayerPrefs.Save ();

						currentHandle = currentHandle > 100 ? 100 : currentHandle;
						int newHandle = (int)Mathf.Round(currentHandle + (((currentHandle) / 100) * 5));
						newHandle = newHandle > 100 ? 100 : newHandle;
						cars [id].setCarHandling (newHandle);
						PlayerPrefs.SetInt ("CAR_" + (id + 1) + "_HANDLE", newHandle);
						PlayerPrefs.Save ();
						moneyText.audio.Play ();
					}
				}
			}
		}

		/// <summary>
		/// Unlocks the shown car only if money covers its price; otherwise it opens the credit
		/// dialog and charges nothing.
		/// </summary>
		public void buyThisCar()
		{
			if (money >= cars [id].getCarPrice ()) {
				money -= cars [id].getCarPrice ();
				PlayerPrefs.SetInt ("USER_MONEY", money);
				PlayerPrefs.Save ();
				
				cars [id].setCarAvailable (1);
				PlayerPrefs.SetInt ("CAR_" + (id + 1) + "_AVAILABLE", 1);
				PlayerPrefs.Save ();
				moneyText.audio.Play ();
			} else {
				showCreditDialogBox ();
			}
		}

		/// <summary>
		/// Subtracts without a balance check, so money can go below zero; the change is saved and
		/// the sound played.
		/// </summary>
		public void decreaseCredit(int price = 0)
		{
			money -= price;
			PlayerPrefs.SetInt ("USER_MONEY", money);
			PlayerPrefs.Save ();
			moneyText.audio.Play ();
		}

		public void increaseCredit(int price = 0)
		{
			money += price;
			PlayerPrefs.SetInt ("USER_MONEY", money);
			PlayerPrefs.Save ();
			moneyText.audio.Play ();
		}

		/// <summary>
		/// Same as the int overload, but price must parse as an integer or int.Parse throws.
		/// </summary>
		public void increaseCredit(string price = "0")
		{
			money += int.Parse(price);
			PlayerPrefs.SetInt ("USER_MONEY", money);
			PlayerPrefs.Save ();
			moneyText.audio.Play ();
		}
	}
