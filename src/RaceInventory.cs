using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race info panel's details of the story race last opened.
/// </summary>
public class RaceInventory : MonoSingleton<RaceInventory>
{
    public Text RaceNameText, EntryFeeText, PayoutText, GoalText;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows race id (zero-based) and selects it as the next story race.
    /// </summary>
    public void GetRaceType(int id)
    {
        RaceDescription race = DataController.Instance.GetRaceDetails(id);
        RaceNameText.text = race.Name;
        EntryFeeText.text = "Entry Fee: " + race.EntryFee;
        PayoutText.text = "Payout: " + race.Payout;
        GoalText.text = "Goal: " + race._Goal;
        GameManager.Instance.gameType = GameCategory.Normal;
        GameManager.Instance.LevelID = id;
    }
}
