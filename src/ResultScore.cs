/*
 * Runs the end-of-race result screen. When enabled, it hides gameplay UI and credits collected
 * coins. On a loss it pays a fixed amount. On a win it records milestones, flags a shop reward,
 * and posts scores, achievements and payouts according to the game type. While the panel is
 * active, FixedUpdate keeps the player's vehicle stopped. Coins go through ShopInventory, and Play
 * Games reports go through PlayServices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
public class ResultScore : MonoBehaviour
{
    public Text PayOutText;
    public Text ResultText;
    public Text CoinsCollectedText;
    public Button[] _Playbuttons;
    public Button LeaderBoardButton;
    public GameObject GameplayBackbtn;
    /// <summary>
    /// Copied from CareerManager only for the log and switch in UnlockCareerAchievements.
    /// </summary>
    int Career_ID;

    /// <summary>
    /// Runs every physics step while this panel is enabled, so zero throttle, no driving and
    /// braking hold for as long as the result screen is shown.
    /// </summary>
    private void FixedUpdate()
    {
        GamePlayController.Instance.Acceleration = 0;
        GamePlayController.Instance.CanDrive = false;
        GamePlayController.Instance.VehicleRoot.GetComponent<CarController>().brake = true;
    }

    private void OnEnable()
    {
        // Hides the rpm needle's parent, which is the whole gauge, and resets the distance
        // readout.
        GUIController.Instance.rpmNeedle.transform.parent.gameObject.SetActive(false);
        GUIController.Instance.DistanceMeasured.text = "0000";
        GameplayBackbtn.SetActive(false);
        foreach (Button _button in _Playbuttons)
        {
            _button.gameObject.SetActive(false);
        }
        // Collected coins are credited in every outcome, on top of any payout below.
        CoinsCollectedText.text = "Coins Collected: " + GUIController.Instance._ResultCoinValue;
        AddCoins(GUIController.Instance._ResultCoinValue);
        // On a loss, Ghost_Racer_Tier1 pays 200 and any other series pays 150; a lost Tier1 race
        // with 30 coins collected credits 30 + 200 = 230.
        if (GamePlayController.Instance.success == false)
        {
            ResultText.text = " You Lose";
            ResultText.color = Color.red;
            if (GamePlayController.Instance._rscName == RaceSeriesCareerName.Ghost_Racer_Tier1)
            {
                PayOutText.text = "Payout: 200";
                AddCoins(200);
            }
            else
            {
                PayOutText.text = "Payout: 150";
                AddCoins(150);
            }
        }
        else
        {
            SoundManager.Instance.PlaySoundFx(SoundManager.Instance._CrowdCheer);
            ResultText.text = "You Win";
            ResultText.color = Color.green;
            // Milestones are saved only on a win, with the distance truncated to an int.
            DataController.Instance.SaveMileStones(1, (int)GUIController.Instance.Distance);
            TruckShop.Instance.isRewardTime = true;
            if (GameManager.Instance.gameType == GameCategory.Race)
            {
                if(GamePlayController.Instance._rscName == RaceSeriesCareerName.Ghost_Racer_Tier1)
                {
                    switch (GamePlayController.Instance.TruckCat)
                    {
                        case TruckCategory.ProDiesel:
                            // The cast applies to timer before the multiplication, so 42.7 becomes
                            // 42 and posts 4200; each truck category posts to its own leaderboard
                            // id.
                            PlayServices.Instance.ScorePost((int)GUIController.Instance.timer* 100, "CggIwZ71mhYQAhAa");
                            break;
                        case TruckCategory.ProStock:
                            PlayServices.Instance.ScorePost((int)GUIController.Instance.timer* 100, "CggIwZ71mhYQAhAY");
                            break;
                        case TruckCategory.ProStreet:
                            PlayServices.Instance.ScorePost((int)GUIController.Instance.timer* 100, "CggIwZ71mhYQAhAZ");
                            break;
                    }
                }
                // Every race win posts the general achievement plus any race-specific ones chosen
                // from rsc.RaceName.
                UnlockAchivements();
                GameManager.Instance.VictoryImage.SetActive(true);
                PayOutText.text = "Payout: " + GamePlayController.Instance.rsc.Payout;
                DataController.Instance.VictoryComplete(GameManager.Instance.LevelID);
            }
            else if (GameManager.Instance.gameType == GameCategory.Career)
            {
                PayOutText.text = "Payout: " + GamePlayController.Instance.crd.Award;
                // The career is unlocked by CareerManager's current CareerID, the same id
                // UnlockCareerAchievements switches on.
                DataController.Instance.UnlockCareer(CareerManager.Instance.CareerID);
                UnlockCareerAchievements();
            }
            else if (GameManager.Instance.gameType == GameCategory.Daily)
            {
                LeaderBoardButton.gameObject.SetActive(true);
                // An unset Ghost_Wins reads as 0. It is saved before being read back, so the first
                // win posts 1.
                int _wins = PlayerPrefs.GetInt("Ghost_Wins");
                PlayerPrefs.SetInt("Ghost_Wins", _wins + 1);
                PlayServices.Instance.ScorePost(PlayerPrefs.GetInt("Ghost_Wins"), "CggIwZ71mhYQAhAb");
                // Daily wins pay a fixed 700 on top of the collected coins.
                PayOutText.text = "Payout: 700";
                AddCoins(700);
            }
        }
    }

    void UnlockCareerAchievements()
    {
        Career_ID = CareerManager.Instance.CareerID;
        Debug.Log("CareerID "+ Career_ID);
        // Only career ids 1 to 5, 11 and 16 map to achievements; any other id posts nothing.
        switch (Career_ID)
        {
            case 1:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAQ");
                break;
            case 2:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAR");
                break;
            case 3:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAS");
                break;
            case 4:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAT");
                break;
            case 5:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAU");
                break;
            case 11:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAV");
                break;
            case 16:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAW");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// All coin credits on this screen pass through here to ShopInventory.
    /// </summary>
    public void AddCoins(int _coins)
    {
        ShopInventory.Instance.AddAmount(_coins);
    }

    public void UnlockAchivements()
    {
        PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAX");
        // GLACIER and BANDIT each post two achievements; a race not listed gets only the general
        // one posted above.
        switch (GamePlayController.Instance.rsc.RaceName)
        {
            case RaceName.XELERATE:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAL");
                break;
            case RaceName.MATRIX:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAA");
                break;
            case RaceName.T_BONE:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAK");
                break;
            case RaceName.BABE:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAI");
                break;
            case RaceName.CHASER:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAH");
                break;
            case RaceName.GENERAL_G:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAC");
                break;
            case RaceName.TANDOM:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAD");
                break;
            case RaceName.SLUGS:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAE");
                break;
            case RaceName.BARON:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAB");
                break;
            case RaceName.GLACIER:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAG");
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAN");
                break; 
            case RaceName.COMEBACK_KID:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAJ");
                break;
            case RaceName.BANDIT:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAM");
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAP");
                break;
            case RaceName.BLOWER:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAF");
                break;
            case RaceName.SPARK:
                PlayServices.Instance.PostAchievement("CggIwZ71mhYQAhAO");
                break;
            default:
                break;
        }
    }

    public void ShowLeaders()
    {
        // PlayServices starts a sign-in instead of showing the board when the user isn't
        // authenticated.
        PlayServices.Instance.ShowLeaderBoard();
    }
}
