/*
 * Keeps the game's saved progress and its fixed catalogues in one scene singleton: the truck
 * inventory with coins and XP, race results, and career completion, each stored in PlayerPrefs as
 * JSON or ints. On Start it builds the race, career and wheel tables in code and reads XP. It then
 * loads trucks and race results, and seeds twenty trucks, one result per race and starter wheels
 * whenever the Updateversion key is missing. Later calls change the in-memory lists and straight
 * away write the matching key through SaveCareer, SaveResult or Save_Data. The Get methods refill
 * a store in place from its saved JSON before returning a list copy, so unsaved in-memory changes
 * to that store are replaced by the saved state.
 */
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Other scripts reach this component through MonoSingleton&lt;DataController&gt;.Instance, which
/// Awake points at it.
/// </summary>
public class DataController : MonoSingleton<DataController>
{
    /// <summary>
    /// Built in code on every Start and never saved; index i holds the race with ID i + 1.
    /// </summary>
    private List<RaceDescription> _raceDesc;
    private List<TruckCategory> _tc;
    private TruckInventory _Inventory;

    /// <summary>
    /// Written under SavedCoins only by Save_Data, and read back only by Get_Data when the truck
    /// JSON key exists.
    /// </summary>
    public int PlayerCoins;
    public int PlayerXP;
    /// <summary>
    /// Loading fills these same objects through FromJsonOverwrite rather than creating new ones,
    /// and saving serializes each object whole with JsonUtility.
    /// </summary>
    public GameData Truck_data;
    public ResultData Result_Data;
    public CareerList CareerData;
    /// <summary>
    /// These strings are the PlayerPrefs keys, so changing one leaves data saved under the old key
    /// unread.
    /// </summary>
    public const string SavedCoins = "SavedCoins";
    public const string SavedPlayerXp = "PlayerXP";
    public const string TruckPlayerPrefs = "TruckData";
    public const string updateplayerpref = "UpdatePlayerPref";
    /// <summary>
    /// Only the presence of this key is checked on Start; the stored updateplayerpref value is
    /// never compared.
    /// </summary>
    public const string Updateversion = "Update1";
    public const string RaceComplete = "RaceComp";
    public const string MilesDriven = "MilesDriven";
    public const string RaceDataPlayerpref = "RaceData";
    public const string CareerResultPlayerPref = "CareerData";

    /// <summary>
    /// Template wheel list; SetDataOfEachTruck gives each truck its own copies, so this list itself
    /// is never saved.
    /// </summary>
    private List<WheelInventory> _wheelinventory;

    public string[] RandomPlayerNames = new string[] {"FrancisThe3rd","Karl547","Ross321","Antwan847","Fernando754","DonnTheMan","PedroPony147","Andrew","Adrian",
        "JefferyKilla","NorrisTheRace","CesarKing","DanteAdams","Anton777","Edwin123","Colton946548","Lon55161","VictorCruzing","Sherman",
        "SlyonSean","SlyonYemina","PackerFan1","Efrain","Cyril865","BrentonT","781Blake","BeefSteak","Ricardo","519Ronald","MonsterMan558",
        "TonyClay","ClayClark2","97465Ronny","Charlie","BarneyRR_13","Malcom5448","Lenard","Wayne","Keisha5498Run","Angelyn","Zella",
        "Hollyas3543","Candice424","Joselyn","Nikita1365","Britney","Eugene","James","Lee","Emma","Stark","VR751Man","Rob","Link","David",
        "BobMarket99","WELDAVEX_Power","Evteren","RevRacer357","15GrandRacer " };

    /// <summary>
    /// NonSerialized keeps Unity from storing an inspector copy, so the array written here is
    /// always the one used; SetTruckData reads indices 0 to 19, so it needs at least twenty names.
    /// </summary>
    [System.NonSerialized]
    public string[] TruckName = new string[] { "US Diesel Parts", "KT PERFORMANCE",
        "STRICTLY DIESEL", "DYNAMIC BLUE", "HAUL KING", "THUNDER TEAR", "AMERICAN FORCE",
        "EFI LIVE", "DP TUNER", "XDP", "COUNTRY BOY", "BULLSEYE POWER","WELDAVEX POWER REV RACING",
        "BLAST BOOST","DONT TRIP","DOMINANCE","BULLY DOG","INDUSTRIAL INJECTION",
        "BLAZE SMOKE","AMERICAN JOY"};

    public void Awake()
    {
        // Unity runs Awake on scene objects before any Start, so other Start methods can find the
        // instance, but the data is loaded only in this object's Start, whose order against theirs
        // is not set here.
        MonoSingleton<DataController>.Instance = this;
    }

    void Start()
    {
        // Order matters: races and wheels must be built before SetTruckData, which may seed
        // results from _raceDesc and wheels from _wheelinventory, and XP must be read before it,
        // since its saves write PlayerXP.
        SetRaceDetails();
        SetCareerDetails();
        SetWheelDetails();
        SetPlayerXp();
        SetTruckData();
    }

    void SetPlayerXp()
    {
         // GetInt returns 0 when the key is absent, so a new player starts at 0 XP.
         PlayerXP = PlayerPrefs.GetInt(SavedPlayerXp);
    }

    void SetTruckData()
    {
        // Get_Data already refilled Truck_data from JSON and returns a ToList copy, so _data
        // becomes a new list holding the same loaded truck objects.
        Truck_data._data = Get_Data();

        // On a first run GetResult finds no key and saves whatever Result_Data currently holds
        // before returning it.
        Result_Data._resultdata = GetResult();

        // Seeding appends to whatever lists were just loaded, and the key is written only after
        // the truck list is built, so a run that stops before then seeds again on the next launch.
        if (!PlayerPrefs.HasKey(Updateversion))
        {
            // IDs 1 to 20 match TruckName index plus one; the first six trucks are ProStock, the
            // next seven ProStreet and the last seven ProDiesel.
            Truck_data._data.Add(new TruckInventory(TruckName[0], 1, 180, 185, 201, 212, 225, 250, 0.2f, 0.5f, 0.8f, 4500, 680, 25000, 4800f, TruckCategory.ProStock,3150,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[1], 2, 175, 185, 202, 214, 225, 250, 0.2f, 0.6f, 0.7f, 4400, 700, 26250, 4800f, TruckCategory.ProStock,3125,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[2], 3, 175, 186, 203, 215, 226, 251, 0.2f, 0.5f, 0.8f, 4450, 680, 25000, 4800f, TruckCategory.ProStock,3100,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[3], 4, 181, 184, 201, 215, 224, 249, 0.2f, 0.6f, 0.7f, 4460, 680, 26500, 4500f, TruckCategory.ProStock,3050,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[4], 5, 178, 187, 202, 216, 227, 250, 0.2f, 0.5f, 0.8f, 4450, 675, 25000, 4700f, TruckCategory.ProStock,3120,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[5], 6, 177, 185, 202, 215, 225, 251, 0.2f, 0.8f, 0.8f, 4480, 660, 27500, 4500f, TruckCategory.ProStock,3005,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[6], 7, 182, 194, 209, 219, 227, 251, 0.3f, 0.5f, 0.6f, 4500, 700, 35000, 4000f, TruckCategory.ProStreet,2900,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[7], 8, 180, 193, 209, 222, 228, 250, 0.3f, 0.7f, 0.5f, 4490, 675, 37000, 3900f, TruckCategory.ProStreet,2850,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[8], 9, 189, 198, 211, 226, 227, 250, 0.3f, 0.6f, 0.6f, 4500, 665, 36000, 3800f, TruckCategory.ProStreet,2820,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[9], 10, 187, 195, 209, 220, 227, 251, 0.3f, 0.7f, 0.5f, 4480, 660, 37000, 3700f, TruckCategory.ProStreet,2905,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[10], 11, 182, 195, 212, 223, 228, 251, 0.3f, 0.5f, 0.6f, 4500, 700, 36000, 3700f, TruckCategory.ProStreet,2825,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[11], 12, 180, 193, 211, 225, 228, 250, 0.3f, 0.6f, 0.5f, 4500, 675, 37000, 3700f, TruckCategory.ProStreet,2780,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[12], 13, 189, 198, 216, 224, 227, 250, 0.3f, 0.7f, 0.6f, 4490, 680, 36000, 3700f, TruckCategory.ProStreet,2760,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[13], 14, 192, 204, 219, 227, 230, 261, 0.4f, 0.8f, 0.3f, 4500, 705, 45000, 4800f, TruckCategory.ProDiesel,2450,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[14], 15, 190, 207, 219, 232, 238, 255, 0.4f, 0.8f, 0.2f, 4490, 710, 47000, 4800f, TruckCategory.ProDiesel,2490,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[15], 16, 199, 208, 217, 234, 237, 257, 0.4f, 0.8f, 0.3f, 4500, 708, 46000, 4800f, TruckCategory.ProDiesel,2350,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[16], 17, 197, 205, 216, 230, 233, 259, 0.4f, 0.8f, 0.3f, 4480, 707, 47000, 4500f, TruckCategory.ProDiesel,2280,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[17], 18, 192, 205, 219, 233, 238, 257, 0.4f, 0.8f, 0.2f, 4500, 711, 46000, 4500f, TruckCategory.ProDiesel,2175,0.02f));
            Truck_data._data.Add(new TruckInventory(TruckName[18], 19, 190, 203, 218, 235, 238, 260, 0.4f, 0.8f, 0.3f, 4500, 710, 47000, 4500f, TruckCategory.ProDiesel,2235,0.01f));
            Truck_data._data.Add(new TruckInventory(TruckName[19], 20, 199, 208, 222, 234, 237, 260, 0.4f, 0.8f, 0.3f, 4490, 705, 46000, 4500f, TruckCategory.ProDiesel,2290,0.01f));
            // Starting coins stay in memory until the Save_Data call below stores them under
            // SavedCoins.
            PlayerCoins = 45000;
            // SetResultData saves race results on its own, and the wheels are attached before
            // Save_Data, so the first truck save already includes them.
            SetResultData();
            SetDataOfEachTruck();
            // Set before Save_Data so that its PlayerPrefs.Save call flushes this key together
            // with the trucks, coins and XP.
            PlayerPrefs.SetString(Updateversion, updateplayerpref);
            Save_Data();
        }
    }


    void SetResultData()
    {
        // One result per race in _raceDesc order, so 26 races give 26 results whose positions
        // match the races; entries already loaded stay ahead of them.
        foreach (RaceDescription race in _raceDesc)
        {

            Result_Data._resultdata.Add(new RaceResult(race.Name,race.ID, false, 0));
        }
        SaveResult();
    }

    private void SetCareerDetails()
    {
        // Rebuilt with defaults on every Start and not loaded here; saved completion flags return
        // only when GetCareerResult runs, so it must run before SaveCareer for those flags to be
        // kept.
        CareerData._careerdata = new List<CareerDesciption>();
        // IDs 1 to 16 in order: ROOKIE holds 1 to 5, CLUB 6 to 11 and PRO 12 to 16, with the third
        // argument counting 1 upward inside each tier.
        CareerData._careerdata.Add(new CareerDesciption(1, CareerMode.ROOKIE, 1, 500, 5000, 1250, "ROOKIE", PaltformsMat.grass,700));
        CareerData._careerdata.Add(new CareerDesciption(2, CareerMode.ROOKIE, 2, 500, 5000, 1400, "ROOKIE", PaltformsMat.snow,725));
        CareerData._careerdata.Add(new CareerDesciption(3, CareerMode.ROOKIE, 3, 500, 5000, 1150, "ROOKIE", PaltformsMat.snow,735));
        CareerData._careerdata.Add(new CareerDesciption(4, CareerMode.ROOKIE, 4, 500, 5000, 1050, "ROOKIE", PaltformsMat.sand,745));
        CareerData._careerdata.Add(new CareerDesciption(5, CareerMode.ROOKIE, 5, 500, 5000, 1450, "ROOKIE", PaltformsMat.sand,775));
        CareerData._careerdata.Add(new CareerDesciption(6, CareerMode.CLUB, 1, 1000, 5500, 1650, "CLUB", PaltformsMat.grass, 790));
        CareerData._careerdata.Add(new CareerDesciption(7, CareerMode.CLUB, 2, 1000, 5500, 1550, "CLUB", PaltformsMat.grass, 810));
        CareerData._careerdata.Add(new CareerDesciption(8, CareerMode.CLUB, 3, 1000, 5500, 1700, "CLUB", PaltformsMat.grass, 850));
        CareerData._careerdata.Add(new CareerDesciption(9, CareerMode.CLUB, 4, 1000, 5500, 1250, "CLUB", PaltformsMat.snow, 860));
        CareerData._careerdata.Add(new CareerDesciption(10, CareerMode.CLUB, 5, 1000, 5500, 1475, "CLUB", PaltformsMat.sand, 870));
        CareerData._careerdata.Add(new CareerDesciption(11, CareerMode.CLUB, 6, 1000, 5500, 1325, "CLUB", PaltformsMat.snow, 880));
        CareerData._careerdata.Add(new CareerDesciption(12, CareerMode.PRO, 1, 1000, 5750, 1150, "PRO", PaltformsMat.snow, 900));
        CareerData._careerdata.Add(new CareerDesciption(13, CareerMode.PRO, 2, 1000, 5750, 1800, "PRO", PaltformsMat.sand, 925));
        CareerData._careerdata.Add(new CareerDesciption(14, CareerMode.PRO, 3, 1000, 5750, 1700, "PRO", PaltformsMat.sand, 1005));
        CareerData._careerdata.Add(new CareerDesciption(15, CareerMode.PRO, 4, 1000, 5750, 1650, "PRO", PaltformsMat.grass, 1000));
        CareerData._careerdata.Add(new CareerDesciption(16, CareerMode.PRO, 5, 1000, 5750, 1950, "PRO", PaltformsMat.grass, 1015));

    }
    private void SetRaceDetails()
    {
        // IDs run 1 to 26 in list order, so GetRaceDetails(0) returns ID 1, QUICK RACE, which
        // matches the LevelId + 1 lookup in VictoryComplete.
        _raceDesc = new List<RaceDescription>();

        _raceDesc.Add(new RaceDescription(1, RaceName.QuickRace, TruckCategory.any, "QUICK RACE", string.Empty, 0, 500, 1200, true, 1500, 0, 700,PaltformsMat.grass) );
        _raceDesc.Add(new RaceDescription(2,RaceName.MATRIX,TruckCategory.ProStock,"MATRIX",string.Empty,2500, 5500,1100,true,1500,6,700,PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(3, RaceName.BARON, TruckCategory.ProStock, "BARON", string.Empty, 2500, 5500, 1300, false, 1500, 18, 710, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(4, RaceName.GENERAL_G, TruckCategory.ProStock, "GENERAL G", string.Empty, 2750, 5800, 1250, false, 1499, 3, 725, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(5, RaceName.TANDOM, TruckCategory.ProStock, "TANDOM", string.Empty, 2750, 5800, 1400, false, 1498, 7, 735, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(6, RaceName.JUNIOR, TruckCategory.ProStock, "JUNIOR", string.Empty, 2800, 5900, 1100, false, 1495, 4, 745, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(7, RaceName.SLUGS, TruckCategory.ProStock, "SLUGS", string.Empty, 2850, 5950, 1200, false, 1492, 17, 755, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(8, RaceName.BLOWER, TruckCategory.ProStock, "BLOWER", string.Empty, 2900, 6000, 1150, false, 1490, 13, 775, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(9, RaceName.GLACIER, TruckCategory.ProStock, "GLACIER", string.Empty, 3000, 6050, 1450, false, 1485, 12, 785, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(10, RaceName.CHASER, TruckCategory.ProStreet, "CHASER", string.Empty, 3500, 7000, 1550, false, 1480, 8, 800, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(11, RaceName.FROSTY, TruckCategory.ProStreet, "FRONSTY", string.Empty, 3500, 7000, 1750, false, 1475, 16, 815, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(12, RaceName.JUNIOR_2, TruckCategory.ProStreet, "JUNIOR", string.Empty, 3500, 7000, 1600, false, 1473, 5, 825, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(13, RaceName.THRILLER, TruckCategory.ProStreet, "THRILLER", string.Empty, 3600, 7150, 1500, false, 1470, 1, 840, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(14, RaceName.MAVERICK, TruckCategory.ProStreet, "MAVERICK", string.Empty, 3650, 7200, 1450, false, 1468, 15, 850, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(15, RaceName.BABE, TruckCategory.ProStreet, "BABE", string.Empty, 3700, 7300, 1200, false, 1465, 9, 865, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(16, RaceName.RUBBER_BURN, TruckCategory.ProStreet, "RUBBER BURN", string.Empty, 3800, 7400, 1400, false, 1460, 19, 875, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(17, RaceName.SPARK, TruckCategory.ProStreet, "SPARK", string.Empty, 4000, 7650, 1200, false, 1458, 10, 885, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(18, RaceName.COMEBACK_KID, TruckCategory.ProDiesel, "COMBACK KID", string.Empty, 4500, 10000, 1200, false, 1455, 6, 900, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(19, RaceName.FROSTY_2, TruckCategory.ProDiesel, "FROSTY", string.Empty, 4500, 10000, 1250, false, 1452, 11, 950, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(20, RaceName.THRILLER_2, TruckCategory.ProDiesel, "THRILLER", string.Empty, 4500, 10000, 1550, false, 1450, 19, 1000, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(21, RaceName.MAVERICK_2, TruckCategory.ProDiesel, "MAVERICK", string.Empty, 4600, 10200, 1750, false, 1440, 2, 1025, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(22, RaceName.T_BONE, TruckCategory.ProDiesel, "T_BONE", string.Empty, 4700, 10400, 1900, false, 1435, 14, 1050, PaltformsMat.sand));
        _raceDesc.Add(new RaceDescription(23, RaceName.XELERATE, TruckCategory.ProDiesel, "XELERATE", string.Empty, 4800, 10600, 1575, false, 1430, 13, 1060, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(24, RaceName.RUBBERBURN_2, TruckCategory.ProDiesel, "RUBBER BURN", string.Empty, 4800, 10700, 1950, false, 1425, 12, 1070, PaltformsMat.snow));
        _raceDesc.Add(new RaceDescription(25, RaceName.SPARK_2, TruckCategory.ProDiesel, "SPARK", string.Empty, 4850, 10750, 1250, false, 1420, 20, 1080, PaltformsMat.grass));
        _raceDesc.Add(new RaceDescription(26, RaceName.BANDIT, TruckCategory.ProDiesel, "BANDIT", string.Empty, 4900, 10900, 1750, false, 1415, 5, 1090, PaltformsMat.sand));


    }
    /// <summary>
    /// Zero-based: 0 to 25 are valid, and any other value makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public RaceDescription GetRaceDetails(int num)
    {
        return _raceDesc[num];
    }

    /// <summary>
    /// One-based: getCareerDetails(1) returns list entry 0 (career ID 1), while 0 or 17 throws
    /// ArgumentOutOfRangeException; Completed shows saved progress only after GetCareerResult has
    /// refilled CareerData.
    /// </summary>
    public CareerDesciption getCareerDetails(int num)
    {
        return CareerData._careerdata[num - 1];
    }

    void SetWheelDetails()
    {
        // Wheel 1, BEAST, costs 0 and is the one SetDataOfEachTruck marks owned on every truck.
        _wheelinventory = new List<WheelInventory>();
        _wheelinventory.Add(new WheelInventory("BEAST", 1, 0));
        _wheelinventory.Add(new WheelInventory("BAUSS", 2, 1000));
        _wheelinventory.Add(new WheelInventory("BAUSS YELLOW", 3, 1030));
        _wheelinventory.Add(new WheelInventory("DRIFT FP", 4, 1050));
        _wheelinventory.Add(new WheelInventory("EVADE FP", 5, 1080));
        _wheelinventory.Add(new WheelInventory("FALLOUT FP", 6, 1100));
        _wheelinventory.Add(new WheelInventory("HAVOC FP", 7, 1140));
        _wheelinventory.Add(new WheelInventory("NIGHTMARE FP", 8, 1170));
        _wheelinventory.Add(new WheelInventory("ZULU SF", 9, 1200));
    }
    /// <summary>
    /// Replaces every truck's wheel list, so calling it after purchases would drop them; in this
    /// file it runs only during first-run seeding.
    /// </summary>
    public void SetDataOfEachTruck()
    {
        foreach (TruckInventory _ti in Truck_data._data)
        {
            // Each truck gets its own copies of the wheels, so marking a wheel bought or selected
            // on one truck leaves the others as they are.
            _ti.wheelInventoryinfo = _wheelinventory.Select(w => new WheelInventory(w.Name, w.WheelID, w.Price)).ToList();
            foreach (WheelInventory tw in _ti.wheelInventoryinfo)
            {
                // Only wheel ID 1 starts bought and selected; every other copy keeps whatever
                // state its constructor gives it.
                if (tw._wheelid == 1)
                {
                    tw._isbuy = true;
                    tw._isselected = true;
                }
            }
        }
        Debug.Log("works");
    }
    /// <summary>
    /// Every truck whose ID matches is updated, and an unknown ID changes nothing, but Save_Data
    /// still runs and also writes coins and XP.
    /// </summary>
    public void Data_Set(int TruckId, int _Engine, int _Turbo, int _DriveTrain, int _Suspension, int _Control)
    {
        foreach (TruckInventory _t in Truck_data._data)
        {
            if (_t._TruckId == TruckId)
            {
                _t._Engine = _Engine;
                _t._Turbo = _Turbo;
                _t._DriveTrain = _DriveTrain;
                _t._Suspension = _Suspension;
                _t._Control = _Control;
            }
        }
        Save_Data();
    }

    /// <summary>
    /// Same match-and-save pattern as Data_Set, writing the highest_ fields instead of the current
    /// levels.
    /// </summary>
    public void Highest_Data_set(int TruckId, int high_Eng, int high_Tur, int high_Drive, int high_Susp, int high_Cont)
    {
        foreach (TruckInventory _t in Truck_data._data)
        {
            if (_t._TruckId == TruckId)
            {
                _t.highest_Control = high_Cont;
                _t.highest_DriveTrain = high_Drive;
                _t.highest_Suspension = high_Susp;
                _t.highest_Engine = high_Eng;
                _t.highest_Turbo = high_Tur;
            }
        }
        Save_Data();
    }

    public void UpgradeXP()
    {
        // Adds 10 per call, so three calls starting from 40 give 70; Save_Data stores it at once,
        // along with trucks and coins.
        PlayerXP = PlayerXP + 10;
        Save_Data();
    }

    /// <summary>
    /// These totals live only in PlayerPrefs; GetInt gives 0 for a missing key, so a first call
    /// with races 1 and Distance 350 stores 1 and 350, and later calls add to them.
    /// </summary>
    public void SaveMileStones(int races, int Distance)
    {
        PlayerPrefs.SetInt(RaceComplete, PlayerPrefs.GetInt(RaceComplete) + races);
        PlayerPrefs.SetInt(MilesDriven, PlayerPrefs.GetInt(MilesDriven) + Distance);
        PlayerPrefs.Save();
    }
    public void UnlockCareer(int LevelId)
    {

        // Reloading first keeps flags saved in earlier runs, since the Start defaults in
        // CareerData have every career uncompleted and SaveCareer writes the whole list.
        CareerData._careerdata = GetCareerResult();
        foreach (CareerDesciption career in CareerData._careerdata)
        {
            // CarrerID is one-based, so LevelId 6 marks the first CLUB event; when nothing
            // matches, the reloaded data is saved back unchanged.
            if (career.CarrerID == LevelId)
            {
                career.Completed = true;
            }

        }

        SaveCareer();
    }
    public void UnlockRaces(int LevelId)
    {
        // Compares RaceID with LevelId as given, so this expects the one-based race ID, unlike
        // VictoryComplete, which adds one to a zero-based index.
        Result_Data._resultdata = GetResult();

        foreach (RaceResult _raceResult in Result_Data._resultdata)
        {
            if (_raceResult.RaceID == LevelId)
            {
                _raceResult._iscomplete = true;
            }
        }

        SaveResult();
    }

    public void VictoryComplete(int LevelId)
    {
        Result_Data._resultdata = GetResult();
        Debug.Log(LevelId + "RaceResult");
        foreach (RaceResult _raceResult in Result_Data._resultdata)
        {
            // LevelId is the zero-based race index (GameManager.LevelID) and race IDs start at 1,
            // so matching LevelId + 1 marks the race just won.
            if (_raceResult._raceid == LevelId+1)
            {
                _raceResult._iscomplete = true;
            }
        }

        SaveResult();
    }

    public void CareerComplete(int CareerId)
    {
        // Same reload, mark and save steps as UnlockCareer, matching CarrerID against CareerId.
        CareerData._careerdata = GetCareerResult();
        Debug.Log( CareerData._careerdata);
        foreach (CareerDesciption career in CareerData._careerdata)
        {
            if (career.CarrerID == CareerId)
            {
                career.Completed = true;
            }

        }

        SaveCareer();
    }
    public void SaveCareer()
    {
        // The key always holds the full career list, so one save replaces every entry, not just
        // the changed one.
        string JsonData = JsonUtility.ToJson(CareerData);
        PlayerPrefs.SetString(CareerResultPlayerPref, JsonData);
        PlayerPrefs.Save();
    }
    public void SaveResult()
    {
        string JsonData = JsonUtility.ToJson(Result_Data);
        PlayerPrefs.SetString(RaceDataPlayerpref, JsonData);
        PlayerPrefs.Save();
    }
    public void Save_Data()
    {
        // Trucks, coins and XP are always written together, so coin or XP changes made elsewhere
        // persist only when some call reaches this method.
        string JsonData = JsonUtility.ToJson(Truck_data);
        PlayerPrefs.SetString(TruckPlayerPrefs, JsonData);
        PlayerPrefs.SetInt(SavedCoins, PlayerCoins);
        PlayerPrefs.SetInt(SavedPlayerXp, PlayerXP);
        PlayerPrefs.Save();


    }

    public int ReturnXP()
    {
        // Reads the saved value, which can differ from PlayerXP if the field was changed without
        // Save_Data; after UpgradeXP the two agree.
        return PlayerPrefs.GetInt(SavedPlayerXp);
    }

    public List<CareerDesciption> GetCareerResult()
    {
        if (PlayerPrefs.HasKey(CareerResultPlayerPref))
        {

            string CareerData_data = PlayerPrefs.GetString(CareerResultPlayerPref);

            // Fields present in the JSON replace those of the existing CareerData object, so
            // callers that assign the returned copy back get a new list holding these same
            // objects.
            JsonUtility.FromJsonOverwrite(CareerData_data, CareerData);


            return CareerData._careerdata.ToList();
        }


        else
        {
            // With no key yet, the current in-memory careers, normally the Start defaults, are
            // saved so later loads find them.
            SaveCareer();
            return CareerData._careerdata.ToList();
        }
    }
    public List<RaceResult> GetResult()
    {
        if (PlayerPrefs.HasKey(RaceDataPlayerpref))
        {

            string Race_data = PlayerPrefs.GetString(RaceDataPlayerpref);

            // Overwrites Result_Data in place with the saved results; the ToList copy below holds
            // the same RaceResult objects.
            JsonUtility.FromJsonOverwrite(Race_data, Result_Data);


            return Result_Data._resultdata.ToList();
        }


        else
        {
            // With no key yet, the current results are saved first, so GetResult always leaves the
            // key in place.
            SaveResult();
            return Result_Data._resultdata.ToList();
        }
    }
    public List<TruckInventory> Get_Data()
    {
        if (PlayerPrefs.HasKey(TruckPlayerPrefs))
        {
            // Coins load only in this branch; with no truck key they keep their in-memory value,
            // which Save_Data below then stores.
            PlayerCoins = PlayerPrefs.GetInt(SavedCoins);
            string TruckData_data = PlayerPrefs.GetString(TruckPlayerPrefs);
            JsonUtility.FromJsonOverwrite(TruckData_data, Truck_data);
            return Truck_data._data.ToList();
        }


        else
        {
            Save_Data();


            return Truck_data._data.ToList();
        }
    }


}
