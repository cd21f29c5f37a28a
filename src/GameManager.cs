using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The race the player starts from the menu. LevelID is the zero-based story race index that
/// DataController.GetRaceDetails takes (race ID LevelID + 1).
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public GameCategory gameType;
    public int LevelID;
    public GameObject VictoryImage;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows VictoryImage only when story race id (zero-based) is saved as won.
    /// </summary>
    public void OpenVictory(int id)
    {
        bool won = false;
        foreach (RaceResult result in DataController.Instance.GetResult())
        {
            if (result._raceid == id + 1 && result._iscomplete)
            {
                won = true;
            }
        }
        VictoryImage.SetActive(won);
    }

    public void PlayRace()
    {
        RaceDescription race = DataController.Instance.GetRaceDetails(LevelID);
        Message.Instance.ShowRaceMessage(race.EntryFee, race.Name);
    }

    /// <summary>
    /// Pays the selected story race's entry fee and loads it; refused when the coins are short.
    /// </summary>
    public void RaceYes()
    {
        int fee = DataController.Instance.GetRaceDetails(LevelID).EntryFee;
        if (DataController.Instance.PlayerCoins < fee)
        {
            Message.Instance.AppearMessage("You dont have enough coins to enter this race");
            return;
        }
        ShopInventory.Instance.DeductAmount(fee);
        Message.Instance.CloseMessageBox();
        LoadingBar.Instance.LoadLevel01();
    }

    public void DailyChallenge()
    {
        Message.Instance.ShowDailyChallengeMessage("Do you want to play the daily challenge?", MessageboxCase.DailyChallenge);
    }

    public void DayPlay()
    {
        gameType = GameCategory.Daily;
        Message.Instance.CloseMessageBox();
        LoadingBar.Instance.LoadLevel01();
    }

    /// <summary>
    /// Shows the menu again after the race scene is unloaded. GamePlayController.Unload has
    /// already checked the player's level, so it is not checked again here.
    /// </summary>
    public void GameEnd()
    {
        LoadingBar.Instance.MainObject.SetActive(true);
        Time.timeScale = 1;
        ShopInventory.Instance.RefreshUI();
    }

    /// <summary>
    /// Wipes every saved key and loads the menu scene anew, whose DataController seeds again.
    /// </summary>
    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Message.Instance.CloseMessageBox();
        SceneManager.LoadSceneAsync(1);
    }
}
