/*
 * Shows one shared dialog box. Each Show method hides all buttons, sets the text, activates the
 * box and turns on only the buttons its case needs. ShowResultMessage and
 * ShowDailyChallengeMessage store the case in Case, and ConfirmRequest later hands it to CheckCase
 * to run the matching action. Awake registers the instance, so it must run before other scripts
 * read Message.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : MonoSingleton<Message>
{


    public Text Msg;
    /// <summary>
    /// Each of these is switched off by CloseAllButton and switched on again only by the Show
    /// method whose case lists it.
    /// </summary>
    public GameObject MessageBox, OkButton, YesButton, NoButton,NoRewadButton, RaceYes, IAPButton, WaterIAPButton, DBButton, ResetYes;
    // Spend Coin Buttons & Race Alert Button
    private bool isClose, isAppear,_isReward;
    private float StopFadeAnim;
    private float StartFadeAnim;
    public Image[] fadeimg;
    [System.NonSerialized]
    public bool _responseAccepted;
    [System.NonSerialized]
    public MessageboxCase Case;
    public Button ShopButton, TruckButton;
    /// <summary>
    /// amount and PointsId are set only by the five IAP cases of ShowResultMessage. Every other
    /// case leaves the last values in place, and this class does nothing further with them.
    /// </summary>
    public int amount;
    public string PointsId;
    // Use this for initialization 
    void Awake()
    {
        // Until this assignment runs, reading Message.Instance throws.
        MonoSingleton<Message>.Instance = this;
    }

    /// <summary>
    /// Hides every button and the box itself.
    /// </summary>
    void CloseAllButton()
    {
        YesButton.SetActive(false);
        NoButton.SetActive(false);
        RaceYes.SetActive(false);
        OkButton.SetActive(false);
        NoRewadButton.SetActive(false);
        WaterIAPButton.SetActive(false);
        IAPButton.SetActive(false);
        DBButton.SetActive(false);
        MessageBox.SetActive(false);
        ResetYes.SetActive(false);
    }

    public void ShowResultMessage(string _msg, MessageboxCase _case)
    {
        #region Close other panels
        // Hiding everything first means buttons from an earlier case never stay visible next to
        // the new text; MessageBox is turned back on just below.
        CloseAllButton();
        #endregion
        #region Message SetUp
        Msg.text = _msg;
        MessageBox.SetActive(true);
        Case = _case;
        // Only Music, Sound and Tilt play the pop-up sound here. Example: IAP6800 shows IAPButton
        // and NoButton, and sets amount to 98000 and PointsId to "dmpc98000".
        switch (_case)
        {
            case MessageboxCase.Music:

                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            case MessageboxCase.Sound:

                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            case MessageboxCase.Tilt:

                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            case MessageboxCase.DailyBonus:

                NoButton.SetActive(true);
                DBButton.SetActive(true);
                break;
            case MessageboxCase.WatchAds:
                // While _isReward is true, Update calls this method again every frame, so the
                // dialog is rebuilt each frame until ConfirmRequest, CancelReward or BackButton
                // clears the flag.
                _isReward = true;
                NoRewadButton.SetActive(true);
                YesButton.SetActive(true);
                break;
            case MessageboxCase.ExitGame:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;
            // Unlike the other purchase cases, this one leaves amount and PointsId unchanged.
            case MessageboxCase.IAPWaterLevel1:
                WaterIAPButton.SetActive(true);
                NoButton.SetActive(true);
                Debug.Log("WaterBought");
                break;
            case MessageboxCase.IAP3100:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 38000;
                PointsId = "dmpc38000";
                Debug.Log("38000  Iap Initialized");
                break;
            case MessageboxCase.IAP6800:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 98000;
                PointsId = "dmpc98000";
                Debug.Log("98000  Iap Initialized");
                break;
            case MessageboxCase.IAP16300:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 193000;
                PointsId = "dmpc193000";
                Debug.Log("193000  Iap Initialized");
                break;
            case MessageboxCase.IAP34500:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 395000;
                PointsId = "dmpc395000";
                Debug.Log("395000  Iap Initialized");
                break;
            case MessageboxCase.IAP85000:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 1195000;
                PointsId = "dmpc1195000";
                Debug.Log("85000  Iap Initialized");
                break;
            case MessageboxCase.ResetGame:
                ResetYes.SetActive(true);
                NoButton.SetActive(true);
                break;
            // Covers every case without its own branch, such as FirstBuyTruck and DailyChallenge,
            // with a Yes/No pair and no sound.
            default:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;
        }

        #endregion
    }
    /// <summary>
    /// Uses the same Yes/No layout as the default branch, but it always plays the pop-up sound and
    /// records the given case.
    /// </summary>
    public void ShowDailyChallengeMessage(string message, MessageboxCase _case)
    {
        CloseAllButton();
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
        Msg.text = message;
        YesButton.SetActive(true);
        NoButton.SetActive(true);
        Case = _case;
     
        MessageBox.SetActive(true);
    }
    /// <summary>
    /// Shows only RaceYes, with no No button, and leaves Case as it was. Example: coins 500 gives
    /// "The entry fee for  this race is 500 Coins", followed by the question on a new line.
    /// </summary>
    public void ShowRaceMessage(int coins,string type)
    {
        CloseAllButton();
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
        Msg.text = "The entry fee for  this race is " +coins+ " Coins \n Are you sure you want to enter?";
        RaceYes.SetActive(true);
        MessageBox.SetActive(true);
       
    }
    // Function for Alerts where its okay to continue
    public void AppearMessage(string _msg)
    {
        CloseAllButton();
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
        Msg.text = _msg;
        OkButton.SetActive(true);
        MessageBox.SetActive(true);
    }
    // Closes the Current Message Box (when Ok is Clicked)
    public void CloseMessageBox()
    {

        // Buttons are hidden only when the box is active, but the box is deactivated either way.
        // _isReward is left alone, so a pending WatchAds dialog returns on the next Update.
        if (MessageBox.activeInHierarchy)
        {
            CloseAllButton();
        }
        MessageBox.SetActive(false);
    }
    public void ConfirmRequest()
    {
        // Cleared before acting so Update stops rebuilding the WatchAds dialog.
        _isReward = false;
        CheckCase(Case);
    }

    //This Function to hold to check each individual case of the message box and to do the desired action. 
    void CheckCase(MessageboxCase _case)
    {
        switch (_case)
        {
            case MessageboxCase.FirstBuyTruck:
                
                ShopButton.GetComponent<Button>().onClick.Invoke();
                // OpenTruck is called by name 0.3 seconds after the shop button click, so renaming
                // that method breaks this without any compile error.
                Invoke("OpenTruck",0.3f);
                break;
            case MessageboxCase.Music:
                MonoSingleton<SoundManager>.Instance.MuteMusic();
                Debug.Log("MusicOn");
                break;
            case MessageboxCase.Sound:
                MonoSingleton<SoundManager>.Instance.MuteSound();
                Debug.Log("SoundOn");
                break;
            case MessageboxCase.Tilt:
                Debug.Log("Tilt");
                break;
            case MessageboxCase.WatchAds:
             
                break;
            case MessageboxCase.ExitGame:
                Application.Quit();
                break;
            case MessageboxCase.DailyChallenge:
                Debug.Log("workd");
                MonoSingleton<GameManager>.Instance.DayPlay();
                break;
        }
    }
    private void Update()
    {
        // Each rebuild also resets Case to WatchAds, so any other dialog opened in the meantime is
        // replaced on the next frame.
        if(_isReward)
        {
            ShowResultMessage("Watch a Video for 500 Pts", MessageboxCase.WatchAds);
        }
    }
    public void BackButton()
    {
        // Cleared so that Update does not bring the reward dialog straight back.
        _isReward = false;
        if (MessageBox.activeInHierarchy)
        {
            CloseAllButton();
        }
        MessageBox.SetActive(false);
    }
    /// <summary>
    /// Hides only NoRewadButton and the box. YesButton stays active inside the hidden box until the
    /// next Show call runs CloseAllButton.
    /// </summary>
    public void CancelReward()
    {
        _isReward = false;
        NoRewadButton.SetActive(false);
        MessageBox.SetActive(false);
    }
    void OpenTruck()
    {
        TruckButton.GetComponent<Button>().onClick.Invoke();
    }

}
