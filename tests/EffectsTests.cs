/*
 * Plays the game through the GameTest harness and checks its effect scripts: track pieces and the
 * follower that move with the trucks, the interstitial ad after a race, menu animations (message
 * box scale, coin-icon bounce, canvas fade, saved toast, smoke size), and the explosion with its
 * flames, smoke, fire light and a bob cycle. Each test starts a fresh game with Start, moves time
 * with UnityHost.Run or Frame, and reads the world through the name-based helpers at the end of
 * the class. Sample counts 0.02 s for each frame it runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using UnityStandardAssets.Utility;
using Xunit;

public class EffectsTests : GameTest
{
    const float Piece = GameScenes.PieceLength;

    [Fact]
    public void TrackPiecesMoveAheadOfTheTrucksAndTheFollowerKeeps50Behind()
    {
        Start();
        // Once the menu truck is 3 past one and a half pieces, piece 0 is expected at two piece
        // lengths, ahead of the truck.
        RunUntilPast("MenuTruck", 1.5f * Piece + 3);
        Assert.Equal(2 * Piece, X("MenuTrackPiece0"));
        BuyTruck();
        EnterRace(1);
        Tap("Accelerate", 0);
        RunUntilPast("PlayerTruck", 1.5f * Piece + 3);
        Assert.Equal(2 * Piece, X("TrackPiece0"));
        // The follower must sit exactly 50 behind the player truck on x, not merely near it.
        Assert.Equal(X("PlayerTruck") - 50, X("PlayerFollower"));
    }

    [Fact]
    public void ContinueAfterARaceLoadsAnAdThatWithNoFillHidesItsObject()
    {
        Start();
        BuyTruck();
        EnterRace(1);
        // Drive stops early once the result panel shows, so 60 s is only an upper bound.
        Drive(60);
        Assert.True(Shown("InterstitialAd"));
        Tap("Continue");
        Assert.False(Shown("InterstitialAd"));
        // Debug.Log lines land in UnityHost.Log, so the ad's failure text can be matched there
        // word for word.
        Assert.Contains("Interstitial ad failed to load with error: No fill (YOUR_PLACEMENT_ID)", UnityHost.Log);
    }

    [Fact]
    public void MenuEffectsScaleInBounceFadeHideAndSizeTheSmoke()
    {
        Start();
        // A pause of 0 means no frame runs after the tap, so the box is still at scale zero when
        // first read.
        Tap("Races", 0);
        Transform box = UnityHost.Find("MessageBox").transform;
        Assert.Equal(Vector3.zero, box.localScale);
        UnityHost.Run(0.1f);
        // The scale-in is pinned at two times: half size after 0.1 s and full size by 0.3 s.
        Assert.Equal(0.5f, box.localScale.x, 4);
        UnityHost.Run(0.2f);
        Assert.Equal(1f, box.localScale.x);

        List<float> heights = Sample(3.2f, () => UnityHost.Find("CoinsIcon").transform.position.y);
        Assert.InRange(heights.Max() - heights.Min(), 1.4f, 1.6f);
        List<float> steps = heights.Zip(heights.Skip(1), (a, b) => b - a).ToList();
        // Steps of both signs show the icon moves up and down, not just one way, within a swing of
        // about 1.5.
        Assert.Contains(steps, step => step > 0);
        Assert.Contains(steps, step => step < 0);

        var canvas = Get<UIController>().GetComponent<CanvasGroup>();
        FadeOutScript.Instance.FadeOut();
        UnityHost.Run(2);
        // After 2 s, 0.1 of alpha is gone; at that rate a full fade takes 20 s, which is why the
        // fade test below runs 21 s.
        Assert.Equal(0.9f, canvas.alpha, 2);

        GameObject toast = Child(Get<UIController>(), "SavedToast");
        toast.SetActive(true);
        UnityHost.Run(0.9f);
        Assert.True(toast.activeSelf);
        UnityHost.Run(0.2f);
        // Shown at 0.9 s and gone by 1.1 s: the toast lives about one second.
        Assert.False(toast.activeSelf);

        // Without a truck, Races opened the buy-first message box; No closes it before shopping.
        Tap("No");
        BuyTruck();
        Tap("Garage");
        UnityHost.Find("SmokeSize").GetComponent<Slider>().value = 1;
        UnityHost.Frame();
        // One frame is enough for a slider value of 1 to become a smoke start size of 1.5.
        Assert.Equal(1.5f, UnityHost.Find("ShowroomExhaust").GetComponent<ParticleSystem>().startSize);
    }

    [Fact]
    public void TheExplosionPushesTrucksAndBurnsAndSmokesUntilPutOut()
    {
        Start();
        BuyTruck();
        EnterRace(1);
        var body = UnityHost.Find("PlayerTruck").GetComponent<Rigidbody>();
        Assert.Equal(0, body.velocity.x);
        GameObject boom = Get<GamePlayController>().ExplosionParts;
        // The blast is put 15 behind the truck on x, so a push away from it shows as positive x
        // velocity.
        boom.transform.position = body.transform.position - new Vector3(15, 0, 0);
        boom.GetComponent<ParticleSystemMultiplier>().multiplier = 2;
        boom.SetActive(true);
        UnityHost.Run(0.1f);
        Assert.True(body.velocity.x > 0);

        ParticleSystem flames = Child(boom.transform, "Flames").GetComponent<ParticleSystem>();
        // With the multiplier at 2, these are the start size, speed and lifetime multipliers
        // expected on the flames.
        Assert.Equal((2f, 10f, 7.5f), (flames.main.startSizeMultiplier, flames.main.startSpeedMultiplier, flames.main.startLifetimeMultiplier));
        Assert.True(flames.isPlaying);
        var smoke = Child(boom.transform, "SmokeParticles");
        Assert.True(smoke.GetComponent<AudioSource>().isPlaying);
        Assert.Contains(smoke.GetComponent<AudioSource>().clip, smoke.GetComponent<SmokeParticles>().extinguishSounds);

        Light light = Child(boom.transform, "FireLight").GetComponent<Light>();
        List<float> flicker = Sample(1, () => light.intensity);
        // About 50 frames must give more than 10 different intensities, all within 0 to 2.
        Assert.True(flicker.Distinct().Count() > 10 && flicker.All(i => i >= 0 && i <= 2));
        flames.GetComponent<ExtinguishableParticleSystem>().Extinguish();
        light.GetComponent<FireLight>().Extinguish();
        Assert.False(flames.emission.enabled);
        // Extinguish stops emission but the system keeps playing, so particles already out can
        // finish.
        Assert.True(flames.isPlaying);
        Assert.False(light.enabled);
        // Once put out, the light's intensity no longer changes from frame to frame.
        Assert.Single(Sample(1, () => light.intensity).Distinct());

        var bob = new LerpControlledBob { BobDuration = 0.2f, BobAmount = 0.5f };
        Get<GamePlayController>().StartCoroutine(bob.DoBobCycle());
        List<float> offsets = Sample(0.6f, bob.Offset);
        // The sample must hit BobAmount exactly; offsets rise to that point, fall after it and end
        // at 0.
        int top = offsets.IndexOf(bob.BobAmount);
        Assert.True(top > 0);
        Assert.Equal(offsets.Take(top + 1).OrderBy(o => o), offsets.Take(top + 1));
        Assert.Equal(offsets.Skip(top).OrderByDescending(o => o), offsets.Skip(top));
        Assert.Equal(0, offsets.Last());
    }

    [Fact]
    public void AToastHiddenEarlyGetsAFullSecondWhenShownAgain()
    {
        Start();
        GameObject toast = Child(Get<UIController>(), "SavedToast");
        toast.SetActive(true);
        UnityHost.Run(0.6f);
        toast.SetActive(false);
        toast.SetActive(true);
        // The toast was hidden at 0.6 s and shown again; its second is counted from the new
        // showing, so at 1.2 s in it is still up and by 1.7 s it is gone.
        UnityHost.Run(0.6f);
        Assert.True(toast.activeSelf);
        UnityHost.Run(0.5f);
        Assert.False(toast.activeSelf);
    }

    [Fact]
    public void AFadeOutEndsAtZeroAndAFadeInBringsTheMenuBack()
    {
        Start();
        var canvas = Get<UIController>().GetComponent<CanvasGroup>();
        FadeOutScript.Instance.FadeOut();
        UnityHost.Run(21);
        Assert.Equal(0, canvas.alpha);
        FadeOutScript.Instance.FadeIn();
        UnityHost.Run(21);
        Assert.Equal(1, canvas.alpha);
    }

    static float X(string name)
    {
        return UnityHost.Find(name).transform.position.x;
    }

    static void RunUntilPast(string name, float x)
    {
        // Capped at 5000 frames; if the object never passes x the loop just stops and the
        // assertions after it fail.
        for (int frame = 0; frame < 5000 && X(name) <= x; frame++)
        {
            UnityHost.Frame();
        }
    }

    // The value after each frame for that many seconds.
    static List<float> Sample(float seconds, System.Func<float> read)
    {
        var values = new List<float>();
        for (float t = 0; t < seconds; t += 0.02f)
        {
            UnityHost.Frame();
            values.Add(read());
        }
        return values;
    }

    static GameObject Child(Component root, string name)
    {
        // The true argument includes inactive children; First throws if no child has that name.
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }
}
