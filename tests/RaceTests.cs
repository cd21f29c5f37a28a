/*
 * Plays races through to driving, finishing and leaving. It checks the truck's controls, the
 * rival's timed slowdown, pickups and airtime scoring, and what each result pays and saves. Race
 * opens a mode after buying a truck and waits for CanDrive, so each test starts with the truck
 * free to move. Money checks build on the 20000 balance after the purchase: the story fee leaves
 * 17500, collected coins add 100, and payouts or Continue add on top.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceTests : GameTest
{
    static GamePlayController Game => GamePlayController.Instance;
    static Transform Truck => Game.VehicleRoot.transform;
    static Rigidbody Body => Game.VehicleRoot.GetComponent<Rigidbody>();

    // A truck bought, then the race of that mode up to driving.
    static void Race(string mode)
    {
        Start();
        BuyTruck();
        OpenRace(mode);
        // The null-conditional covers the time before the race scene and its controller exist, and
        // comparing with true treats null as not ready.
        Until(() => Get<GamePlayController>()?.CanDrive == true);
    }

    static bool Posted(string entry)
    {
        // Needs the whole entry to appear in one logged line, so both the id and the progress
        // value must match.
        return UnityHost.Log.Contains("[Play Games] " + entry);
    }

    [Fact]
    public void ThrottleDrivesTheTruckAndBrakingTurnsItToReverse()
    {
        Race("quick");
        Drive(2);
        Assert.True(Truck.position.x > 10);
        // Twenty brake taps with no wait, then four seconds, turn the forward motion into a
        // negative x velocity.
        for (int i = 0; i < 20; i++)
        {
            Tap("Brake", 0);
        }
        UnityHost.Run(4);
        Assert.True(Body.velocity.x < 0);
    }

    [Fact]
    public void JumpLiftsTheTruckOnlyOnceEveryTwoSeconds()
    {
        Race("quick");
        Tap("Jump", 0.1f);
        Assert.True(Body.velocity.y > 0);
        UnityHost.Run(1.5f);
        // About 1.6 s after the first jump a new jump does nothing and the truck stays on the
        // ground; about 2.7 s after, it lifts again.
        Tap("Jump", 0.1f);
        Assert.Equal(0, Truck.position.y);
        UnityHost.Run(1);
        Tap("Jump", 0.1f);
        Assert.True(Body.velocity.y > 0);
    }

    [Fact]
    public void RespawnThrowsTheTruckUpFacingDownTheTrackWhileItsBodyBlinks()
    {
        Race("quick");
        Tap("Respawn", 0.1f);
        Assert.True(Body.velocity.y > 0);
        // Yaw is set to 90 degrees, within 0.05, facing down the track along x.
        Assert.Equal(90, Truck.localEulerAngles.y, 1);
        Until(() => !Shown("TruckBodyContainer"));
        Assert.False(Shown("TruckBodyContainer"));
        UnityHost.Run(3);
        Assert.True(Shown("TruckBodyContainer"));
    }

    [Fact]
    public void TiltTurnsTheTruckWhileHeldAndStopsOnRelease()
    {
        Race("quick");
        Tap("TiltLeft", 0.5f);
        float left = Truck.eulerAngles.x;
        // eulerAngles wraps into 0 to 360, so a left tilt of 5 to 60 degrees reads as 300 to 355.
        Assert.InRange(left, 300, 355);
        Tap("TiltOff", 0.5f);
        // Releasing holds the angle, and the right tilt then turns it more than 5 degrees back.
        Assert.Equal(left, Truck.eulerAngles.x, 1);
        Tap("TiltRight", 0.5f);
        Assert.True(Truck.eulerAngles.x > left + 5);
    }

    [Fact]
    public void RivalSlowsTo100EveryOther10Seconds()
    {
        Start();
        BuyTruck();
        Taps("Races", "Race1", "PlayRace");
        Tap("RaceYes", 0);
        Until(() => Shown("Countdown"));
        float start = Time.time;
        CarController rival = Game.AICar.GetComponent<CarController>();
        // Samples sit half a second either side of each 10 s mark after the countdown shows: 700
        // before 10 s, 100 from 10 to 20 s, 700 from 20 s, and 100 again after 30 s.
        foreach (var (at, top) in new[] { (9.5f, 700), (10.5f, 100), (19.5f, 100), (20.5f, 700), (30.5f, 100) })
        {
            Until(() => Time.time >= start + at);
            Assert.Equal(top, rival.m_Topspeed);
        }
    }

    [Fact]
    public void PickupsAddACoinFuelPointsAndABoostForTenSeconds()
    {
        Race("quick");
        Tap("Accelerate", 0);
        // By x 85 all three pickups are gone from view, with 100 coins and 500 points counted.
        Until(() => Truck.position.x > 85);
        Assert.Equal("100", Text("RaceCoins"));
        Assert.Equal("500", Text("RacePoints"));
        Assert.False(Shown("Coin") || Shown("Fuel") || Shown("SpeedBoost"));
        Turbine turbine = Game.VehicleRoot.GetComponent<CarController>().engine.turbine;
        Assert.Equal(2.5f, turbine.powerModifier);
        // Timed from this check rather than from the pickup, so the boost is still on 9.5 s later
        // and gone one second after that.
        float boosted = Time.time;
        Until(() => Time.time > boosted + 9.5f);
        Assert.Equal(2.5f, turbine.powerModifier);
        UnityHost.Run(1);
        Assert.Equal(1f, turbine.powerModifier);
    }

    [Fact]
    public void AirtimeOverTheFloorCountsAndPaysOnLanding()
    {
        Race("quick");
        Tap("Accelerate", 0);
        Until(() => Truck.position.x > 110);
        // The second jump, right after the first landing, counts afresh.
        for (int jump = 0; jump < 2; jump++)
        {
            int before = int.Parse(Text("RacePoints"));
            Tap("Respawn", 0.1f);
            string counted = "";
            // Keeps the last non-empty air points value so a later empty label does not wipe it,
            // and stops when the truck is back at height 0.
            Until(() =>
            {
                counted = Text("AirPoints").Length > 0 ? Text("AirPoints") : counted;
                return Truck.position.y == 0;
            });
            Assert.Contains(counted, new[] { "300", "400", "500" });
            // The points gained equal the airtime value shown; for example, 1200 before and 400
            // counted gives 1600.
            Assert.Equal(before + int.Parse(counted), int.Parse(Text("RacePoints")));
        }
        UnityHost.Run(1.5f);
        Assert.Equal("", Text("AirPoints"));
    }

    [Fact]
    public void WinningAStoryRaceShowsTheResultAndSavesProgress()
    {
        Race("story");
        Drive(60);
        Assert.Equal("You Win", Text("Result"));
        Assert.Equal("Coins Collected: 100", Text("CoinsCollected"));
        Assert.Equal("Payout: 5500", Text("Payout"));
        // 17500 after the fee plus 100 collected; the payout is not added yet.
        Assert.Equal(17600, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("RaceComp"));
        // The story goal is 1100, so the saved mileage falls just above it.
        Assert.InRange(PlayerPrefs.GetInt("MilesDriven"), 1100, 1200);
        Assert.True(DataController.Instance.GetResult().Single(r => r._raceid == 2)._iscomplete);
        Assert.True(Posted("achievement CggIwZ71mhYQAhAX at 100") && Posted("achievement CggIwZ71mhYQAhAA at 100"));
        Assert.False(Shown("Accelerate") || Shown("Exit"));
    }

    [Fact]
    public void IdlePlayerLosesTheQuickRaceWithPayout150AndNoMilestones()
    {
        Race("quick");
        Drive(70, false);
        Assert.Equal("You Lose", Text("Result").Trim());
        Assert.Equal("Payout: 150", Text("Payout"));
        // 20000 plus the 150 loss payout; the quick race took no fee.
        Assert.Equal(20150, Coins);
        Assert.False(PlayerPrefs.HasKey("RaceComp"));
        Assert.False(DataController.Instance.GetResult().Single(r => r._raceid == 1)._iscomplete);
    }

    [Fact]
    public void GhostReachingTheCareerGoalFirstLosesWithPayout200()
    {
        Race("career");
        // Pushing the ghost 600 units ahead makes it finish first within half a second.
        Get<planeFollower>().transform.position += Vector3.right * 600;
        UnityHost.Run(0.5f);
        Assert.Equal("You Lose", Text("Result").Trim());
        Assert.Equal("Payout: 200", Text("Payout"));
        Assert.Equal(20200, Coins);
        Tap("Continue");
        // The 200 was paid when the result showed, and Continue adds nothing more after this loss.
        Assert.Equal(20200, Coins);
    }

    [Fact]
    public void DailyWinPays700AndCountsTheWinThenContinuePays500()
    {
        Race("daily");
        Drive(60);
        Assert.Equal("You Win", Text("Result"));
        Assert.Equal("Payout: 700", Text("Payout"));
        // 20000 + 100 coins + 700 payout; Continue then adds 500, giving 21300.
        Assert.Equal(20800, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Ghost_Wins"));
        Assert.True(Posted("score 1 posted to CggIwZ71mhYQAhAb"));
        Tap("Continue");
        Assert.Equal("21300", Text("Coins"));
    }

    [Fact]
    public void ContinueAfterAStoryWinPaysItsPayoutAnd10XPAndShowsTheMenu()
    {
        Race("story");
        Drive(60);
        Tap("Continue");
        // 17600 + 5500 payout = 23100, and Continue also gives 10 XP, returns to the menu and
        // restores normal time scale.
        Assert.Equal("23100", Text("Coins"));
        Assert.Equal(10, DataController.Instance.PlayerXP);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("HUD"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ContinueAfterACareerWinPaysTheAwardAndUnlocksTheNextCareer()
    {
        Race("career");
        Drive(60);
        Assert.Equal("Payout: 5000", Text("Payout"));
        Assert.True(Posted("achievement CggIwZ71mhYQAhAQ at 100"));
        Tap("Continue");
        // 20000 + 100 coins + 5000 award.
        Assert.Equal(25100, Coins);
        Assert.True(Shown("Tick1"));
        Assert.True(Get<CareerManager>().CareerButtons[1].interactable);
    }

    [Fact]
    public void LeavingEarlyPaysNothing()
    {
        Race("story");
        Drive(5);
        Tap("Exit");
        // Only the 2500 fee was taken, and a race left early gives no coins, payout or XP.
        Assert.Equal("17500", Text("Coins"));
        Assert.Equal(0, DataController.Instance.PlayerXP);
        Assert.True(Shown("MainMenu"));
        Assert.Equal(1, Time.timeScale);
    }
}
