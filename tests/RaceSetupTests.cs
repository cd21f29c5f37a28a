/*
 * Opens races of each mode and checks how the race scene is built before and as driving starts.
 * The checks cover rival choice and top speed, background and skybox, the countdown, the
 * alternating track, the truck body, wheels and muffler taken from saved data, and wheel handling
 * from upgrade levels. The helpers pick shown objects by numbered name. StartAtLevel5 saves player
 * XP and restarts so the level comes from saved prefs; at that level quick and daily rivals differ
 * in top speed, 700 against 800.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceSetupTests : GameTest
{
    static GamePlayController Game => GamePlayController.Instance;
    static CarController Rival => Game.AICar.GetComponent<CarController>();

    // A second start at level 5 (rival top speed 800 by level).
    static void StartAtLevel5()
    {
        Start();
        BuyTruck();
        // Flushed before the second Start so the restarted game reads the new XP from prefs.
        PlayerPrefs.SetInt("PlayerXP", 500);
        PlayerPrefs.Save();
        Start();
    }

    static string[] ShownNamed(string prefix, int count)
    {
        // Checks prefix1 through prefix count in order; with only body 6 active,
        // ShownNamed("RivalBody", 20) returns just RivalBody6.
        return Enumerable.Range(1, count).Select(i => prefix + i).Where(Shown).ToArray();
    }

    [Fact]
    public void StoryRaceShowsItsRivalAndPlaceThenCountsDownToDriving()
    {
        Start();
        BuyTruck();
        OpenRace("story");
        Assert.Equal("MATRIX", Text("RivalName"));
        Assert.Equal(new[] { "RivalBody6" }, ShownNamed("RivalBody", 20));
        Assert.True(Shown("BackgroundSand") && !Shown("BackgroundGrass") && !Shown("BackgroundSnow"));
        Assert.Equal("Skybox2", RenderSettings.skybox.name);
        Assert.Equal("TruckBody1", Game.TruckBodyContainer.transform.GetChild(0).name);
        var seen = new List<string>();
        // Samples the countdown each step and records a value only when it differs from the last,
        // so each word is kept once; it stops when the countdown is hidden.
        Until(() =>
        {
            if (!Shown("Countdown"))
            {
                return true;
            }
            if (seen.LastOrDefault() != Text("Countdown"))
            {
                seen.Add(Text("Countdown"));
            }
            return false;
        });
        Assert.Equal(new[] { "Ready", "Set", "GO!" }, seen);
        Drive(2);
        Assert.True(Game.VehicleRoot.transform.position.x > 10);
    }

    [Fact]
    public void CountdownReleasesBothTrucksOnlyAfterGo()
    {
        Start();
        BuyTruck();
        OpenRace("quick");
        // Each countdown step comes about 1.5 s after the last: Set at 1.7 s, GO! at 3.2 s, hidden
        // at 4.7 s, compared to one decimal place.
        float ready = Time.time;
        // Throttle is held from the start, so the zero positions below show neither truck moves
        // before the countdown is gone.
        Tap("Accelerate", 0);
        Until(() => Text("Countdown") == "Set");
        Assert.Equal(1.7, Time.time - ready, 1);
        Until(() => Text("Countdown") == "GO!");
        Assert.Equal(3.2, Time.time - ready, 1);
        Until(() => !Shown("Countdown"));
        Assert.Equal(4.7, Time.time - ready, 1);
        Assert.Equal(0, Game.VehicleRoot.transform.position.x);
        Assert.Equal(0, Game.AICar.transform.position.x);
        UnityHost.Run(0.5f);
        Assert.True(Game.VehicleRoot.transform.position.x > 0);
        Assert.True(Game.AICar.transform.position.x > 0);
    }

    [Fact]
    public void QuickRaceTakesARandomRivalAndTheRaceTopSpeedOverTheLevelOne()
    {
        StartAtLevel5();
        OpenRace("quick");
        // Exactly one of the first 19 bodies is active, and a quick race keeps the rival panel
        // hidden.
        Assert.Single(ShownNamed("RivalBody", 19));
        Assert.False(Shown("RivalPanel"));
        Assert.Equal(700, Rival.m_Topspeed);
        Until(() => Game.CanDrive);
        Assert.Equal(1510, Game.AICar.GetComponent<Rigidbody>().mass);
    }

    [Fact]
    public void DailyRaceTakesANamedRivalWithItsMassTheLevelTopSpeedAndGoal1200()
    {
        StartAtLevel5();
        OpenRace("daily");
        string name = Text("RivalName");
        Assert.Single(ShownNamed("RivalBody", 19));
        Assert.Equal(800, Rival.m_Topspeed);
        Assert.Equal(1200, Game.GOAL);
        Until(() => Game.CanDrive);
        float mass = Game.AICar.GetComponent<Rigidbody>().mass;
        // The shown name must match an entry among the first 149 rival table slots whose mass plus
        // 10 equals the rigidbody mass, so name and mass come from the same pick.
        Assert.Contains(Enumerable.Range(0, 149), i => Game.AIPlayername[i] == name && Game.AIPlayerMass[i] + 10 == mass);
    }

    [Fact]
    public void CareerRaceRunsToTheCareerGoalWithARookieRivalAndTheGhost()
    {
        Start();
        BuyTruck();
        OpenRace("career");
        Assert.Equal(1250, Game.GOAL);
        Assert.Equal(1250, GUIController.Instance.MiniMap.maxValue);
        // One body among the first five and one among all twenty means the chosen body is one of
        // bodies 1 to 5.
        Assert.Single(ShownNamed("RivalBody", 5));
        Assert.Single(ShownNamed("RivalBody", 20));
        Transform ghost = Get<planeFollower>().transform;
        float x = ghost.position.x;
        // Moving more than 40 units along x in ten seconds shows the ghost advances by itself.
        UnityHost.Run(10);
        Assert.True(ghost.position.x > x + 40);
    }

    [Fact]
    public void TrackAlternatesFromRaceToRace()
    {
        Start();
        BuyTruck();
        OpenRace("quick");
        Assert.True(Shown("Track2") && !Shown("Track1"));
        // trackNum flips between 1 and 0 on each race, and the shown track flips with it.
        Assert.Equal(1, PlayerPrefs.GetInt("trackNum"));
        Tap("Exit");
        OpenRace("quick");
        Assert.True(Shown("Track1") && !Shown("Track2"));
        Assert.Equal(0, PlayerPrefs.GetInt("trackNum"));
    }

    [Fact]
    public void SelectedTruckBodyAndWheelAreBuiltOnThePlayerTruck()
    {
        Start();
        BuyTruck(3);
        // Set in the saved data: the shop's wheel purchase loses the selection (TruckShop.BuyWheels).
        DataController data = DataController.Instance;
        // The saved list is loaded into the live data before editing and then written back, so the
        // race scene reads the new wheel selection.
        data.Truck_data._data = data.Get_Data();
        // Marks wheel 2 selected and every other wheel unselected on the third truck.
        data.Truck_data._data[2].wheelInventoryinfo.ForEach(w => w._isselected = w.WheelID == 2);
        data.Save_Data();
        OpenRace("quick");
        Transform body = Game.TruckBodyContainer.transform;
        Assert.Equal(1, body.childCount);
        Assert.Equal("TruckBody3", body.GetChild(0).name);
        Assert.True(body.GetChild(0).gameObject.activeSelf);
        for (int i = 0; i < 4; i++)
        {
            Transform root = Game.WheelsRoots[i].transform;
            Assert.Equal("WheelModel2", root.GetChild(0).name);
            Assert.True(root.GetChild(0).gameObject.activeSelf);
        }
        Assert.Equal(new[] { "Muffler1" }, new[] { "Muffler0", "Muffler1", "Muffler2" }.Where(Shown));
    }

    [Fact]
    public void HandlingFollowsTheTruckLevels()
    {
        Start();
        BuyTruck();
        Taps("Garage", "DriveTrain", "Upgrade", "Control", "Upgrade", "Upgrade", "GarageBack");
        OpenRace("quick");
        // One DriveTrain upgrade and two Control upgrades give each wheel an extremum slip of 0.76
        // and a spring of 45600.
        foreach (WheelCollider wheel in Game._WC)
        {
            Assert.Equal(0.76f, wheel.forwardFriction.extremumSlip, 3);
            Assert.Equal(45600, wheel.suspensionSpring.spring);
        }
    }
}
