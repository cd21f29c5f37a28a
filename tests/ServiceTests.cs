/*
 * Checks how the game uses Play Games and Tapjoy. It covers when sign-in happens after the menu
 * starts, what the leaderboard and achievement buttons do before and after it, how posted scores
 * fill the top three ranks, achievement reveal and unlock, Tapjoy connection and scene events, the
 * offer wall request and the earned-currency alert. Results are read from lines the services write
 * to the host log, which Logged and Count search.
 */
using System;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using TapjoyUnity;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServiceTests : GameTest
{
    const string SignedIn = "[Play Games] signed in as local_player";

    static bool Logged(string start) => UnityHost.Log.Any(line => line.StartsWith(start));

    static int Count(string line) => UnityHost.Log.Count(l => l == line);

    // The Play Games service keeps its player signed in for the whole test run: sign out first.
    static void SignOut()
    {
        ILocalUser user = PlayGamesPlatform.Instance.localUser;
        // The setter is reached by reflection, and afterwards Social.localUser reports not signed
        // in.
        user.GetType().GetProperty("authenticated").SetValue(user, false);
    }

    // Signed in: the menu starts 3.2 s after the intro and signs in 5 s later.
    static PlayServices SignedInPlayServices()
    {
        Start();
        // Start already ends 1.8 s after the menu began, so 3.5 s more reaches 5.3 s, past the
        // sign-in.
        UnityHost.Run(3.5f);
        return Get<PlayServices>();
    }

    [Fact]
    public void PlayGamesSignsInFiveSecondsAfterTheMenuStartsThenOpensItsScreens()
    {
        SignOut();
        Start();
        // Start() ends 1.8 s after the menu started.
        UnityHost.Run(3.1f);
        // 1.8 + 3.1 = 4.9 s since the menu started, just short of sign-in; 0.2 s more makes 5.1 s.
        Assert.False(Social.localUser.authenticated);
        Assert.False(Logged(SignedIn));
        UnityHost.Run(0.2f);
        Assert.True(Social.localUser.authenticated);
        Taps("Leaderboard", "Achievements");
        Assert.True(Logged("[Play Games] showing leaderboards"));
        Assert.True(Logged("[Play Games] showing achievements"));
    }

    [Theory]
    [InlineData("Leaderboard", "[Play Games] showing leaderboards")]
    [InlineData("Achievements", "[Play Games] showing achievements")]
    public void BeforeSignInTheScreenButtonsOnlySignIn(string button, string shows)
    {
        SignOut();
        Start();
        // The first tap only signs in, and the same button shows its screen on the second tap.
        Tap(button);
        Assert.True(Logged(SignedIn));
        Assert.False(Logged(shows));
        Tap(button);
        Assert.True(Logged(shows));
    }

    [Theory]
    [InlineData(new[] { 120, 300, 50, 200 }, "300", "200", "120")]
    [InlineData(new[] { 70 }, "70", "Loading...", "Loading...")]
    [InlineData(new int[0], "Loading...", "Loading...", "Loading...")]
    public void LoadScoreFillsTheTopThreeRanksFromThePostedScores(int[] scores, string first, string second, string third)
    {
        PlayServices play = SignedInPlayServices();
        // A fresh board name for each run keeps scores from other runs out of the ranking.
        string board = "ServiceTests-" + Guid.NewGuid();
        foreach (int score in scores)
        {
            play.ScorePost(score, board);
        }
        play.LoadScore(board);
        // Ranks hold the highest three scores in descending order, and ranks without a score keep
        // Loading...; a single 70 fills only Rank1.
        Assert.Equal(new[] { first, second, third }, new[] { play.Rank1, play.Rank2, play.Rank3 });
    }

    [Fact]
    public void AnAchievementIsRevealedAtZeroAndUnlockedAtFullProgress()
    {
        PlayServices play = SignedInPlayServices();
        string id = "ServiceTests-" + Guid.NewGuid();
        play.RevealAchievement(id);
        Assert.True(Logged("[Play Games] achievement " + id + " at 0"));
        play.PostAchievement(id);
        Assert.True(Logged("[Play Games] achievement " + id + " at 100"));
    }

    [Fact]
    public void TapjoyConnectsAtStartAndHearsEachSceneChangeOnce()
    {
        Start();
        // Even after two starts, each scene event is logged once.
        Start();
        Assert.True(Logged("Tapjoy: connected (TAPJOY_SDK_KEY_PRIMARY)"));
        Assert.Equal(1, Count("Tapjoy: scene loaded Menu"));
        Assert.Equal(1, Count("Tapjoy: active scene Menu"));
        Assert.Equal(SceneManager.sceneCount, UnityDependency.sceneCount());
        Assert.Equal("Menu", UnityDependency.GetActiveScene().name);
    }

    [Fact]
    public void TheOfferWallRequestsItsPlacementEachTimeAndFindsNoContent()
    {
        Start();
        Tap("OfferWall");
        Assert.Equal("DCP_OfferWall", TapJoyManager.offerWallPlacement.GetName());
        int noContent = Count("C#: no content");
        Assert.True(noContent > 0);
        Tap("OfferWall");
        // The second tap doubles the count, so each tap makes a new request.
        Assert.Equal(2 * noContent, Count("C#: no content"));
    }

    [Fact]
    public void EarnedCurrencyShowsTheEarnedAlert()
    {
        Start();
        // The private static handler is read by reflection and invoked directly as if currency had
        // arrived.
        var earned = (Action<string, int>)typeof(Tapjoy)
            .GetField("OnEarnedCurrency", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        earned("Coins", 500);
        Assert.True(Logged("Tapjoy: You've earned currency"));
    }
}
