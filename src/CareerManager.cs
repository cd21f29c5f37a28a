using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The career map. CareerButtons[n] is the button of career n + 1; the CarrerLocker with LevelID n
/// unlocks it once career n is won.
/// </summary>
public class CareerManager : MonoSingleton<CareerManager>
{
    public Button[] CareerButtons;
    public int CareerID;
    public Text CareerNameText, CareerGoalText, CareerAwardText;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// id is the one-based career ID that DataController.getCareerDetails takes.
    /// </summary>
    public void OpenCareerMap(int id)
    {
        CareerID = id;
        CareerDesciption career = DataController.Instance.getCareerDetails(id);
        CareerNameText.text = career.Name;
        CareerGoalText.text = "Goal: " + career.Goal;
        CareerAwardText.text = "Award: " + career.Award;
        checkMap();
    }

    /// <summary>
    /// Re-enables each shown locker so its OnEnable reads the saved career results again. Lockers
    /// that are hidden now read them when they are next shown.
    /// </summary>
    public void checkMap()
    {
        foreach (Button button in CareerButtons)
        {
            if (button.GetComponent<CarrerLocker>() != null && button.gameObject.activeInHierarchy)
            {
                button.gameObject.SetActive(false);
                button.gameObject.SetActive(true);
            }
        }
    }

    public void StartCareerRace()
    {
        GameManager.Instance.gameType = GameCategory.Career;
        LoadingBar.Instance.LoadLevel01();
    }
}
