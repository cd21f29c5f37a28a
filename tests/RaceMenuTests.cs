/*
 * Drives the main menu by taps and checks what each screen shows and what it changes in saved
 * state: race details and entry fees, career unlocking, the daily challenge prompt, milestone
 * totals, garage upgrades, the loading screen and the menu camera. Each test calls Start, and most
 * call BuyTruck. Several call Start a second time so the menu is rebuilt from what was saved
 * rather than from live objects. Coin checks all start from the balance left after BuyTruck,
 * 20000, so paying a 2500 entry fee or upgrade leaves 17500.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceMenuTests : GameTest
{
    /// <summary>
    /// Resolved on each use, so it finds the controller of whichever race scene is loaded at that
    /// moment.
    /// </summary>
    static GamePlayController Race => Get<GamePlayController>();

    /// <summary>
    /// A locked menu entry is a button that is not interactable, so lock state is read straight
    /// from its Button component.
    /// </summary>
    static bool Unlocked(string name) => UnityHost.Find(name).GetComponent<Button>().interactable;

    /// <summary>
    /// Deducts the difference so that exactly coins remain; from 20000, LeaveCoins(2499) deducts
    /// 17501, which lets the fee and upgrade edges be tried one coin short and at exact cover.
    /// </summary>
    static void LeaveCoins(int coins) => ShopInventory.Instance.DeductAmount(Coins - coins);

    [Fact]
    public void AStoryRaceShowsItsDetailsAndYesPaysTheEntryFeeAndLoadsIt()
    {
        Start();
        BuyTruck();
        Taps("Races", "Race2");
        Assert.Equal(new[] { "MATRIX", "Entry Fee: 2500", "Payout: 5500", "Goal: 1100" },
            new[] { Text("RaceName"), Text("EntryFee"), Text("RacePayout"), Text("RaceGoal") });
        Assert.False(Shown("Victory"));
        Tap("PlayRace");
        Assert.StartsWith("The entry fee for  this race is 2500 Coins", Text("Msg"));
        // The 3 lets time pass after the tap so the race scene is loaded before its goal and rival
        // are read.
        Tap("RaceYes", 3);
        // 20000 less the 2500 entry fee.
        Assert.Equal(17500, Coins);
        Assert.Equal(1100, Race.GOAL);
        Assert.Equal("MATRIX", Text("RivalName"));
    }

    [Fact]
    public void TheVictoryMarkShowsOnRacesSavedAsWon()
    {
        Start();
        BuyTruck();
        // VictoryComplete(1) is drawn as the mark on Race2, not Race3, and only after the second
        // Start rebuilds the list from saved results.
        DataController.Instance.VictoryComplete(1);
        Start();
        Taps("Races", "Race3");
        Assert.False(Shown("Victory"));
        Tap("Race2");
        Assert.True(Shown("Victory"));
    }

    [Theory]
    [InlineData(2499, false)]
    [InlineData(2500, true)]
    public void TheEntryFeeIsTakenOnlyWhenTheCoinsCoverIt(int coins, bool enters)
    {
        Start();
        BuyTruck();
        LeaveCoins(coins);
        Taps("Races", "Race2", "PlayRace");
        Tap("RaceYes", 3);
        Assert.Equal(enters, Shown("GamePlay"));
        // With 2499 the fee is refused and the balance stays 2499; with 2500 it drops to 0 and the
        // race opens.
        Assert.Equal(enters ? 0 : coins, Coins);
        if (!enters)
        {
            Assert.Equal("You dont have enough coins to enter this race", Text("Msg"));
            Assert.False(Shown("LoadingScreen"));
        }
    }

    [Fact]
    public void TheFirstCareerIsOpenAndItsRaceStartsWithItsGoal()
    {
        Start();
        BuyTruck();
        Tap("Career");
        // At a fresh start Career2 reports a non-interactable button while Career1 can be opened.
        Assert.False(Unlocked("Career2"));
        Tap("Career1");
        Assert.Equal(new[] { "ROOKIE", "Goal: 1250", "Award: 5000" },
            new[] { Text("CareerName"), Text("CareerGoal"), Text("CareerAward") });
        Tap("CareerRace", 3);
        Assert.Equal(GameCategory.Career, Get<GameManager>().gameType);
        Assert.Equal(1250, Race.GOAL);
    }

    [Fact]
    public void TheCareerMapFollowsTheSavedResultsAtTheNextStart()
    {
        Start();
        BuyTruck();
        // Saved career numbers 5 and 16 take effect at the next Start: Career6 opens and Tick5
        // shows, while Career5 itself stays locked and Tick4 stays hidden.
        DataController.Instance.UnlockCareer(5);
        DataController.Instance.UnlockCareer(16);
        Start();
        Tap("Career");
        Assert.True(Unlocked("Career1"));
        Assert.False(Unlocked("Career5"));
        Assert.True(Unlocked("Career6"));
        Assert.True(Shown("Tick5"));
        Assert.False(Shown("Tick4"));
        Assert.True(Unlocked("CareerFinal"));
    }

    [Fact]
    public void YesToTheDailyChallengeStartsADailyRace()
    {
        Start();
        BuyTruck();
        Taps("Races", "DailyChallenge");
        Assert.Equal("Do you want to play the daily challenge?", Text("Msg"));
        Tap("Yes", 3);
        Assert.Equal(GameCategory.Daily, Get<GameManager>().gameType);
        Assert.True(Shown("GamePlay"));
    }

    [Fact]
    public void NoToTheDailyChallengeStartsNothing()
    {
        Start();
        BuyTruck();
        Taps("Races", "DailyChallenge");
        Tap("No", 3);
        Assert.False(Shown("MessageBox"));
        Assert.False(Shown("GamePlay"));
    }

    [Fact]
    public void MilestonesShowTheSavedTotals()
    {
        Start();
        // Slots 3 and 4 are saved separately, and the miles screen shows them together as 1000 +
        // 234 = 1234.
        DataController.Instance.SaveMileStones(3, 1000);
        DataController.Instance.SaveMileStones(4, 234);
        Start();
        Taps("Milestones", "MilesDriven");
        Assert.Equal("MILES DRIVEN", Text("MileStoneTitle"));
        Assert.Equal("TOTAL MILES DRIVEN\n\n1234", Text("MileStoneTotal"));
        Tap("RacesCompleted");
        Assert.Equal("RACES COMPLETED", Text("MileStoneTitle"));
        Assert.Equal("TOTAL RACES  COMPLETED\n\n7", Text("MileStoneTotal"));
    }

    [Fact]
    public void UpgradingTheTurboRaisesItsLevelTakesItsPriceAndTheRaceUsesIt()
    {
        Start();
        BuyTruck();
        Taps("Garage", "Turbo");
        // Level 0 costs 2500 and level 1 costs 5000, so one upgrade leaves 20000 - 2500 = 17500.
        Assert.Equal("Level: 0", Text("UpgradeLevel"));
        Assert.Equal("2500", Text("Price"));
        Tap("Upgrade");
        Assert.Equal("Level: 1", Text("UpgradeLevel"));
        Assert.Equal("5000", Text("Price"));
        Assert.Equal(17500, Coins);
        // Restarting shows the level was saved and is read when the race is built, which turns on
        // the turbo sound source.
        Start();
        EnterRace(1);
        Assert.True(Race._turbosource.enabled);
    }

    [Fact]
    public void WithoutATurboLevelTheRaceKeepsTheTurboSoundOff()
    {
        Start();
        BuyTruck();
        EnterRace(1);
        Assert.False(Race._turbosource.enabled);
    }

    [Theory]
    [InlineData(2499, 0)]
    [InlineData(2500, 1)]
    public void AnUpgradeIsBoughtOnlyWhenTheCoinsCoverIt(int coins, int level)
    {
        Start();
        BuyTruck();
        LeaveCoins(coins);
        Taps("Garage", "Engine", "Upgrade");
        // 2500 is taken only when covered: 2500 coins leave 0 and engine level 1, while 2499 stays
        // 2499 at level 0 with a message box.
        Assert.Equal(coins - level * 2500, Coins);
        Assert.Equal(level, DataController.Instance.Get_Data()[0]._Engine);
        Assert.Equal(level == 0, Shown("MessageBox"));
    }

    [Fact]
    public void TheLoadingScreenFillsItsBarThenHidesTheMenuAndShowsTheRace()
    {
        Start();
        BuyTruck();
        Taps("Races", "Race1", "PlayRace");
        // A zero wait keeps the loading screen's first state readable before any frame runs.
        Tap("RaceYes", 0);
        Slider bar = UnityHost.Find("LoadingSlider").GetComponent<Slider>();
        Assert.Equal("Loading....", Text("LoadingText"));
        Assert.Equal(0, bar.value);
        bool initializing = false;
        // Steps one frame at a time, at most 200, and records whether the Initializing text ever
        // appeared partway through; the cap ends the loop if the race never shows.
        for (int frame = 0; frame < 200 && !Shown("GamePlay"); frame++)
        {
            initializing |= Shown("LoadingText") && Text("LoadingText") == "Initializing...";
            UnityHost.Frame();
        }
        Assert.True(initializing);
        // The bar ends at 0.9, not 1, by the time the race is shown.
        Assert.Equal(0.9f, bar.value);
        Assert.False(Shown("LoadingScreen"));
        Assert.False(Shown("MenuCanvas"));
        Assert.True(Shown("GamePlay"));
    }

    [Fact]
    public void TheMenuCameraMovesTowardItsPresetForTwoSecondsThenStops()
    {
        Start();
        Transform cam = UnityHost.Find("MenuCamera").transform;
        Vector3 target = UnityHost.Find("CameraPosition2").transform.position;
        float before = Vector3.Distance(cam.position, target);
        // The one second of this tap already moves the camera; 1.1 s more passes the two-second
        // mark, after which a further second leaves it unchanged.
        Tap("Garage", 1);
        float after1s = Vector3.Distance(cam.position, target);
        UnityHost.Run(1.1f);
        Vector3 stopped = cam.position;
        Assert.True(after1s < before);
        Assert.True(Vector3.Distance(stopped, target) < after1s);
        UnityHost.Run(1);
        Assert.Equal(stopped, cam.position);
    }
}
