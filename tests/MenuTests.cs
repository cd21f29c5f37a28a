/*
 * Drives the menus through the harness and checks both what the player sees and what is saved: the
 * intro's loading text, seeding data on a first start and keeping it on a second, buying and
 * choosing trucks and wheels, level rewards from saved XP, menu slides and the back key, sound and
 * music questions, points packs and reset. Tests act only through taps on shown buttons, the
 * Escape key and PlayerPrefs. RestartWithSaved writes a value and starts again, so a test can set
 * coins or XP without earning them. The coin checks all start from 45000.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The message each truck-needing menu shows while no truck is owned; checked for Races, Garage
    /// and after a refused buy.
    /// </summary>
    const string BuyFirst = "Please go to shop and purchase a Truck";

    /// <summary>
    /// Single throws if the data has no truck of that id or more than one, so a lost or doubled
    /// record fails here.
    /// </summary>
    static TruckInventory Truck(int id) => DataController.Instance.Get_Data().Single(t => t._TruckId == id);

    static WheelInventory Wheel(int truck, int wheel) => Truck(truck).wheelInventoryinfo.Single(w => w.WheelID == wheel);

    /// <summary>
    /// The x of the anchored position, which the slide test uses to see where a menu panel sits.
    /// </summary>
    static float X(string name) => UnityHost.Find(name).GetComponent<RectTransform>().anchoredPosition.x;

    static void BackKey()
    {
        // GetKeyDown is true only in the frame after the press, so the 0.5 s run both delivers the
        // key and lets the menu settle.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Run(0.5f);
    }

    // Saves a value as the game would have saved it, then starts the game again.
    static void RestartWithSaved(string key, int value)
    {
        // Saving before Start means the restarted game reads this value as if it had saved it
        // itself.
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Start();
    }

    // ---- Intro.

    [Fact]
    public void IntroShowsTheLoadingPercentThenOpensTheMenu()
    {
        // The steps of Start without its 5 s run, so the intro can be watched frame by frame.
        UnityHost.Reset();
        GameScenes.Register();
        UnityHost.LoadFirstScene();
        var shown = new List<string>();
        for (int frame = 0; frame < 500 && !Shown("MainMenu"); frame++)
        {
            UnityHost.Frame();
            if (Shown("Intro") && Text("LoadingText") != "")
            {
                shown.Add(Text("LoadingText"));
            }
        }
        Assert.Contains("Loading... 50%", shown);
        // Each reading must have two digits, so a 0-9% or 100% text while the intro shows fails
        // the test; 50% must appear at least once.
        Assert.All(shown, t => Assert.Matches(@"^Loading\.\.\. \d\d%$", t));
        Assert.False(Shown("Intro"));
        Assert.Equal("MAIN MENU", Text("MenuName"));
    }

    // ---- First start seeds; a second start keeps what was saved.

    [Fact]
    public void FirstStartSeedsTheGameDataAndSavesIt()
    {
        Start();
        List<TruckInventory> saved = DataController.Instance.Get_Data();
        // Trucks 1 to 20 in order, none bought, each with wheels 1 to 9 of which only wheel 1 is
        // bought and selected.
        Assert.Equal(Enumerable.Range(1, 20), saved.Select(t => t._TruckId));
        Assert.All(saved, t =>
        {
            Assert.False(t._isbuy);
            Assert.Equal(Enumerable.Range(1, 9), t.wheelInventoryinfo.Select(w => w.WheelID));
            Assert.Equal(new[] { 1 }, t.wheelInventoryinfo.Where(w => w._isbuy).Select(w => w.WheelID));
            Assert.Equal(new[] { 1 }, t.wheelInventoryinfo.Where(w => w._isselected).Select(w => w.WheelID));
        });
        Assert.Equal(26, DataController.Instance.GetResult().Count);
        Assert.Equal(16, DataController.Instance.GetCareerResult().Count);
        Assert.Equal(45000, PlayerPrefs.GetInt(DataController.SavedCoins));
        Assert.Equal("45000", Text("Coins"));
    }

    [Fact]
    public void ASecondStartKeepsWhatWasSavedAndSeedsNothingAgain()
    {
        Start();
        BuyTruck(1);
        // A plain restart: what the first run saved must survive, and the counts of 20 trucks and
        // 26 results show nothing was seeded twice.
        Start();
        // 45000 at start minus 25000 for truck 1 leaves 20000.
        Assert.Equal("20000", Text("Coins"));
        Assert.Equal("US Diesel Parts", Text("HeaderTruckName"));
        Assert.Equal(20, DataController.Instance.Get_Data().Count);
        Assert.True(Truck(1)._isbuy && Truck(1)._isselected);
        Assert.Equal(26, DataController.Instance.GetResult().Count);
        Tap("Races");
        Assert.True(Shown("RacesContainer"));
    }

    // ---- Truck preview.

    [Fact]
    public void TruckPreviewShowsNameStatsPriceAndBuy()
    {
        Start();
        Taps("Shop", "Trucks", "Truck2");
        Assert.Equal("KT PERFORMANCE", Text("TruckName"));
        // Truck 2 costs 26250; ChoosingAnOwnedTruckIsFree works from that price.
        Assert.Equal("26250", Text("Price"));
        Assert.Equal(0.2f, UnityHost.Find("Turbo").GetComponent<Slider>().value, 3);
        Assert.True(Shown("TruckBody2"));
        Assert.False(Shown("TruckBody1"));
        Assert.True(Shown("BuyTruck"));
        Assert.False(Shown("SelectTruck"));
        Assert.False(Shown("TruckSelected"));
    }

    // ---- Buying a truck.

    [Fact]
    public void BuyingATruckTakesItsCostAndSelectsIt()
    {
        Start();
        Taps("Shop", "Trucks", "Truck1", "BuyTruck");
        Assert.Equal("20000", Text("Coins"));
        Assert.True(Shown("TruckSelected"));
        Assert.False(Shown("BuyTruck"));
        Assert.True(Truck(1)._isbuy && Truck(1)._isselected);
        Tap("ThirdBack");
        Assert.Equal("US Diesel Parts", Text("HeaderTruckName"));
    }

    [Fact]
    public void TooFewCoinsForATruckBuyNothingAndKeepTheMenusClosed()
    {
        Start();
        // Truck 15 costs more than the 45000 start, so the buy is refused.
        Taps("Shop", "Trucks", "Truck15", "BuyTruck");
        Assert.Equal("You dont have enough coins to buy this truck", Text("Msg"));
        Assert.Equal(45000, Coins);
        Assert.False(Truck(15)._isbuy);
        // With the refusal no truck is owned, so Races still shows the buy-first message instead
        // of opening.
        Taps("Ok", "ThirdBack", "ShopBack", "Races");
        Assert.Equal(BuyFirst, Text("Msg"));
    }

    [Fact]
    public void ARefusedTruckLeavesTheOwnedOneSelected()
    {
        Start();
        BuyTruck(1);
        Taps("Shop", "Trucks", "Truck15", "BuyTruck");
        Assert.Equal("You dont have enough coins to buy this truck", Text("Msg"));
        // Reads the data list directly to check that the refused buy did not take the selection
        // off truck 1.
        Assert.True(DataController.Instance.Truck_data._data.Single(t => t._TruckId == 1)._isselected);
    }

    [Fact]
    public void ChoosingAnOwnedTruckIsFree()
    {
        Start();
        BuyTruck(1);
        // Coins set to 30000; truck 2 at 26250 leaves 3750, and going back to truck 1 must leave
        // it at 3750.
        RestartWithSaved(DataController.SavedCoins, 30000);
        BuyTruck(2);
        Assert.Equal(3750, Coins);
        Taps("Shop", "Trucks", "Truck1");
        Assert.True(Shown("SelectTruck"));
        Tap("SelectTruck");
        Assert.True(Shown("TruckSelected"));
        Assert.Equal(3750, Coins);
        Assert.True(Truck(1)._isselected);
        Assert.False(Truck(2)._isselected);
        Assert.True(Truck(2)._isbuy);
    }

    // ---- No truck yet.

    [Fact]
    public void WithoutATruckTheRacesMenuSendsThePlayerToTheTruckShop()
    {
        Start();
        Tap("Races");
        Assert.Equal(BuyFirst, Text("Msg"));
        Assert.False(Shown("Race1"));
        Tap("Yes");
        Assert.Equal("SHOP", Text("MenuName"));
        Assert.True(Shown("TrucksContainer"));
        Assert.True(Shown("Truck1"));
    }

    [Fact]
    public void TheFirstPurchaseOpensTheOtherMenus()
    {
        Start();
        Tap("Garage");
        Assert.Equal(BuyFirst, Text("Msg"));
        Tap("No");
        BuyTruck(1);
        foreach (string menu in new[] { "Races", "Career", "Garage" })
        {
            Tap(menu);
            Assert.False(Shown("MessageBox"));
            Assert.True(Shown(menu + "Container"));
            BackKey();
        }
    }

    // ---- Wheels.

    [Fact]
    public void BuyingAWheelTakesItsPriceAndSelectsItOnTheSelectedTruck()
    {
        Start();
        BuyTruck(1);
        Taps("Shop", "Wheels", "Wheel3");
        Assert.Equal("BAUSS YELLOW", Text("WheelName"));
        // 20000 after truck 1 minus 1030 for this wheel gives the 18970 checked next.
        Assert.Equal("1030", Text("WheelPrice"));
        Assert.True(Shown("BuyWheel"));
        Tap("BuyWheel");
        Assert.Equal("18970", Text("Coins"));
        Assert.True(Shown("WheelSelected"));
        Assert.True(Wheel(1, 3)._isbuy && Wheel(1, 3)._isselected);
        Assert.False(Wheel(1, 1)._isselected);
        // Wheels are kept per truck: the same wheel on truck 2 stays unbought.
        Assert.False(Wheel(2, 3)._isbuy);
    }

    [Fact]
    public void ChoosingAnOwnedWheelIsFree()
    {
        Start();
        BuyTruck(1);
        Taps("Shop", "Wheels", "Wheel3", "BuyWheel", "Wheel1");
        Assert.True(Shown("SelectWheel"));
        Tap("SelectWheel");
        Assert.True(Shown("WheelSelected"));
        Assert.Equal(18970, Coins);
        Assert.True(Wheel(1, 1)._isselected);
        Assert.False(Wheel(1, 3)._isselected);
    }

    [Fact]
    public void TooFewCoinsForAWheelBuyNothing()
    {
        Start();
        BuyTruck(1);
        // 500 coins is under wheel 9's price, so the buy is refused and wheel 1 stays selected.
        RestartWithSaved(DataController.SavedCoins, 500);
        Taps("Shop", "Wheels", "Wheel9", "BuyWheel");
        Assert.Equal("You dont have enough coins to buy this wheel", Text("Msg"));
        Assert.Equal(500, Coins);
        Assert.False(Wheel(1, 9)._isbuy);
        Assert.True(Wheel(1, 1)._isselected);
    }

    // ---- Level and rewards.

    static void WinQuickRaceFromSavedXP(int xp)
    {
        Start();
        BuyTruck(1);
        // XP is set through prefs and the game restarted, so the race win is the only XP gained in
        // the test.
        RestartWithSaved(DataController.SavedPlayerXp, xp);
        EnterRace(1);
        Drive(60);
        Assert.Equal("You Win", Text("Result"));
        Tap("Continue");
    }

    [Fact]
    public void AWonRaceThatReachesLevelOnePays1000()
    {
        WinQuickRaceFromSavedXP(90);
        Assert.Equal("01", Text("Level"));
        Assert.Equal(100, PlayerPrefs.GetInt(DataController.SavedPlayerXp));
        // The win takes 90 XP to 100, level 01; 20600 is what the tests expect after the win with
        // no level reward, plus 1000 for reaching level 01.
        Assert.Equal(20600 + 1000, Coins);
        Assert.Contains("leveled up to 01", Text("Msg"));
    }

    /// <summary>
    /// Each row saves XP 10 short of a hundred, so the win lands exactly on that level; level 02
    /// pays no coins but is expected to buy truck 12 without selecting it.
    /// </summary>
    [Theory]
    [InlineData(190, "02", 0)]
    [InlineData(390, "04", 1250)]
    [InlineData(1990, "20", 1500)]
    public void LevelUpRewardsFollowTheLevel(int savedXp, string level, int reward)
    {
        WinQuickRaceFromSavedXP(savedXp);
        Assert.Equal(level, Text("Level"));
        Assert.Equal(20600 + reward, Coins);
        Assert.Contains("leveled up to " + level, Text("Msg"));
        Assert.Equal(level == "02", Truck(12)._isbuy);
        Assert.False(Truck(12)._isselected);
    }

    [Fact]
    public void LevelIsWholeHundredsOfXPAndTheBarFillsToTheRest()
    {
        Start();
        BuyTruck(1);
        RestartWithSaved(DataController.SavedPlayerXp, 250);
        // 250 XP reads as level 02 with the bar about half full, 50 of the 100 toward the next
        // level; a restart alone pays no reward and shows no message.
        Assert.Equal("02", Text("Level"));
        Assert.InRange(UnityHost.Find("XPBar").GetComponent<Image>().fillAmount, 0.5f, 0.52f);
        Assert.Equal(20000, Coins);
        Assert.False(Shown("MessageBox"));
    }

    // ---- Slides, back key, quit.

    [Fact]
    public void MenusSlideAndTheBackKeyStepsBackOneLevelThenAsksToQuit()
    {
        Start();
        Tap("Races");
        Assert.Equal(BuyFirst, Text("Msg"));
        Tap("No");
        BackKey();
        Assert.Equal("Are you sure you want to quit?", Text("Msg"));
        Tap("No");
        Taps("Shop", "Trucks");
        // With the third-level panel open the main menu sits 125 to the left and the third scroll
        // rect at 0; each back key returns one level.
        Assert.Equal(-125, X("MainMenu"), 0);
        Assert.Equal(0, X("ThirdScrollRect"), 0);
        BackKey();
        Assert.False(Shown("TrucksContainer"));
        Assert.True(Shown("ShopContainer"));
        Assert.Equal(0, X("SecondScrollRect"), 0);
        BackKey();
        Assert.False(Shown("ShopContainer"));
        Assert.Equal(0, X("MainMenu"), 0);
        Assert.Equal("MAIN MENU", Text("MenuName"));
        Assert.False(Shown("MessageBox"));
        BackKey();
        Assert.Equal("Are you sure you want to quit?", Text("Msg"));
        Tap("No");
        // No keeps the game running; only Yes to the quit question sets QuitRequested.
        Assert.False(UnityHost.QuitRequested);
        BackKey();
        Tap("Yes");
        Assert.True(UnityHost.QuitRequested);
    }

    // ---- Sound and music.

    [Fact]
    public void TheMusicQuestionFollowsTheSavedKeyAndYesTogglesThePlaying()
    {
        Start();
        AudioSource music = Get<SoundManager>().MusicSource;
        Assert.True(music.isPlaying);
        Taps("Settings", "Music");
        Assert.Equal("Do you want to Mute Music?", Text("Msg"));
        Tap("Yes");
        Assert.False(music.isPlaying);
        // After a restart the music is still off, so the mute is kept in the saved data.
        Start();
        music = Get<SoundManager>().MusicSource;
        Assert.False(music.isPlaying);
        Taps("Settings", "Music");
        Assert.Equal("Do you want to UnMute Music?", Text("Msg"));
        Tap("Yes");
        Assert.True(music.isPlaying);
        Assert.Equal("MenuMusic", music.clip.name);
    }

    [Fact]
    public void TheSoundQuestionFollowsTheSavedKeyAndYesTogglesTheEffects()
    {
        Start();
        Taps("Settings", "Sound");
        Assert.Equal("Do you want to Mute Sound?", Text("Msg"));
        Tap("Yes");
        Start();
        AudioSource fx = Get<SoundManager>().FxSource;
        Taps("Shop", "ShopBack");
        // With sound muted a button tap plays nothing, so the effects source has no clip yet.
        Assert.Null(fx.clip);
        Taps("Settings", "Sound");
        Assert.Equal("Do you want to UnMute Sound?", Text("Msg"));
        Taps("Yes", "Shop");
        Assert.Equal("ButtonClick", fx.clip.name);
        Assert.True(fx.isPlaying);
    }

    // ---- Points packs.

    [Fact]
    public void AnUnpaidPointsPackAddsNoCoinsAndTellsThePlayer()
    {
        Start();
        Taps("Shop", "Points", "Points1");
        // AnswerPaid is false from the GameTest constructor, so the store reports the purchase as
        // not paid.
        Assert.Equal("Are you sure you want to buy 38000 points for $0.99", Text("Msg"));
        Tap("IAPButton");
        Assert.Equal("The purchase did not go through. No coins were added", Text("Msg"));
        Assert.Equal("45000", Text("Coins"));
        Assert.Equal(45000, PlayerPrefs.GetInt(DataController.SavedCoins));
    }

    /// <summary>
    /// Every pack's price is asked, and a paid one adds exactly its points: pack 1 takes 45000 to
    /// 83000.
    /// </summary>
    [Theory]
    [InlineData(1, "38000", "$0.99")]
    [InlineData(2, "98000", "$1.99")]
    [InlineData(3, "193000", "$4.99")]
    [InlineData(4, "395000", "$9.99")]
    [InlineData(5, "1195000", "$19.99")]
    public void EachPointsPackAsksItsPriceAndAPaidOneAddsItsPoints(int pack, string points, string price)
    {
        // Set before Start so the store answers every purchase as paid.
        Stores.Store.AnswerPaid = true;
        Start();
        Taps("Shop", "Points", "Points" + pack);
        Assert.Equal("Are you sure you want to buy " + points + " points for " + price, Text("Msg"));
        Tap("IAPButton");
        Assert.False(Shown("MessageBox"));
        Assert.Equal(45000 + int.Parse(points), PlayerPrefs.GetInt(DataController.SavedCoins));
        Assert.Equal((45000 + int.Parse(points)).ToString(), Text("Coins"));
    }

    // ---- Reset.

    [Fact]
    public void ResetWipesTheSavedDataAndTheMenuStartsSeededAnew()
    {
        Start();
        BuyTruck(1);
        // Tapping Music while the reset question is up swaps in the music question, so ResetYes is
        // gone; its Yes then mutes the music.
        Taps("Settings", "Reset", "Music");
        Assert.False(Shown("ResetYes"));
        Taps("Yes", "Settings", "Reset");
        Assert.StartsWith("Are you sure you want to reset all your data?", Text("Msg"));
        Tap("ResetYes", 1);
        // Reset removes the saved keys, including the mute set above, so the music plays again and
        // coins and trucks are seeded anew.
        Assert.False(PlayerPrefs.HasKey("FirstTruckBuy"));
        Assert.False(PlayerPrefs.HasKey("MusicPP"));
        Assert.Equal("45000", Text("Coins"));
        Assert.Equal(45000, PlayerPrefs.GetInt(DataController.SavedCoins));
        Assert.All(DataController.Instance.Get_Data(), t => Assert.False(t._isbuy));
        Assert.Equal(20, DataController.Instance.Get_Data().Count);
        Assert.True(Get<SoundManager>().MusicSource.isPlaying);
        Tap("Races");
        Assert.Equal(BuyFirst, Text("Msg"));
    }
}
