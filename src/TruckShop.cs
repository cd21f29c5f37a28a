/*
 * Runs a truck shop screen. It previews trucks and wheels from the inventory list that
 * DataController returns, sets the buy, select and selected buttons, charges coins through
 * ShopInventory and saves with Save_Data. GetTruckInformation and GetWheelInformation store the
 * shown id in BuyTruckID or BUYWheelID, and BuyTruck and BuyWheels then act on that id, so a
 * preview must come before its purchase. Truck and wheel ids are 1-based: truck N shows
 * TruckDummy[N-1], and wheel N shows child N-1 of each wheel slot. At start the trucks stay hidden
 * until the FirstTruckBuy PlayerPrefs key exists; after that the selected truck, its wheels and
 * the XP bar are shown.
 */
using UnityEngine;



using UnityEngine.EventSystems;



public class TruckShop : MonoSingleton<TruckShop>

{



	public enum UnlockItems

	{

		RPM,

		ShiftDuration,

		ShiftUpRPM,

		FinalGearRatio

	}



	/// <summary>
	/// Price of the truck last shown by GetTruckInformation, which writes it to the shop's price
	/// text.
	/// </summary>
	private int cost;

	/// <summary>
	/// Truck id (1-based) last shown by GetTruckInformation; BuyTruck buys or selects this truck.
	/// </summary>
	private int BuyTruckID;

	private GameData Truck_data;

	/// <summary>
	/// Index 0 is shown for a truck not yet bought, 1 for one bought but not selected, and 2 for
	/// the selected truck; WheelSelectionButtons follow the same order for wheels.
	/// </summary>
	public GameObject[] SelectionButtons;

	public GameObject[] WheelSelectionButtons;

	public UnityEngine.UI.Text WheelName;

	public UnityEngine.UI.Text WheelPrice;

	public UnityEngine.UI.Text TruckName;



	public GameObject[] TruckDummy;

	public GameObject Truck;

	public UnityEngine.UI.Text PartName;

	/// <summary>
	/// Zero-based index of the selected truck, i.e. its _TruckId minus 1.
	/// </summary>
	public int SelectedTruckID;



	public int Damp;



	public UnityEngine.UI.Image XPBar;

	/// <summary>
	/// Holds the raw XP total at first, then after CheckPlayerXP only the fraction toward the next
	/// level, which FillBar fills up to.
	/// </summary>
	private float PlayerXp;

	public UnityEngine.UI.Text Level;

	public string TruckTagPlacement;

	private int playerLevel;



	public UnityEngine.UI.Text  HeaderTruckName;

	public UnityEngine.UI.Text TruckCategorytxt;

	public UnityEngine.UI.Button[] TruckBtnsCategory;



	/// <summary>
	/// Wheel id last shown by GetWheelInformation; BuyWheels acts on this id for the selected
	/// truck.
	/// </summary>
	public int BUYWheelID;



	public UnityEngine.UI.Slider HPSlider;

	public UnityEngine.UI.Slider TQSlider;

	public UnityEngine.UI.Slider TurboSlider;

	public GameObject[] Wheels;

	public GameObject[] wheelPlacements;

	public GameObject TruckShadow;



	public int MinimumRPM;

	public int MaxRPM;

	public float FinalGear;

	public float  Shift;

	public float ShiftUpRpm;



	public bool isRewardTime;



	public int Levelint;

	private string truckTag;

	private bool check;

	void Awake ()
	{

		Instance = this;

	}



	void Start()

	{

		// Start takes the data object DataController holds; later methods replace its _data list
		// with Get_Data before reading it.
		Truck_data = DataController.Instance.Truck_data;

		GetTrucksStarter();



	}



	public void GetTrucksStarter()

	{

		DisableAllTrucks();



		// Until the key exists, DisableAllTrucks leaves every truck model, the root truck and the
		// shadow hidden; any stored value counts.
		if(PlayerPrefs.HasKey("FirstTruckBuy"))

		{

			CheckTruckBought();

			CheckWheel();

			CheckPlayerXP();

			TruckShadow.SetActive(true);

		}

	}



	public void CheckPlayerXP()

	{

		PlayerXp =DataController.Instance.PlayerXP;

		Debug.Log(PlayerXp);

		// The cast applies to PlayerXp before dividing, so this is whole-number division: 350.7 XP
		// becomes 350 / 100 = level 3, shown as "03".
		playerLevel = (int)PlayerXp / 100;

		Levelint = playerLevel;

		Level.text = playerLevel.ToString("00");



		// Keeps only progress inside the current level as a 0-to-1 fraction: 350.7 gives (350.7 -
		// 300) / 100 = 0.507.
		PlayerXp = (PlayerXp - (playerLevel * 100)) / 100;



		// Since the fraction is below 1, the modulo leaves it unchanged, so this branch runs only
		// when XP is an exact multiple of 100, e.g. 300 gives 0.
		if (PlayerXp % 100 == 0)

		{


			if(isRewardTime)

			{

				CheckLevelForReward();

			}

			// The bar restarts from empty only in this branch; otherwise FillBar continues from
			// the value xp already has.
			xp = 0;

		}



		// Calls FillBar every 0.03 seconds until it cancels itself once the bar passes the
		// fraction.
		InvokeRepeating("FillBar", 0.03f, 0.03f);

	}



	void CheckLevelForReward()

	{

		// Levels 1, 3, 7-9 and 16-19 give 1000 coins. Levels 4-6 and 10-15 give 1250. Level 2
		// grants truck 12. Level 20 and above gives 1500. Level 0 gives nothing.
		if (playerLevel == 1 || playerLevel == 3 || playerLevel == 7 || playerLevel == 8 || playerLevel == 9 || playerLevel == 16 || playerLevel == 17 || playerLevel == 18 || playerLevel == 19) 

		{

			Message.Instance.AppearMessage("Great Job.  You have leveled up to " + playerLevel.ToString("00") + "Thanks for playing here is 1000 Points");

			ShopInventory.Instance.AddAmount(1000);

		}

		else if (playerLevel == 4 || playerLevel == 5 || playerLevel == 6 || playerLevel == 11 || playerLevel == 12 || playerLevel == 13 || playerLevel == 14 || playerLevel == 15 || playerLevel == 10)

		{

			Message.Instance.AppearMessage("Great Job.  You have leveled up to " + playerLevel.ToString("00") + "Thanks for playing  here is 1250 Points");

			ShopInventory.Instance.AddAmount(1250);



		}

		else if (playerLevel == 2)

		{

			Message.Instance.AppearMessage("Great Job.  You have leveled up to " + playerLevel.ToString("00") + "Thanks for playing here is  Bulls Eye Power as a reward ");



			// This only marks truck 12 (BULLSEYE POWER) as owned. It does not select it.
			RewardTruck(12);

		}



		else if (playerLevel >= 20) 

		{



			Message.Instance.AppearMessage("Great Job.  You have leveled up to " + playerLevel.ToString("00") + "Thanks for playing here is 1500 Points");

			ShopInventory.Instance.AddAmount(1500);

		}



	}

		

	/// <summary>
	/// Current bar fill that FillBar raises step by step; it keeps its value between calls.
	/// </summary>
	float xp = 0;

	void FillBar()

	{

		// Each tick adds 0.01, so a fraction of 0.507 takes about 51 ticks, roughly 1.5 seconds,
		// and the bar stops near 0.51.
		if (xp <= PlayerXp) 

		{

			xp += 0.01f;

			XPBar.GetComponent<UnityEngine.UI.Image>().fillAmount = xp;

		}

		else 

		{

			// CancelInvoke with no arguments stops every Invoke on this component, not only
			// FillBar.
			CancelInvoke();

		}

	}



	public void GetWheelInformation(int wheelid)

	{

		// Reloads the inventory list so the wheel flags shown match the saved data.
		Truck_data._data = DataController.Instance.Get_Data();

		BUYWheelID = wheelid;

		// All wheel models are hidden first so only the previewed wheel remains visible in each
		// slot.
		foreach(GameObject wheelSlot in Wheels)

		{

			foreach(Transform wheelModel in wheelSlot.transform)

			{

				wheelModel.gameObject.SetActive(false);

			}

		}



		foreach(TruckInventory t in Truck_data._data)

		{

			// Only wheels on the selected truck are looked up, so the buttons reflect that truck's
			// ownership of the wheel.
			if(t._isselected)

			{

				foreach(WheelInventory w in t.wheelInventoryinfo)

				{

					if(w.WheelID == wheelid)

					{

						foreach(GameObject wheelSlot in Wheels)

						{

							// Wheel ids are 1-based: wheel 3 turns on child 2 in each wheel slot.
							wheelSlot.transform.GetChild(w.WheelID -1).gameObject.SetActive(true);

						}

						WheelName.text = w.Name;

						WheelPrice.text = w.Price.ToString();

						Debug.Log(w._isselected + "Wheel is selected" + w.WheelID);

						if(w._isselected)

						{

							WheelSelectionButtons[0].SetActive(false);

							WheelSelectionButtons[1].SetActive(false);

							WheelSelectionButtons[2].SetActive(true);

						}

						else if(w._isbuy)

						{

							WheelSelectionButtons[0].SetActive(false);

							WheelSelectionButtons[1].SetActive(true);

							WheelSelectionButtons[2].SetActive(false);

						}

						else

						{

							WheelSelectionButtons[0].SetActive(true);

							WheelSelectionButtons[1].SetActive(false);

							WheelSelectionButtons[2].SetActive(false);

						}



					}

				}

			}

		}

	}



	public void CheckWheelPlacement(string tag)

	{

		Debug.Log(tag);



		// Each "PlacementN" tag moves the four wheel slots onto the four children of
		// wheelPlacements[N-1], in order; any other tag leaves the wheels where they are. Needs at
		// least four Wheels and four children in each placement.
		switch (tag) 

		{



		case "Placement1":

			Wheels [0].transform.position = wheelPlacements [0].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [0].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [0].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [0].transform.GetChild (3).transform.position;

			



			break;



		case "Placement2":

			Wheels [0].transform.position = wheelPlacements [1].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [1].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [1].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [1].transform.GetChild (3).transform.position;



			break;



		case "Placement3":

			Wheels [0].transform.position = wheelPlacements [2].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [2].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [2].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [2].transform.GetChild (3).transform.position;



			break;



		case "Placement4":

			Wheels [0].transform.position = wheelPlacements [3].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [3].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [3].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [3].transform.GetChild (3).transform.position;



			break;



		case "Placement5":

			Wheels [0].transform.position = wheelPlacements [4].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [4].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [4].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [4].transform.GetChild (3).transform.position;



			break;

		case "Placement6":

			Wheels [0].transform.position = wheelPlacements [5].transform.GetChild (0).transform.position;



			Wheels [1].transform.position = wheelPlacements [5].transform.GetChild (1).transform.position;



			Wheels [2].transform.position = wheelPlacements [5].transform.GetChild (2).transform.position;



			Wheels [3].transform.position = wheelPlacements [5].transform.GetChild (3).transform.position;



			break;





		}

	}



	public void GetTruckInformation(int _id)

	{

		Debug.Log("Getinfo");

		Debug.Log(_id);

		Truck_data._data = DataController.Instance.Get_Data();



		foreach(GameObject t in TruckDummy)

		{

			t.SetActive(false);

		}



		BuyTruckID = _id;



		Truck.SetActive(true);

		// _id is 1-based; truck 1 shows TruckDummy[0].
		TruckDummy[_id-1].SetActive(true);

		truckTag = TruckDummy[_id-1].tag;

		TruckShadow.SetActive(true);

		foreach(TruckInventory td in Truck_data._data)

		{

			if(td._TruckId == _id)

			{

				truckTag = TruckDummy[td._TruckId-1].tag;

				Debug.Log(truckTag);

				// The model's tag picks the wheel layout, so each truck model must carry one of
				// the PlacementN tags to move the wheels.
				CheckWheelPlacement(truckTag);



				// Shows the wheel stored as selected for this truck, whether or not the truck
				// itself is selected.
				checkWheelInfo(td._TruckId);

				cost = td._cost;

				TruckName.text = td._name;

				HPSlider.value = td._power1;

				TQSlider.value = td._power2;

				TurboSlider.value = td._spinupturbine;

				Debug.Log(td._power1 + " , " + td._power2 + " , " + td._powerTurbine);



				// Button state is chosen in order: selected first, then bought, then not bought.
				if(td._isselected)

				{

					SelectionButtons[0].SetActive(false);

					SelectionButtons[1].SetActive(false);

					SelectionButtons[2].SetActive(true);

				}

				else if(td._isbuy)

				{

					SelectionButtons[0].SetActive(false);

					SelectionButtons[1].SetActive(true);

					SelectionButtons[2].SetActive(false);

				}

				else

				{

					SelectionButtons[0].SetActive(true);

					SelectionButtons[1].SetActive(false);

					SelectionButtons[2].SetActive(false);

				}

			}

		}



		// Written after the loop, so it shows the previous truck's price when no entry has this
		// id.
		ShopInventory.Instance._PriceValue.text = cost.ToString ();

	}



	private void checkWheelInfo(int _truckid)

	{

		// Unlike the callers, which replace only _data, this takes the whole data object again
		// from DataController.
		Truck_data = DataController.Instance.Truck_data;



		foreach(GameObject wheelSlot in Wheels)

		{

			foreach(Transform wheelModel in wheelSlot.transform)

			{

				wheelModel.gameObject.SetActive(false);

			}

		}

		foreach(TruckInventory t in Truck_data._data)

		{

			if(t._TruckId == _truckid)

			{

				foreach(WheelInventory w in t.wheelInventoryinfo)

				{

					if(w._isselected)

					{

						foreach(GameObject wheelSlot in Wheels)

						{

							wheelSlot.transform.GetChild(w.WheelID -1).gameObject.SetActive(true);

						}

					}

				}

			}



		}



	}

	/// <summary>
	/// Shows the wheels of the selected truck at startup: it places the slots from that truck's
	/// tag, then turns on the wheel marked selected.
	/// </summary>
	public void CheckWheel()

	{

		Truck_data = DataController.Instance.Truck_data;

		foreach(GameObject wheelSlot in Wheels)

		{

			foreach(Transform wheelModel in wheelSlot.transform)

			{

				wheelModel.gameObject.SetActive(false);

			}

		}





		foreach(TruckInventory t in Truck_data._data)

		{

			if(t._isselected)

			{

				string truckTag = TruckDummy[t._TruckId -1].tag;

				Debug.Log(t._name);

				Debug.Log(truckTag);

				//check tag here for truck placemnt





				CheckWheelPlacement(truckTag);



				foreach(WheelInventory w in t.wheelInventoryinfo)

				{

					if(w._isselected)

					{

						foreach(GameObject wheelSlot in Wheels)

						{

							wheelSlot.transform.GetChild(w.WheelID -1).gameObject.SetActive(true);

						}

					}

				}

			}

		}

	}

	public void BuyWheels()

	{

		Truck_data._data = DataController.Instance.Get_Data();



		foreach(TruckInventory t in Truck_data._data)

		{

			if(t._isselected)

			{

				foreach(WheelInventory w in t.wheelInventoryinfo)

				{

					// Depends on GetWheelInformation having set BUYWheelID first.
					if(w.WheelID == BUYWheelID)

					{

						Debug.Log("Going to buy " + t._TruckId + w.WheelID);



						WheelName.text = w.Name;

						WheelPrice.text = w.Price.ToString();

						if(w._isbuy)

						{

							// Clearing must come before the flag is set on w, or the new choice
							// would be cleared with the rest.
							UnselectWheels();

							WheelSelectionButtons[0].SetActive(false);

							WheelSelectionButtons[1].SetActive(false);

							WheelSelectionButtons[2].SetActive(true);

							w._isselected = true;

							ShopInventory.Instance.RefreshUI();

							DataController.Instance.Save_Data();

						}

						else if(w.Price <= DataController.Instance.PlayerCoins)

						{

							UnselectWheels();

							ShopInventory.Instance.DeductAmount(w._price);

							// Bought and selected in one step, then saved with the rest of the
							// list.
							w._isbuy = true;

							w._isselected = true;

							WheelSelectionButtons[0].SetActive(false);

							WheelSelectionButtons[1].SetActive(false);

							WheelSelectionButtons[2].SetActive(true);

							ShopInventory.Instance.RefreshUI();

							DataController.Instance.Save_Data();

						}

						else

						{

							Message.Instance.AppearMessage("You dont have enough coins to buy this wheel");

						}

					}

				}

			}

		}

	}



	/// <summary>
	/// Only wheels of the selected truck are cleared. Wheel choices on other trucks are kept. It
	/// works on the list BuyWheels holds, so the wheel BuyWheels then marks is the one saved.
	/// </summary>
	private void UnselectWheels()

	{

		Debug.Log("unselect");

		foreach(TruckInventory t in Truck_data._data)

		{

			if(t._isselected)

			{

				foreach(WheelInventory w in t.wheelInventoryinfo)

				{

					w._isselected = false;

				}

			}

		}

	}





	public void DisableAllTrucks()

	{

		foreach(GameObject td in TruckDummy)

		{

			td.SetActive(false);

		}

		Truck.SetActive(false);

		TruckShadow.SetActive(false);

	}



	public void CheckTruckBought()

	{

		

		Truck_data._data = DataController.Instance.Get_Data();

		foreach(GameObject td in TruckDummy)

		{

			td.SetActive(false);

		}



		// Shows each truck flagged as selected, names it in the header and applies its wheel
		// layout.
		foreach(TruckInventory td in Truck_data._data)

		{

			if(td._isselected)

			{

				SelectedTruckID = td._TruckId -1;

				Truck.SetActive(true);

				TruckDummy[td._TruckId-1].SetActive(true);

				HeaderTruckName.text = td._name;

				truckTag = TruckDummy[td._TruckId-1].tag;

				CheckWheelPlacement(truckTag);

				TruckShadow.SetActive(true);

			}

		}

	}



	void ChangeCategoryName(TruckCategory _tc)

	{

		// Every category button is disabled first, so only the matching one stays usable; a
		// category outside the three cases leaves all disabled.
		foreach(UnityEngine.UI.Button tb in TruckBtnsCategory)

		{

			tb.interactable = false;

		}



		switch(_tc)

		{

		case TruckCategory.ProStock:

			TruckCategorytxt.text = "GRASS FIELDS";

			TruckBtnsCategory [0].interactable = true;

			break;



		case TruckCategory.ProStreet:



			TruckCategorytxt.text = "BLIZZARD HILLS";

			TruckBtnsCategory [1].interactable = true;

			break;



		case TruckCategory.ProDiesel:



			TruckCategorytxt.text = "SAND DUNE MOUNTAINS";

			TruckBtnsCategory [2].interactable = true;

			break;

		}

	}

	public void RewardTruck(int id)

	{

		Truck_data._data = DataController.Instance.Get_Data();

		foreach(TruckInventory td in Truck_data._data)

		{

			if(td._TruckId == id)

			{

				// An owned truck is left as it is, and its selection is not touched.
				if(!td._isbuy)

				{

					td._isbuy = true;

					Debug.Log(td._name + "is bought");

				}

			}

		}

		// Saves even when no truck has the given id.
		DataController.Instance.Save_Data();

	}



	public void BuyTruck()

	{

		Truck_data._data = DataController.Instance.Get_Data();

		foreach(TruckInventory td in Truck_data._data)

		{

			// The selection is cleared on every truck inside the same loop, before the coin check
			// for BuyTruckID runs; a refused purchase reads it back.
			td._isselected = false;

			// BuyTruckID comes from the last GetTruckInformation call.
			if(td._TruckId == BuyTruckID)

			{

				TruckShadow.SetActive(true);

				// An owned truck is selected again without charging coins.
				if(td._isbuy)

				{

					SelectionButtons[0].SetActive(false);

					SelectionButtons[1].SetActive(false);

					SelectionButtons[2].SetActive(true);

					td._isselected = true;

					SelectedTruckID = td._TruckId -1;



				}

				else if(td._cost <= DataController.Instance.PlayerCoins)

				{

					td._isbuy = true;

					td._isselected = true;

					ShopInventory.Instance.DeductAmount(td._cost);

					SelectedTruckID = td._TruckId -1;

					SelectionButtons[0].SetActive(false);

					SelectionButtons[1].SetActive(false);

					SelectionButtons[2].SetActive(true);

					// Setting this key on a purchase makes GetTrucksStarter show the truck, wheels
					// and XP bar on later starts.
					PlayerPrefs.SetInt("FirstTruckBuy",1);



				}

				else

				{

					Message.Instance.AppearMessage("You dont have enough coins to buy this truck");

					// Returning here skips RefreshUI and Save_Data. The selection flags already
					// cleared in this loop are first read back from the saved data.
					Truck_data._data = DataController.Instance.Get_Data();
					return;

				}



				ShopInventory.Instance.TruckName.text = td._name;

			}

		}



		// Reached for both select and purchase; if BuyTruckID matches no truck, every truck ends
		// up unselected and that is saved.
		ShopInventory.Instance.RefreshUI ();

		DataController.Instance.Save_Data();

	}

/// <summary>
/// Only the key's presence matters; its stored value is never read.
/// </summary>
public bool FirstTruckBuy()

{

	if(PlayerPrefs.HasKey("FirstTruckBuy"))

	{

		return true;

	}

	else

	{

		return false;

	}

}

}
