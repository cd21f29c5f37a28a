/*
 * Wraps Google Play Games behind Unity's Social API. Start activates the platform and schedules a
 * sign-in five seconds later. The leaderboard, achievement and event methods act only when the
 * local user is authenticated; otherwise they start a sign-in, and the user has to tap again.
 * Score and achievement reports use empty callbacks, so their results are ignored. LoadScore fills
 * three rank strings asynchronously for other code to read.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
public class PlayServices : MonoSingleton<PlayServices>
{
    bool islogin;
    string mStatus;
    [HideInInspector] public string Rank1, Rank2, Rank3;
    private void Start()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Activate runs first so that the later Social calls, including this delayed sign-in, are
        // routed to Play Games.
        Invoke("Singin", 5f);
        
    }
    public void Awake()
    {
        Instance = this;
    }
    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(); Debug.Log("leader board cliked");
        }
        else
        {
            Singin();
        }
        
    }
    public void LeaderBoard_Click(string id)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(id); Debug.Log("leader board cliked");
        }
        else
        {
            Singin();
        }
        
    }
    public void Singin()
    {
        // Authentication is asynchronous: the calling method returns at once, and only this
        // callback learns the outcome.
        Social.localUser.Authenticate(success => {
            if (success)
            {
                islogin = true;
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }
    public void Achievement_Click()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Singin();
        }
    }
    public void ScorePost(int _score, string _id)
    {
        Social.ReportScore(_score, _id, success =>
        {
            
        });
    }
    public void PostAchievement(string id)
    {
        // Progress 100 unlocks the achievement; RevealAchievement sends 0, which only reveals a
        // hidden one.
        Social.ReportProgress(id, 100.0f, success =>
        {
        });
    }
    public void RevealAchievement(string id)
    {
        Social.ReportProgress(id, 0.0f, success =>
        {
        });
    }
    public void IncrementEvent(string _id)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent(_id, 1);
        }
        else
        {
            Singin();
        }
    }
    public void LoadScore(string LeaderBoardID)
    {
        Social.LoadScores(LeaderBoardID, (IScore[] scores) => {

            // The ranks keep their old values until this callback runs. Missing places show
            // "Loading...", so two scores leave Rank3 as "Loading...".
            if (scores.Length > 0)
            {
                Rank1 = scores[0].formattedValue;
                Rank2 = scores.Length > 1 ? scores[1].formattedValue : "Loading...";
                Rank3 = scores.Length > 2 ? scores[2].formattedValue : "Loading...";
            }
            else
            {
                Rank1 = "Loading...";
                Rank2 = "Loading...";
                Rank3 = "Loading...";
            }
        });
    }
}
