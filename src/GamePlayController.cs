/*
 * Sets up and runs one race scene for a player truck against a single AI car, then pays out and
 * unloads the scene. Start builds everything in a fixed order: it picks the next track, copies
 * wheel collider placement from the shop, builds the player's truck and tunes its wheel physics,
 * reads race, career or daily data to size the goal sliders and spawn and tune the AI, then
 * dresses the environment for the active track. A Ready/Set/GO countdown driven by InvokeRepeating
 * keeps the AI disabled and CanDrive false until it ends, while a second repeating call keeps
 * switching the AI's top speed. During the race, UI handlers set acceleration, tilt and jump state
 * that FixedUpdate and the physics act on, and Unload settles the reward from the success flag
 * before leaving the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Stores;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Registers itself as the shared instance in Awake, so other scripts reach it through
/// MonoSingleton&lt;GamePlayController&gt;.Instance; in turn it reads and drives the SoundManager,
/// TruckShop, DataController, GameManager, GUIController, SetAITruck, CareerManager and
/// ShopInventory instances, which must already exist when Start runs.
/// </summary>
public class GamePlayController : MonoSingleton<GamePlayController>
{

	// we have three Indivisual classes for the game

	// classs raceDescription will explain whats the required details of each track
	[HideInInspector]
	public RaceDescription rsc;

	//calss career description will give data for the current career races
	[HideInInspector]
	public CareerDesciption crd;

	// truck data 
	[HideInInspector]
	private GameData Truck_data;

	// using the truck body container we used wheels and acces the truck
	[Space(5)][Header ("Game Play Objects:")][Space(2)]
	// body of the vehicle
	public GameObject TruckBodyContainer;

	// whole vehicle
	public GameObject VehicleRoot;

	// turbo sound source
	public AudioSource _turbosource;

	// 4 wheel objects
	public GameObject[] WheelsRoots;

	// success or not
	[HideInInspector]
	public bool success;
	[HideInInspector]
	public string GameOverReason;
	// panel will show result on acqireing goal
	public GameObject ResultPanel;

	[HideInInspector]
	// to check wether vehicle reached its maximum speed or not
	public bool ReachMaxSpeed;

	[HideInInspector]
	// reading player truck data, compare and initiete the effects on vehicle
	public bool HaveTruckInjectors;
	[HideInInspector]
	private CareerList _CareerData;

	public Transform[] SmokePlacements;

	public GameObject[] Mufflers;
    [HideInInspector]
	private bool SetPlayerTime;

	[HideInInspector]
	public bool IsTimerCounter;

	[HideInInspector]
	public TruckCategory TruckCat;

	/// <summary>
	/// Race length: Normal races take it from the race data, Career races from the career data, and
	/// Daily races fix it at 1200. Start copies it into the MiniMap and AISlider maxima, so both
	/// progress bars share this scale.
	/// </summary>
	[HideInInspector]
	public int GOAL;

	/// <summary>
	/// Only the Career case fills this, with the same value as GOAL.
	/// </summary>
	[HideInInspector]
	public float GoalTime;

	// acceleration value 0.5 to 1 
	[HideInInspector]
	public float Acceleration;

	// start rotating the truck
	[HideInInspector]
	public bool startRotate;

    //select the current race name :  RACE , POINT ,  CHALLENGE , ELIMINATOR , BANDIT 
	[HideInInspector]
	public RaceName _rscName;

	// we have 6 different kind of materials 3 for 3 platforms and each have two in terms of ground and stone road
	[SerializeField]
	[Space(5)][Header ("Platform  Objects:")][Space(2)]
	Material[] _PlatformMaterial;

	// we use three different materials for changes we can use ""SHADER"" as well
	[SerializeField]
	Material [] TreeMaterials;

	// each tree have indivisual filter and we just use it for initailing the forest
	[SerializeField]
	Mesh TreeFilter;
	bool Daily_Challenge;

	// we use checker engine for acess the trees on each platform on round trip 
	[SerializeField]
	Transform[] Platform1Parents;
	[SerializeField]
	Transform[] Platform2Parents;
	[SerializeField]
	Transform[] Platform3Parents;

	[SerializeField][Space(5)]
	Transform[] GrassTrees;

	[SerializeField]
	Transform[] Platform1Trees;
	[SerializeField]
	Transform[] Platform2Trees;
	[SerializeField]
	Transform[] Platform3Trees;

	// we have three different SKYBOXS
	public Material[] SkyboxMat;


    // we have two tyre parts 
	public ParticleSystem[]tyreParts;

	// 3 back grounds for three difeerent envioronments
	public GameObject[] BackGrounds;

	// explostion parts when vehicle overturned
	public GameObject ExplosionParts;

    // we have two race lifes to perform the race on different platforms
	public GameObject[] Tracks;

    // game have 4 ,2 or 1 wheel collider , we acces here
	public WheelCollider[]  _WC;
    /// <summary>
    /// Truck stats copied from the selected inventory entry in InstantiateTruck; DriveTrain sets
    /// the forward extremum slip, and Control sets both suspension stiffness and the tilt step
    /// RotationLevel.
    /// </summary>
    int DriveTrain;
    float slipValue;
    int Control;
    float suspensionValue;
    /// <summary>
    /// Jump cooldown: VehicleJump sets it to 2 and clears canJump, and FixedUpdate counts it down
    /// and re-arms canJump once it reaches zero or below.
    /// </summary>
    float timeToJumpAgain;
    bool canJump;
	public int TruckId;
	public Button jumpbutton;

	/// <summary>
	/// The one opponent; its Rigidbody mass, CarController top speed and CarAIControl enabled state
	/// are all set from this class.
	/// </summary>
	public GameObject AICar;
	public Text AIPNameTxt;
	public Text GameStartsText;
	public float RaceTimer;
	CareerMode _cdmode;
	/// <summary>
	/// The AI's normal top speed, kept so CHANGESPEEDAI can restore it after each slowed interval;
	/// _CanchangeSpeed is the toggle that records which half of that cycle is active.
	/// </summary>
	int aiBaseTopSpeed;
	bool _CanchangeSpeed;
	/// <summary>
	/// Countdown step read and advanced by readysetgo: 0 shows Set, 1 shows GO!, and 2 starts the
	/// race.
	/// </summary>
	int _startgame;
	/// <summary>
	/// Start sets this false, and readysetgo's third tick sets it true.
	/// </summary>
	public bool CanDrive;
	/// <summary>
	/// Index of the active entry in Tracks, chosen by InstantiateTrack; ChangeEnvironment uses it
	/// to pick which platform group to restyle, so InstantiateTrack must run first.
	/// </summary>
	int _track;
	Transform oldpos;
	float pressed;
	Quaternion targetRot;
	/// <summary>
	/// Held-button flags set by rotateLeft and rotateRight and applied on each physics step in
	/// FixedUpdate.
	/// </summary>
	bool checkleft;
	bool checkright;
	/// <summary>
	/// Zero-based child index of the chosen wheel model inside each TruckShop wheel holder,
	/// computed as the selected wheel's WheelID minus one.
	/// </summary>
	int selectedwheelid;
	/// <summary>
	/// Public copies of the selected truck's mass and drag, filled in by InstantiateTruck.
	/// </summary>
	public int playerMass;
	public float playerDrag;
	/// <summary>
	/// Tilt angle used by FixedUpdate, in degrees: 35 when Control is zero or less, otherwise
	/// Control × 5 + 30, so Control 4 gives 50.
	/// </summary>
	int RotationLevel;
	int time = 3;
	Color blizzardtyreColor = default(Color);

	/// <summary>
	/// Entries here and in AIPlayerMass pair by index: the Daily case draws one index from 0 to 148
	/// and reads both arrays with it, so the two lists must keep the same order and length.
	/// </summary>
	public string[] AIPlayername = new string[] { "Modesta", "Jennell", "Lashunda147", "Cheri", "Angela", "Rosaria", "Tameika", "Lala54", "Roseanne1320", "Rosella", "Beth77", "Eartha", "Tawana", "Buena", "Romona", "Cherise1320", "Elouise", "Dottie ", "Hyacinth", "India1320", "Daniella ", "Shenika", "Etha", "Arielle", "Renata ", "Evelyn ", "Robbyn ", "Alix ", "Micheal", "Abel ", "Filiberto", "Dino", "Kory", "Darrell", "Florencio", "Tristan", "Galen", "Len", "Blake", "Archie", "Kirk", "Terrance", "Michale", "Hubert", "Raphael", "Mehmat", "Forrest", "Dalton", "Buford", "Ira", "Dwayne", "Kurt", "Vicente", "Olin", "Moshe", "Taylor", "Jewell ", "Morris ", "Chet ", "Sebastian", "Darren ", "Howard ", "Boyd ", "Charlie", "Pablo ", "Florentino", "Errol ", "Ashley ", "Dirk ", "Allan ", "Michel ", "Jonathon", "Herman ", "Ernest ", "Parker ", "Hector ", "Hershel ", "Edwin ", "Phantomato", "Jollygator", "Walruse", "Indighost", "MusicArrow", "SilkSnowman", "JuniorGrapefruit", "SillySalamander", "SonAntelope", "MegaVoid", "Badept", "GuineaPiglet", "Walruse", "Wolfire", "HuggingWasp", "GoodPrincess", "LoveToffee", "SecretIdol", "CheapDessert", "CraftyGoliath", "SmokeVambrace", "SmokeMerric", "ZlinSmoke", "SkankySmoke", "ScopulateSmoke", "DieselRacerSnell", "LitheDieselRacer", "StompDieselRacer", "DieselRacerChark", "DieselRacerDafun", "BullydogKissel", "BullydogDonte", "BullydogPineal", "BullydogCadence", "StainlessDieselXo", "Ce09StainlessDiesel", "Boy8Stainless", "RudebwoySlice", "RudebwoyDespof", "RudebwoyWood7", "BulgurFast", "FastJudie", "Ster312Fast", "Ge2000Fast", "BigBoostMizzen", "DoodlzBigboost", "BigboostNonnet", "Wong1BigBoost", "BigboostMatid9", "PowerRevRacing", "P2RPower", "P2R", "KingRacer", "BravavexStudios18", "BullseyePower", "OutfoxBigboost", "AznChino16", "MotoRandz", "Rover77Dash", "Yemina1Racer", "Imam2Win", "YearwoodBoost", "BlastKing1", "BlazeBolthead", "BlazePluri", "SwathBlaze", "Gun649Blaze", "SmokingGun", "HelllpBlaze", "InNeedOfHelp19", "TriniKing", "TriniRacer" };

	public int[] AIPlayerMass = new int[] { 1500, 1300, 1217, 1123, 1162, 1129, 1339, 1039, 1251, 1011, 1380, 1021, 1198, 1367, 1430, 1162, 1279, 1399, 1460, 1073, 1194, 1174, 1481, 1150, 1346, 1228, 1504, 1067, 1215, 999, 1523, 1189, 1285, 1482, 1364, 1228, 1225, 971, 1100, 1448, 1075, 1509, 1098, 1461, 1301, 1337, 1390, 1474, 1487, 1054, 1451, 1216, 1170, 1523, 1073, 1225, 1455, 1354, 1434, 1489, 1028, 1121, 1201, 1200, 1481, 1197, 1122, 1132, 1375, 1126, 1229, 1504, 1282, 805, 888, 897, 918, 946, 921, 879, 839, 943, 987, 805, 1104, 1029, 1196, 819, 804, 1383, 986, 1254, 1048, 1083, 1126, 1225, 997, 893, 940, 1114, 1101, 911, 975, 983, 1019, 1044, 1159, 993, 1373, 941, 1259, 952, 1028, 1137, 1268, 1095, 1016, 1076, 1037, 1246, 1217, 848, 930, 1319, 836, 1207, 1393, 1257, 1270, 1340, 1035, 1060, 808, 1289, 1252, 1095, 985, 1332, 941, 1363, 1073, 1054, 1068, 1247, 1331, 1023, 974, 953, 1315, 1308 };

	/// <summary>
	/// AI top speeds by player level; both level-driven cases clamp the level into 0..19 before
	/// indexing, so level 3 gives 775 and any level of 19 or more gives 1030.
	/// </summary>
	public int[] AiMaxSpeedLevels = new int[] { 700, 725, 750, 775, 790, 800, 810, 825, 845, 850, 875, 890, 900, 910, 920, 930, 950, 1000, 1020, 1030 };

	/// <summary>
	/// Publishes the instance in Awake, before any script's Start, so other scripts can find it
	/// during their own setup.
	/// </summary>
	void Awake ()
	{
		MonoSingleton<GamePlayController>.Instance = this;
	}

    void Start ()
	{
        timeToJumpAgain = 2;
        // Runs the whole scene at 90 percent speed; physics and the Invoke and WaitForSeconds
        // delays below all use scaled time, so a 10 s interval takes about 11.1 real seconds.
        Time.timeScale = 0.9f;
		CanDrive = false;
        canJump = true;
        MonoSingleton<SoundManager>.Instance.PlayBackGround(MonoSingleton<SoundManager>.Instance.GamePlaySound);
        // Parses a fixed hex color into blizzardtyreColor; if parsing fails, the field keeps its
        // default value.
        ColorUtility.TryParseHtmlString("#1A647DFF", out blizzardtyreColor);
		// Hides the AI name panel, two levels above the text; only non-RACE Normal races and Daily
		// races show it again.
		AIPNameTxt.transform.parent.parent.gameObject.SetActive(false);

        // Must run before any ChangeEnvironment call, because that method styles only the platform
        // group for the track chosen here.
        InstantiateTrack();

        _turbosource.enabled = false;

        // Copies each shop wheel holder's local placement onto the matching wheel collider,
        // indexes 0 to 3, so the colliders sit where the chosen truck's wheels will be built.
        _WC[0].transform.localPosition = MonoSingleton<TruckShop>.Instance.Wheels[0].transform.localPosition;
        _WC[0].transform.localRotation = MonoSingleton<TruckShop>.Instance.Wheels[0].transform.localRotation;
        _WC[0].transform.localScale = MonoSingleton<TruckShop>.Instance.Wheels[0].transform.localScale;

        _WC[1].transform.localPosition = MonoSingleton<TruckShop>.Instance.Wheels[1].transform.localPosition;
        _WC[1].transform.localRotation = MonoSingleton<TruckShop>.Instance.Wheels[1].transform.localRotation;
        _WC[1].transform.localScale = MonoSingleton<TruckShop>.Instance.Wheels[1].transform.localScale;

        _WC[2].transform.localPosition = MonoSingleton<TruckShop>.Instance.Wheels[2].transform.localPosition;
        _WC[2].transform.localRotation = MonoSingleton<TruckShop>.Instance.Wheels[2].transform.localRotation;
        _WC[2].transform.localScale = MonoSingleton<TruckShop>.Instance.Wheels[2].transform.localScale;

        _WC[3].transform.localPosition = MonoSingleton<TruckShop>.Instance.Wheels[3].transform.localPosition;
        _WC[3].transform.localRotation = MonoSingleton<TruckShop>.Instance.Wheels[3].transform.localRotation;
        _WC[3].transform.localScale = MonoSingleton<TruckShop>.Instance.Wheels[3].transform.localScale;

        // Builds the body and wheels and tunes the wheel colliders' friction and suspension,
        // relying on the collider placement copied just above.
        InstantiateTruck ();

        // All backgrounds start hidden; each environment branch in ChangeEnvironment turns one
        // back on.
        foreach (GameObject go in BackGrounds) 
		{
			go.SetActive (false);
		}
		switch (MonoSingleton<GameManager>.Instance.gameType) 
		{
		case GameCategory.Normal:
			{
				// Race data for the chosen level supplies the goal, race type, AI truck, AI mass,
				// AI top speed and environment.
				rsc = MonoSingleton<DataController>.Instance.GetRaceDetails (MonoSingleton<GameManager>.Instance.LevelID);
                    

                    GOAL = rsc._Goal;
				MonoSingleton<GUIController>.Instance.MiniMap.maxValue = GOAL;
				MonoSingleton<GUIController>.Instance.AISlider.maxValue = GOAL;

				MonoSingleton<GUIController>.Instance.MiniMap.gameObject.SetActive(true);


				_rscName = rsc.RaceName;
				Debug.Log (_rscName);
				// A RACE race uses a random AI truck on a random environment; every other race
				// type uses the race's own truck, opponent name and platform.
				if (_rscName == RaceName.RACE) {
					MonoSingleton<GUIController>.Instance.MiniMap.gameObject.SetActive (true);
					MonoSingleton<GUIController>.Instance.MiniMap.maxValue = GOAL;
					MonoSingleton<GUIController>.Instance.AISlider.maxValue = GOAL;
					MonoSingleton<SetAITruck>.Instance.InstantiateRandomAITruck (SetAITruck.AICatogs.any);
                            
                    // AI mass steps down with player level: up to 5 gives 1500, 6–10 gives 1490,
                    // 11–15 gives 1480, 16–20 gives 1470, and above 20 gives 1450.
                    if (MonoSingleton<TruckShop>.Instance.Levelint <= 5)
                                AICar.GetComponent<Rigidbody> ().mass = 1500;
                            else if (MonoSingleton<TruckShop>.Instance.Levelint > 5 && MonoSingleton<TruckShop>.Instance.Levelint <= 10)
                                AICar.GetComponent<Rigidbody> ().mass = 1490;
                            else if (MonoSingleton<TruckShop>.Instance.Levelint > 10 && MonoSingleton<TruckShop>.Instance.Levelint <= 15)
                                AICar.GetComponent<Rigidbody> ().mass = 1480;
                            else if (MonoSingleton<TruckShop>.Instance.Levelint > 15 && MonoSingleton<TruckShop>.Instance.Levelint <= 20)
                                AICar.GetComponent<Rigidbody> ().mass = 1470;
                            else if (MonoSingleton<TruckShop>.Instance.Levelint > 20)
                                AICar.GetComponent<Rigidbody> ().mass = 1450;

                            Debug.Log(MonoSingleton<TruckShop>.Instance.Levelint+"playerMass xp");
                            // The level is clamped into the table's range before indexing; for
                            // example, level 7 picks index 7, which is speed 825.
                            int speedLevel = Mathf.Clamp(MonoSingleton<TruckShop>.Instance.Levelint, 0, AiMaxSpeedLevels.Length - 1);
                            SetAITopSpeed(AiMaxSpeedLevels[speedLevel]);
                            aiBaseTopSpeed=AiMaxSpeedLevels[speedLevel];
                            Debug.Log("Ai speed by level"+ MonoSingleton<TruckShop>.Instance.Levelint+" "+AiMaxSpeedLevels[speedLevel]);
                            ChangeRandomEnvironment ();
				} else {
					MonoSingleton<SetAITruck>.Instance.InstantiateSpecificTruck (rsc.TruckNum);
					AIPNameTxt.transform.parent.parent.gameObject.SetActive (true);
					AIPNameTxt.text = rsc.Name;
					ChangeEnvironment (rsc.PlatformMat);
				}
				Debug.Log (GOAL);
				_rscName = rsc.RaceName;
				// Runs after either branch, so in every Normal race the mass and top speed left in
				// effect are rsc.AIMass and rsc.AITopSpeed, and aiBaseTopSpeed follows the latter.
				AICar.GetComponent<Rigidbody> ().mass = rsc.AIMass;
				SetAITopSpeed (rsc.AITopSpeed);
				aiBaseTopSpeed = rsc.AITopSpeed;
				break;
			}
		case GameCategory.Career:
			{
				// Career races always run as BANDIT on a random environment, with the goal and AI
				// speed taken from the career entry and the AI truck pool chosen by career tier.
				crd = MonoSingleton<DataController>.Instance.getCareerDetails (MonoSingleton<CareerManager>.Instance.CareerID);
				GOAL = crd.Goal;
				GoalTime = crd.Goal;

				_rscName = RaceName.BANDIT;
				ChangeRandomEnvironment ();
				MonoSingleton<GUIController>.Instance.MiniMap.gameObject.SetActive(true);
				MonoSingleton<GUIController>.Instance.MiniMap.maxValue = GOAL;
				MonoSingleton<GUIController>.Instance.AISlider.maxValue = GOAL;
				SetAITopSpeed (crd.AITopSPEED);
				aiBaseTopSpeed = crd.AITopSPEED;
				Debug.Log (GOAL);
				_cdmode = crd.CareerMode;

				// CLUB, PRO and ROOKIE map to AI pools Cat2, Cat3 and Cat1; any other mode spawns
				// no AI truck here.
				switch (_cdmode) 
				{
				case CareerMode.CLUB:
					MonoSingleton<SetAITruck>.Instance.InstantiateRandomAITruck (SetAITruck.AICatogs.Cat2);
					break;
				case CareerMode.PRO:
					MonoSingleton<SetAITruck>.Instance.InstantiateRandomAITruck (SetAITruck.AICatogs.Cat3);
					break;
				case CareerMode.ROOKIE:
					MonoSingleton<SetAITruck>.Instance.InstantiateRandomAITruck (SetAITruck.AICatogs.Cat1);
					break;
				}
				break;
			}
		case GameCategory.Daily: 
			{
                        MonoSingleton<GUIController>.Instance.MiniMap.gameObject.SetActive(true);
				// Daily races have a fixed goal and no stored race data: the opponent's name and
				// mass come from the paired tables, and its speed comes from the player's level.
				GOAL = 1200;
				MonoSingleton<GUIController>.Instance.MiniMap.maxValue = GOAL;
				MonoSingleton<GUIController>.Instance.AISlider.maxValue = GOAL;
				MonoSingleton<SetAITruck>.Instance.InstantiateRandomAITruck (SetAITruck.AICatogs.any);
				AIPNameTxt.transform.parent.parent.gameObject.SetActive (true);
				// Random.Range with int arguments excludes the upper bound, so aiIndex runs from 0
				// to 148.
				int aiIndex = UnityEngine.Random.Range (0, 149);
				AIPNameTxt.text = AIPlayername [aiIndex];
				AICar.GetComponent<Rigidbody> ().mass = AIPlayerMass [aiIndex];
				Debug.Log ("Ai name" + AIPlayername [aiIndex] + "Ai Mass" + AIPlayerMass [aiIndex] + " Now actual mass is" + MonoSingleton<GamePlayController>.Instance.AICar.GetComponent<Rigidbody> ().mass);
				int dailySpeedLevel = Mathf.Clamp (MonoSingleton<TruckShop>.Instance.Levelint, 0, AiMaxSpeedLevels.Length - 1);
				SetAITopSpeed (AiMaxSpeedLevels [dailySpeedLevel]);
				aiBaseTopSpeed = AiMaxSpeedLevels [dailySpeedLevel];
				Debug.Log ("Ai speed by level" + MonoSingleton<TruckShop>.Instance.Levelint + " " + AiMaxSpeedLevels [dailySpeedLevel]);
				ChangeRandomEnvironment ();
				break;
			}
		}
		// Moves this controller's own object to the world origin.
		transform.position = new Vector3(0, 0, 0);
		time = 3;
		SetPlayerTime = false;

        // After 10 s, and then every 10 s, CHANGESPEEDAI flips the AI between a slowed speed and
        // its base speed; this keeps running through the countdown.
        InvokeRepeating("CHANGESPEEDAI", 10.0f, 10.0f);
		// The countdown starts last, after the AI and environment exist, because it disables the
		// AI's control component.
		StartTheGameNow ();
	}



	/// <summary>
	/// Writes the top-speed field on the AI car's CarController, fetching the component again on
	/// every call.
	/// </summary>
	void SetAITopSpeed(int _topspeed)
	{
		AICar.GetComponent<CarController>().m_Topspeed = _topspeed;
	}
	/// <summary>
	/// Toggles on each call: the first call, 10 s after Start, drops the AI to 100; the next, at 20
	/// s, restores aiBaseTopSpeed; and so on, so the AI spends every other 10 s interval slowed.
	/// </summary>
	void CHANGESPEEDAI()
	{
        _CanchangeSpeed = !_CanchangeSpeed;

		if (_CanchangeSpeed) 
		{
            SetAITopSpeed(100);
		}
        else 
        {
            SetAITopSpeed(aiBaseTopSpeed);
    	}
	}

	/// <summary>
	/// Changes the random environment.
	/// </summary>
	public void ChangeRandomEnvironment()
	{
		// Integer Random.Range excludes 8, giving 0 to 7: six of the eight results choose grass, 6
		// chooses sand, and 7 chooses snow.
		int _random = UnityEngine.Random.Range (0, 8);
		if (_random <= 5 || _random == 8)
			ChangeEnvironment (PaltformsMat.grass);
		if (_random == 6)
			ChangeEnvironment (PaltformsMat.sand);
		if (_random == 7)
			ChangeEnvironment (PaltformsMat.snow);
	} 

	// we have differrent vehiclees , we initiate muffer according to vehicle
	void CheckMuffler (string _tag)
	{
		// Every muffler is hidden first, so a tag with no match leaves the truck with none.
		foreach (GameObject go in Mufflers) {
			go.SetActive (false);
		}
		// Maps the body prefab's tag to one muffler and one SmokePlacements slot; the indexes used
		// need at least three mufflers and six placements.
		if (_tag == "Placement1" || _tag == "Placement2") {
			Mufflers [0].SetActive (true);
			Mufflers [0].transform.localPosition = SmokePlacements [0].localPosition;
		} else if (_tag == "Placement3") {
			Mufflers [1].SetActive (true);
			Mufflers [1].transform.localPosition = SmokePlacements [3].localPosition;
		} else if (_tag == "Placement4") {
			Mufflers [1].SetActive (true);
			Mufflers [1].transform.localPosition = SmokePlacements [2].localPosition;

		} else if (_tag == "Placement5") {
			Mufflers [2].SetActive (true);
			Mufflers [2].transform.localPosition = SmokePlacements [5].localPosition;

		}
	}
	/// <summary>
	/// Shows Ready, then readysetgo advances the text every 1.5 s after a 1.7 s delay: Set at 1.7
	/// s, GO! at 3.2 s, and race start at 4.7 s, all in scaled time.
	/// </summary>
	void StartTheGameNow()
	{
		_startgame = 0;
		GameStartsText.text = "Ready";
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance.ONE);
        AICar.GetComponent<CarAIControl>().enabled = false;
		// Disables the AI control a second time 0.02 s later; it stays off until readysetgo's
		// final step turns it on.
		Invoke ("DisableAI", 0.02f);
		InvokeRepeating ("readysetgo", 1.7f, 1.5f);

	}
	void DisableAI()
	{
		AICar.GetComponent<CarAIControl>().enabled = false;
	} 
	void readysetgo()
	{
		switch(_startgame)
		{
		case 0:
			GameStartsText.text = "Set";
			break;
		case 1:
			GameStartsText.text = "GO!";
			break;
		// Race start: unlocks player driving, adds 10 to the AI's mass, turns AI driving on,
		// records the player's rotation in targetRot, and stops the repeating call.
		case 2:
			CanDrive = true;
            GameStartsText.gameObject.SetActive(false);
                   
				AICar.GetComponent<Rigidbody>().mass= AICar.GetComponent<Rigidbody>().mass+10;

			AICar.GetComponent<CarAIControl>().enabled = true;
				targetRot=VehicleRoot.transform.rotation;
			CancelInvoke ("readysetgo");
			break;

		}
		// Increments after every case, including the last, so cancelling in case 2 leaves
		// _startgame at 3.
		_startgame++;
	}
	void InstantiateTrack()
	{
		foreach (GameObject go in Tracks) 
		{
			go.SetActive (false);
		}
		// Reads the track saved by the previous race, falling back to _track (0 in a fresh scene),
		// then advances by one and wraps, so with three tracks successive races use 1, 2, 0, 1 and
		// so on.
		_track = PlayerPrefs.GetInt ("trackNum", _track);
		_track++;
		if (_track > Tracks.Length - 1) 
		{
			_track = 0;
		}

		// Saves the choice so the next race moves on from it.
		PlayerPrefs.SetInt ("trackNum", _track);
        Debug.Log(_track+"Track");
		Tracks [_track].SetActive (true);
	}

	// when change the enviroemnt we can just acess the instatiated terrains and initialte the change of materials and trees.
	public void ChangeEnvironment(PaltformsMat _PM) 
	{

        // Each case sets the skybox, one background, the grass-tree group, and the two materials
        // on the platform pieces of the current _track only; the other tracks' platform groups are
        // left as they were. Every child of a platform parent must have at least two children with
        // a MeshRenderer: child 0 gets the first material of the pair and child 1 the second.
        Debug.Log(_PM+"Platformssss initiated");
		switch (_PM) 
		{
		// Snow: skybox 1, background 2, grass trees hidden, platform materials 2 and 3, and the
		// active track's own trees shown.
		case PaltformsMat.snow:
			RenderSettings.skybox = SkyboxMat [1];

			foreach (Transform go in GrassTrees) 
			{
				go.gameObject.SetActive (false);
			}
			foreach (GameObject go in BackGrounds) 
			{
				go.SetActive (false);
			}
			BackGrounds [2].SetActive (true);
			if (_track == 0) 
			{
				foreach (Transform go in Platform1Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [2];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [3];
					}
				}
				foreach (Transform go in Platform1Trees) 
				{
					go.gameObject.SetActive (true);
				}

			}
			if (_track == 1) 
			{
				foreach (Transform go in Platform2Parents)
				{
					for (int i = 0; i < go.childCount; i++)
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [2];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [3];
					}
				}
				foreach (Transform go in Platform2Trees)
				{
					go.gameObject.SetActive (true);
				}
			}
			if (_track == 2) 
			{
				foreach (Transform go in Platform3Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [2];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [3];
					}
				}
				foreach (Transform go in Platform3Trees) 
				{
					go.gameObject.SetActive (true);
				}

			}
			break;
		// Grass: skybox 0, background 0, grass trees shown, and platform materials 1 and 4; the
		// per-track tree groups are not touched here, so they keep whatever state they already
		// had.
		case PaltformsMat.grass:
			RenderSettings.skybox = SkyboxMat [0];
			foreach (Transform go in GrassTrees) 
			{
				go.gameObject.SetActive (true);
			}
			foreach (GameObject go in BackGrounds) 
			{
				go.SetActive (false);
			}
			BackGrounds [0].SetActive (true);
			if (_track == 0) 
			{
				foreach (Transform go in Platform1Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [1];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [4];
					}
				}
			}
			if (_track == 1) 
			{
				foreach (Transform go in Platform2Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [1];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [4];
					}
				}
			}
			if (_track == 2) 
			{
				foreach (Transform go in Platform3Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [1];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [4];
					}
				}
			}
			break;
		// Sand: skybox 2, background 1, grass trees hidden, platform materials 0 and 5, and the
		// active track's trees shown, each with a random material.
		case PaltformsMat.sand:
			foreach (Transform go in GrassTrees) 
			{
				go.gameObject.SetActive (false);
			}
			foreach (GameObject go in BackGrounds) 
			{
				go.SetActive (false);
			}
			BackGrounds [1].SetActive (true);
			RenderSettings.skybox = SkyboxMat [2];
			if (_track == 0) 
			{
				foreach (Transform go in Platform1Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [0];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [5];
					}
				}
				foreach (Transform go in Platform1Trees) 
				{
					go.gameObject.SetActive (true);
					for (int j = 0; j < go.childCount; j++) 
					{
						// Integer Range(0, 3) picks one of TreeMaterials 0 to 2 for each tree, and
						// each tree's Y angle is set to 90 while X and Z are kept.
						go.GetChild (j).GetComponent<MeshRenderer> ().material = TreeMaterials [UnityEngine.Random.Range (0, 3)];
						go.GetChild (j).localEulerAngles = new Vector3 (go.GetChild (j).localEulerAngles.x, 90, go.GetChild (j).localEulerAngles.z);
					}
				}
			}
			if (_track == 1) 
			{
				foreach (Transform go in Platform2Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [0];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [5];
					}
				}
				foreach (Transform go in Platform2Trees) 
				{
					go.gameObject.SetActive (true);
					for (int j = 0; j < go.childCount; j++) {
						go.GetChild (j).GetComponent<MeshRenderer> ().material = TreeMaterials [UnityEngine.Random.Range (0, 3)];
						go.GetChild (j).localEulerAngles = new Vector3 (go.GetChild (j).localEulerAngles.x, 90, go.GetChild (j).localEulerAngles.z);
					}
				}
			}
			if (_track == 2) 
			{
				foreach (Transform go in Platform3Parents) 
				{
					for (int i = 0; i < go.childCount; i++) 
					{
						go.transform.GetChild (i).GetChild (0).GetComponent<MeshRenderer> ().material = _PlatformMaterial [0];
						go.transform.GetChild (i).GetChild (1).GetComponent<MeshRenderer> ().material = _PlatformMaterial [5];
					}
				}
				foreach (Transform go in Platform3Trees) 
				{
					go.gameObject.SetActive (true);
					for (int j = 0; j < go.childCount; j++) 
					{
						go.GetChild (j).GetComponent<MeshRenderer> ().material = TreeMaterials [UnityEngine.Random.Range (0, 3)];
						go.GetChild (j).localEulerAngles = new Vector3 (go.GetChild (j).localEulerAngles.x, 90, go.GetChild (j).localEulerAngles.z);
					}
				}
			}
			break;
		}
	}

	public void ApplyAcceleration(float _accel)
	{
		// Stores the value as given; it is not clamped here, and Brake lowers it from there.
		Acceleration = _accel;
	}

	public void Brake()
	{
		// Steps down by 0.1 only while the value is at or above -1, so from -1.0 one more press
		// gives about -1.1 and later presses do nothing.
		if (Acceleration >= -1) {
			Acceleration = Acceleration - 0.1f;
		}
	}

	public void rotateLeft(bool _moveleft)
	{
		// Only records the button state; FixedUpdate applies the tilt while the flag stays true,
		// and left takes priority if both flags are set.
		checkleft = _moveleft;
	}

	public void rotateRight(bool _moveright)
	{
		checkright=_moveright;
	}

	private void InstantiateTruck()
	{
		// The body prefab is chosen by TruckShop.SelectedTruckID, while the stats and wheel choice
		// come from whichever inventory entry is flagged as selected.
		int truckID = MonoSingleton<TruckShop>.Instance.SelectedTruckID;
		Truck_data = MonoSingleton<DataController>.Instance.Truck_data;
		Truck_data._data = MonoSingleton<DataController>.Instance.Get_Data();
        _turbosource.enabled = false;
		// If several entries are flagged as selected, the last one wins; if none is, the stats
		// keep their defaults, which gives RotationLevel 35, slip 0.79 and suspension 45000.
		foreach (TruckInventory truck in Truck_data._data) {
			if (truck._isselected) {
				TruckId = truck._TruckId;
				TruckCat = truck._tc;
                // The turbo sound is enabled only for a selected truck with a positive turbo
                // value.
                if (truck._Turbo > 0) _turbosource.enabled = true;
				foreach (WheelInventory wheel in truck.wheelInventoryinfo) {
					if (wheel._isselected) {
						// If several wheels are flagged as selected, the last one wins.
						selectedwheelid = wheel.WheelID - 1;
					}
				}
                DriveTrain = truck._DriveTrain;
                Control = truck._Control;
                playerMass = truck._PlayerMass;
                playerDrag = truck._PlayerDrag;
            }
        }

        Debug.Log(RotationLevel);
        if(Control<=0)
        RotationLevel = 35;
        else
            RotationLevel =Control*5+30;

        // The DriveTrain terms cancel, leaving 0.4 + (13 − DriveTrain) × 0.03: DriveTrain 0 gives
        // 0.79, 5 gives 0.64, and 13 gives 0.4, so a higher DriveTrain lowers the slip at which
        // forward grip peaks.
        slipValue = DriveTrain + (0.4f + (13 - DriveTrain) * 0.03f) - DriveTrain;
        // For example, Control 4 gives 46200.
        suspensionValue = 45000 + Control * 300;
        Debug.Log("Player mass: " + playerMass + " drag: " + playerDrag);
        Debug.Log("DriveTrain: " + DriveTrain + "Slip: " + slipValue + " control" + Control);
        foreach (WheelCollider wheel in _WC)
        {
            
            // WheelFrictionCurve and JointSpring are structs, so each is copied, edited and
            // assigned back; editing the copy alone would not change the collider.
            WheelFrictionCurve forwardFriction = wheel.forwardFriction;
            forwardFriction.extremumSlip = slipValue;
            wheel.forwardFriction = forwardFriction;
            JointSpring spring = wheel.suspensionSpring;
            spring.spring = suspensionValue;
            wheel.suspensionSpring = spring;
        }


        // Copies the shop's dummy body for the selected ID under TruckBodyContainer at zero local
        // offset and rotation; the copy's tag decides the muffler in CheckMuffler.
        GameObject truckBody = Instantiate (MonoSingleton<TruckShop>.Instance.TruckDummy[truckID].gameObject);
		truckBody.SetActive (true);
		truckBody.transform.parent = TruckBodyContainer.transform;
		truckBody.transform.localPosition = new Vector3 (0, 0, 0);
		truckBody.transform.localRotation = Quaternion.identity;
		CheckMuffler (truckBody.tag);
		// Each wheel model copies the chosen child of the matching shop wheel holder, is parented
		// to the same-index WheelsRoots entry, and is rolled -180 degrees on Z; all four holders
		// need a child at selectedwheelid.
		GameObject _w0 = Instantiate (MonoSingleton<TruckShop>.Instance.Wheels [0].transform.GetChild (selectedwheelid).gameObject);
		_w0.SetActive (true);
		_w0.transform.parent = WheelsRoots [0].transform;
		_w0.transform.localPosition = new Vector3 (0, 0, 0);
		_w0.transform.localEulerAngles = new Vector3 (0, 0, -180);
		GameObject _w1 = Instantiate (MonoSingleton<TruckShop>.Instance.Wheels [1].transform.GetChild (selectedwheelid).gameObject);
		_w1.SetActive (true);
		_w1.transform.parent = WheelsRoots [1].transform;
		_w1.transform.localPosition = new Vector3 (0, 0, 0);
		_w1.transform.localEulerAngles = new Vector3 (0, 0, -180);
		GameObject _w2 = Instantiate (MonoSingleton<TruckShop>.Instance.Wheels [2].transform.GetChild (selectedwheelid).gameObject);
		_w2.SetActive (true);
		_w2.transform.parent = WheelsRoots [2].transform;
		_w2.transform.localPosition = new Vector3 (0, 0, 0);
		_w2.transform.localEulerAngles = new Vector3 (0, 0, -180);
		GameObject _w3 = Instantiate (MonoSingleton<TruckShop>.Instance.Wheels [3].transform.GetChild (selectedwheelid).gameObject);
		_w3.SetActive (true);
		_w3.transform.parent = WheelsRoots [3].transform;
		_w3.transform.localPosition = new Vector3 (0, 0, 0);
		_w3.transform.localEulerAngles = new Vector3 (0, 0, -180);
	}

	public void RespawnTruck()
	{
		// Hides the body, throws the truck up with an impulse, and sets its heading to 90 degrees
		// on Y.
		TruckBodyContainer.transform.gameObject.SetActive (false);
		VehicleRoot.GetComponent<Rigidbody> ().AddForce (new Vector3 (5000, 15000, 0), ForceMode.Impulse);
		VehicleRoot.transform.localEulerAngles = new Vector3 (0, 90, 0);
		// StartCoroutine runs RotateTruck up to its first yield immediately, so the body becomes
		// visible again within this same call before the blinking starts.
		StartCoroutine (RotateTruck ());
	}

	IEnumerator RotateTruck()
	{
		// Blinks the body three times, each 0.4 s on then 0.2 s off, and ends visible after 1.8 s
		// of scaled time.
		TruckBodyContainer.transform.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		TruckBodyContainer.transform.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		TruckBodyContainer.transform.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		TruckBodyContainer.transform.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		TruckBodyContainer.transform.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		TruckBodyContainer.transform.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		TruckBodyContainer.transform.gameObject.SetActive (true);

	}
	//this panel will shown when player cannot reach the goal
	public void GameOver()
	{
		// With a mass of one million, an impulse such as the jump's (5000, 10000, 0) changes this
		// Rigidbody's velocity by only (0.005, 0.01, 0) m/s.
		MonoSingleton<GUIController>.Instance.vehicle.GetComponent<Rigidbody> ().mass = 1000000;
		ResultPanel.SetActive (true);
	}

    public void ExitGame()
    {
        // Clearing success first makes Unload skip every payout.
        success = false;
        Unload();
    }
	public void Unload()
	{
		// Payout depends on game type: Normal pays rsc.Payout and updates XP, Career pays
		// crd.Award and updates the career map, and Daily pays a fixed 500; each plays the coin
		// sound.
		if (success) 
		{
			if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Normal) 
			{
				MonoSingleton<ShopInventory>.Instance.AddAmount (rsc.Payout);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
                MonoSingleton<DataController>.Instance.UpgradeXP ();
                MonoSingleton<TruckShop>.Instance.CheckPlayerXP();
            } else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Career) 
			{
				MonoSingleton<ShopInventory>.Instance.AddAmount (crd.Award);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
                MonoSingleton<CareerManager>.Instance.checkMap ();
			} else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Daily) 
			{
				MonoSingleton<ShopInventory>.Instance.AddAmount (500);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
            }
        } 
		// The steps from here on run whether or not the race succeeded.
		RenderSettings.skybox = SkyboxMat [0];
		SceneManager.UnloadSceneAsync (2);
		MonoSingleton<GameManager>.Instance.GameEnd ();
        MonoSingleton<SoundManager>.Instance.PlayBackGround(MonoSingleton<SoundManager>.Instance.MenuSound);
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown counts in
        // physics time; it keeps falling below zero until VehicleJump resets it to 2.
        if ((timeToJumpAgain -= Time.deltaTime) <= 0)
        {
            canJump = true;
        }

        // The target is always RotationLevel degrees past the current rotation about local X, and
        // Slerp moves a fraction deltaTime × 1.5 of the way there, so the truck keeps turning
        // while a button is held. With a 0.02 s step the fraction is 0.03, about 1.05 degrees per
        // step for RotationLevel 35. Left turns are negative about X, right turns positive.
        if (checkleft)
        {
            Quaternion leftTarget = new Quaternion(VehicleRoot.transform.localRotation.x, VehicleRoot.transform.localRotation.y, VehicleRoot.transform.localRotation.z, VehicleRoot.transform.localRotation.w);
            leftTarget *= Quaternion.Euler(-RotationLevel, 0, 0);
            VehicleRoot.transform.rotation = Quaternion.Slerp(VehicleRoot.transform.rotation, leftTarget, Time.deltaTime * 1.5f);
        }
        else if (checkright)
        {
            Quaternion rightTarget = new Quaternion(VehicleRoot.transform.localRotation.x, VehicleRoot.transform.localRotation.y, VehicleRoot.transform.localRotation.z, VehicleRoot.transform.localRotation.w);
            rightTarget *= Quaternion.Euler(RotationLevel, 0, 0);
            VehicleRoot.transform.rotation = Quaternion.Slerp(VehicleRoot.transform.rotation, rightTarget, Time.deltaTime * 1.5f);
        }
    }

	public void VehicleJump()
    {
        // The impulse is applied at most once per 2 s cooldown; calls made during the cooldown do
        // nothing.
        if (canJump)
        {
            VehicleRoot.GetComponent<Rigidbody>().AddForce(new Vector3(5000, 10000, 0), ForceMode.Impulse);
            canJump = false;
            timeToJumpAgain = 2;
        }
    }
}
