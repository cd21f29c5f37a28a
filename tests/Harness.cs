// Drives the game as the start does: the scenes that Example/ builds, frames, taps on shown buttons.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Stores.Store.AnswerPaid = false;
        TapJoyManager.offerWallPlacement = null;
        UnityHost.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    }

    // A start of the game (intro, then the menu) with the saved data of this test so far.
    protected static void Start()
    {
        UnityHost.Reset();
        GameScenes.Register();
        UnityHost.LoadFirstScene();
        UnityHost.Run(5);
    }

    protected static void Tap(string name, float seconds = 0.5f)
    {
        GameObject go = UnityHost.Find(name);
        Assert.True(go != null, name + " is not shown");
        Button button = go.GetComponent<Button>();
        Assert.True(button.interactable, name + " is not interactable");
        button.onClick.Invoke();
        UnityHost.Run(seconds);
    }

    protected static void Taps(params string[] names)
    {
        foreach (string name in names)
        {
            Tap(name);
        }
    }

    protected static bool Shown(string name)
    {
        return UnityHost.Find(name) != null;
    }

    // The text of the shown Text of that name.
    protected static string Text(string name)
    {
        GameObject go = UnityHost.Find(name);
        Assert.True(go != null, name + " is not shown");
        return go.GetComponent<Text>().text;
    }

    protected static T Get<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static int Coins => DataController.Instance.PlayerCoins;

    protected static void BuyTruck(int id = 1)
    {
        Taps("Shop", "Trucks", "Truck" + id, "BuyTruck", "ThirdBack", "ShopBack");
    }

    // From the main menu: the story race of that number (1 is the quick race) up to "GO!".
    protected static void EnterRace(int number)
    {
        Taps("Races", "Race" + number, "PlayRace");
        Tap("RaceYes", 8);
    }

    // Frames until done (at most 100 s of play).
    protected static void Until(Func<bool> done)
    {
        for (int i = 0; i < 5000 && !done(); i++)
        {
            UnityHost.Frame();
        }
    }

    // From the main menu, a race of that mode ("story" is MATRIX, fee 2500) until its scene loads.
    protected static void OpenRace(string mode)
    {
        switch (mode)
        {
            case "career":
                Taps("Career", "Career1", "CareerRace");
                break;
            case "daily":
                Taps("Races", "DailyChallenge", "Yes");
                break;
            default:
                Taps("Races", mode == "quick" ? "Race1" : "Race2", "PlayRace");
                Tap("RaceYes", 0);
                break;
        }
        Until(() => Shown("Countdown"));
    }

    // Drives until the result panel shows (or the time is up).
    protected static void Drive(float seconds, bool throttle = true)
    {
        if (throttle)
        {
            Tap("Accelerate", 0);
        }
        for (float t = 0; t < seconds && !Shown("ResultPanel"); t += 0.5f)
        {
            UnityHost.Run(0.5f);
        }
    }
}
