/*
 * Drives a three-level sliding menu made of MainMenu, SecondMenu and ThirdMenu, plus the bottom
 * bars and info panels. Button handlers raise animation flags, and FixedUpdate slides the panels
 * horizontally until an anchored x threshold is reached, then clears the flag and hides the
 * finished level's containers. Handlers also route dialogs through Message, refresh truck and
 * wheel state through TruckShop, and enable or disable the AndroidBackButton components so Escape
 * acts on the visible level. Several entry points first check TruckShop.FirstTruckBuy and show the
 * FirstBuyTruck dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UIController : MonoBehaviour
{
    public Text MenuName;
    /// <summary>
    /// All three panels slide in FixedUpdate. It moves localPosition but decides when to stop from
    /// anchoredPosition.x.
    /// </summary>
    public RectTransform MainMenu, SecondMenu, ThirdMenu;
    /// <summary>
    /// AllContainers are hidden when the slide back to the main menu ends, and AllThirdContainers
    /// when the slide back from the third level ends. ShutDownBottomPanels hides AllBottomBars.
    /// </summary>
    public GameObject[] AllContainers, AllThirdContainers,AllBottomBars;
    public GameObject[] AllServicesItems, AllGarageItems;
    public GameObject[] AllUpgradeButtons;
    public GameObject[] AllTruckPanels;
    public GameObject bottomRect, InfoPanel, ShopItem, GaragePanel, PointsPanel, TruckPanel, TruckInfoPanel, WheelInfoPanel, RaceInfoPanel, DailyBonusInfoPanel, MileStonePanel;
    public GameObject CareerInfoPanel, CareerPanel;
    /// <summary>
    /// Set by BackTransform and SecondBackTransform to the panel being slid back. FixedUpdate moves
    /// it and tests its position to end the slide.
    /// </summary>
    private RectTransform newtransform;
    private RectTransform thirdtransform;
    /// <summary>
    /// Each animation flag is raised by a button handler and lowered by FixedUpdate once its panel
    /// reaches the stop position.
    /// </summary>
    bool startMoveanim, thirdMoveanim, startbackAnim, thirdbackAnim, bottomAnim;
    GameObject selectedButton;
    public GameObject MainMenuCanvas;
    /// <summary>
    /// Each element must carry an AndroidBackButton component. The handlers enable and disable
    /// these so Escape is answered by the one matching the visible menu level.
    /// </summary>
    public GameObject[] AndroidBackButtons;
    // Use this for initialization
    public void Start()
    {
    }
    public void DisableGameOBject(GameObject _obj)
    {
        _obj.SetActive(false);
    }
    public void EnableGameOBject(GameObject _obj)
    {
        _obj.SetActive(true);
    }

    public void EnableTapjoyButton(GameObject _obj)
    {
        _obj.SetActive(true);
    }
    public void EnableTJOBject(GameObject _obj)
    {
        _obj.SetActive(true);
    }
    GameObject TJ_Btn;
    /// <summary>
    /// Stores obj in TJ_Btn and shows an Ok-only notice; obj's active state is not changed here.
    /// </summary>
    public void TabjoyButtonDisable(GameObject obj)
    {
        TJ_Btn = obj;
        MonoSingleton<Message>.Instance.AppearMessage("Initializing Tapjoy...");
    }
    void DisableTJ_Btn()
    {
        MonoSingleton<Message>.Instance.CloseMessageBox();
    }
    public void SpendCurrency()
    {
    }
    /// <summary>
    /// Without a bought truck, the FirstBuyTruck dialog is shown instead, and ConfirmRequest for
    /// that case clicks ShopButton and, 0.3 seconds later, TruckButton. Otherwise the chosen
    /// sub-menu becomes the second ScrollRect's content and the forward slide starts.
    /// </summary>
    public void FirstShopMenuTransform(GameObject _secondMenu)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        if (!MonoSingleton<TruckShop>.Instance.FirstTruckBuy()) // The First Truck has not been bought
        {
            ShutDownBottomPanels();
            MonoSingleton<Message>.Instance.ShowResultMessage("Please go to shop and purchase a Truck", MessageboxCase.FirstBuyTruck);
            return;
        }
        // Index 0 of AndroidBackButtons is the main menu's back handler; it is turned off only
        // when the second menu level really opens, and turned back on by BackTransform.
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        ShutDownBottomPanels();
        MonoSingleton<Message>.Instance.CloseMessageBox();
        _secondMenu.SetActive(true);
        SecondMenu.GetComponent<ScrollRect>().content = _secondMenu.GetComponent<RectTransform>();
        startMoveanim = true;
    }
    /// <summary>
    /// Follows the same steps as FirstShopMenuTransform without the truck check, and sets the title
    /// to SHOP.
    /// </summary>
    public void ShopButton(GameObject _secondMenu)
    {
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        ShutDownBottomPanels();
        MonoSingleton<Message>.Instance.CloseMessageBox();
        _secondMenu.SetActive(true);
        SecondMenu.GetComponent<ScrollRect>().content = _secondMenu.GetComponent<RectTransform>();
        startMoveanim = true;
        MenuName.text = "SHOP";
    }
    public void ThirdShopMenuTransform(GameObject _thirdMenu)
    {
        // All back handlers are disabled and then only the last one is re-enabled, so at this
        // level Escape goes to that element alone. An empty array makes the index below -1 and
        // throws.
        foreach (GameObject backbuttons in AndroidBackButtons)
        {
            backbuttons.GetComponent<AndroidBackButton>().enabled = false;
        }
        AndroidBackButtons[AndroidBackButtons.Length - 1].GetComponent<AndroidBackButton>().enabled = true;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        MonoSingleton<Message>.Instance.CloseMessageBox();
        ShutDownPanels();
        TruckPanel.SetActive(true);
        _thirdMenu.SetActive(true);
        ShutDownBottomPanels();
        CloseInfo();
        // Truck and wheel state is refreshed only once the FirstTruckBuy preference key exists.
        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckTruckBought();
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        ThirdMenu.GetComponent<ScrollRect>().content = _thirdMenu.GetComponent<RectTransform>();
        thirdMoveanim = true;
    }
    /// <summary>
    /// Undoes the second-level slide. Handler 0 is re-enabled, the passed panel is stored for
    /// FixedUpdate and startbackAnim is raised. Message.BackButton clears any pending reward
    /// dialog. Without the FirstTruckBuy key, the starter trucks are loaded instead of the
    /// bought-truck check.
    /// </summary>
    public void BackTransform(RectTransform _thistransform)
    {
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = true;
        if (_thistransform.gameObject.name == "SecondScrollRect")
        {
            AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = true;
        }
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        newtransform = _thistransform;
        startbackAnim = true;
        ShutDownPanels();
        MonoSingleton<Message>.Instance.BackButton();
        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckTruckBought();
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        else
        {
            MonoSingleton<TruckShop>.Instance.GetTrucksStarter();
        }
        CloseInfo();
    }
    /// <summary>
    /// InfoPanel and TruckPanel are left as they are.
    /// </summary>
    public void ShutDownPanels()
    {
        ShopItem.SetActive(false);
        GaragePanel.SetActive(false);
        PointsPanel.SetActive(false);
        TruckInfoPanel.SetActive(false);
        RaceInfoPanel.SetActive(false);
        WheelInfoPanel.SetActive(false);
        DailyBonusInfoPanel.SetActive(false);
        MileStonePanel.SetActive(false);
        CareerInfoPanel.SetActive(false);
        CareerPanel.SetActive(false);
}

    /// <summary>
    /// Steps back from the third level, mirroring ThirdShopMenuTransform: every back handler except
    /// index 0 is enabled. Then thirdbackAnim slides the passed panel and SecondMenu right, and
    /// every AllTruckPanels entry is hidden.
    /// </summary>
    public void SecondBackTransform(RectTransform _thistransform)
    {
        foreach (GameObject backbuttons in AndroidBackButtons)
        {
            backbuttons.GetComponent<AndroidBackButton>().enabled = true;
        }
        AndroidBackButtons[0].GetComponent<AndroidBackButton>().enabled = false;
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
       ShutDownPanels();
        MonoSingleton<Message>.Instance.BackButton();
        newtransform = _thistransform;
        thirdbackAnim = true;
        foreach (GameObject panel in AllTruckPanels)
        {
            panel.SetActive(false);
        }
        if (PlayerPrefs.HasKey("FirstTruckBuy"))
        {
            MonoSingleton<TruckShop>.Instance.CheckTruckBought();
            MonoSingleton<TruckShop>.Instance.CheckWheel();
        }
        else
        {
            MonoSingleton<TruckShop>.Instance.GetTrucksStarter();
        }
        ShutDownBottomPanels();
        CloseInfo();
    }
    void CloseInfo()
    {
        InfoPanel.SetActive(false);
    }
   

   
    /// <summary>
    /// Unlike OpenShopItem, a missing truck only hides the bottom bars, with no dialog. Otherwise
    /// the chosen bar replaces the others, becomes the bottom ScrollRect content and the
    /// EventSystem selection, and wheel state is rechecked.
    /// </summary>
    public void MoveBotombAR(GameObject thisBar)
    {
      
        if (!MonoSingleton<TruckShop>.Instance.FirstTruckBuy()) // The First Truck has not been bought
        {
            ShutDownBottomPanels();
            return;
        }
       
        MonoSingleton<Message>.Instance.CloseMessageBox();
        ShutDownBottomPanels();
        ShutDownPanels();
        thisBar.gameObject.SetActive(true);
        bottomRect.GetComponent<ScrollRect>().content = thisBar.GetComponent<RectTransform>();
        EventSystem.current.SetSelectedGameObject(thisBar);
        CloseInfo();
        MonoSingleton<TruckShop>.Instance.CheckWheel();
    }
    /// <summary>
    /// Does the same bar switch as MoveBotombAR without the truck check, the panel shutdown or the
    /// wheel recheck.
    /// </summary>
    public void TruckBottomBar(GameObject thisBar)
    {
        MonoSingleton<Message>.Instance.CloseMessageBox();
        //hide every 
        ShutDownBottomPanels();
        
        thisBar.gameObject.SetActive(true);
        bottomRect.GetComponent<ScrollRect>().content = thisBar.GetComponent<RectTransform>();
        EventSystem.current.SetSelectedGameObject(thisBar);
        CloseInfo();
    }

    /// <summary>
    /// The info panel is toggled after the child panel is switched on, so InfoPanel's OnEnable runs
    /// with that child already active.
    /// </summary>
    public void OpenDailyBonusPanel()
    {
        ShutDownPanels();
        DailyBonusInfoPanel.SetActive(true);
        RefreshInfoPanel();
    }

    public void OpenMileStones()
    {
        ShutDownPanels();
        MileStonePanel.SetActive(true);
        RefreshInfoPanel();
    }
    /// <summary>
    /// Values 0 to 4 of _id pick one of the five purchase cases; any other value only closes the
    /// dialog. Example: _id 2 shows the IAP16300 dialog, which sets amount to 193000 and PointsId
    /// to "dmpc193000".
    /// </summary>
    public void OpenPointsInfo(int _id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        MonoSingleton<Message>.Instance.CloseMessageBox();
        switch (_id)
        {
            case 0:
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to buy 38000 points for $0.99", MessageboxCase.IAP3100);
                break;
            case 1:
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to buy 98000 points for $1.99", MessageboxCase.IAP6800);
                break;
            case 2:
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to buy 193000 points for $4.99", MessageboxCase.IAP16300);
                break;
            case 3:
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to buy 395000 points for $9.99", MessageboxCase.IAP34500);
                break;
            case 4:
                MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to buy 1195000 points for $19.99", MessageboxCase.IAP85000);
                break;
        }
    }
    public void RaceInfoPanelOpen(int _id)
     {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        // The panel is switched off and on again so that its OnEnable runs again for the new _id,
        // which is set before the panel is shown.
        RaceInfoPanel.SetActive(false);
        // RefreshInfoPanel also closes any open dialog and restarts InfoPanel.
        RefreshInfoPanel();
        MonoSingleton<RaceInventory>.Instance.GetRaceType(_id);
        MonoSingleton<GameManager>.Instance.OpenVictory(_id);
        RaceInfoPanel.SetActive(true);
        Debug.Log(_id);
     }

    /// <summary>
    /// No sound and no panel shutdown here, unlike the other open handlers.
    /// </summary>
    public void CareerInfoPanelOpen(int CareerId)
    {
        CareerPanel.SetActive(true);
        MonoSingleton<CareerManager>.Instance.OpenCareerMap(CareerId);
    }

    /// <summary>
    /// Toggles the panel off then on, as in RaceInfoPanelOpen, so CareerInfoPanel's OnEnable runs
    /// again.
    /// </summary>
    public void OpenCreerRacePanel()
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
       CareerInfoPanel.SetActive(false);
        RefreshInfoPanel();
        CareerInfoPanel.SetActive(true);
    }
    #region OpenServices
    /// <summary>
    /// Everything in AllServicesItems is hidden first and _services is shown last, so it stays
    /// visible even when it is one of the array's entries.
    /// </summary>
    public void OpenServiceItem(GameObject _services)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject item in AllServicesItems)
        {
            item.SetActive(false);
        }
        RefreshInfoPanel();
        _services.SetActive(true);
    }
    #endregion
    #region OpenShop
    /// <summary>
    /// Panels and bottom bars are shut before the truck check, so they close even when the purchase
    /// prompt is shown instead.
    /// </summary>
    public void OpenShopItem(GameObject _Categorybtn)
    {
        ShutDownPanels();
        ShutDownBottomPanels();
        if (!MonoSingleton<TruckShop>.Instance.FirstTruckBuy()) // The First Truck has not been bought
        {
            MonoSingleton<Message>.Instance.ShowResultMessage("Please go to shop and purchase a Truck", MessageboxCase.FirstBuyTruck);
            return;
        }

        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject item in AllUpgradeButtons)
        {
            item.SetActive(false);
        }
        PointsPanel.SetActive(false);
        ShopItem.SetActive(true);
        RefreshInfoPanel();
        _Categorybtn.SetActive(true);
    }
    public void ShowWheelsInfo(int id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject item in AllUpgradeButtons)
        {
            item.SetActive(false);
        }
        MonoSingleton<TruckShop>.Instance.GetWheelInformation(id);
        WheelInfoPanel.SetActive(true);
        RefreshInfoPanel();
    }
    #endregion
    /// <summary>
    /// Uses ResetYes instead of YesButton. CheckCase has no ResetGame branch, so ConfirmRequest
    /// does nothing for this case.
    /// </summary>
    public void ResetTheGame()
    {
        MonoSingleton<Message>.Instance.ShowResultMessage("Are you sure you want to reset all your data?  All progress and In App Purchases will be lost", MessageboxCase.ResetGame);
    }
    public void ShowTruckInfo(int _id)
    {
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._buttonClick);
        foreach (GameObject item in AllUpgradeButtons)
        {
            item.SetActive(false);
        }
        // Truck data for _id is loaded before both TruckPanel and TruckInfoPanel are switched on.
        MonoSingleton<TruckShop>.Instance.GetTruckInformation(_id);
        TruckPanel.SetActive(true);
        TruckInfoPanel.SetActive(true);
        RefreshInfoPanel();
    }
    public void ShutDownBottomPanels()
    {
        // The bound i <= Length - 1 is the same as i < Length; an empty array runs no iterations.
        for (int i=0;i<= AllBottomBars.Length-1;i++)
        {
            AllBottomBars[i].SetActive(false);
        }
    }
    /// <summary>
    /// Each active slide moves by 125 * 5 * Time.deltaTime per call, and inside FixedUpdate
    /// Time.deltaTime returns the fixed timestep. At Unity's default 0.02 s that is 12.5 units a
    /// step, so a 125-unit travel takes about ten steps. The stop test runs after the move, so a
    /// panel can pass its target by up to one step.
    /// </summary>
    void FixedUpdate()
    {
        if (startMoveanim)
        {

            SecondMenu.transform.localPosition -= new Vector3(125f, 0) * 5f * Time.deltaTime;
            MainMenu.transform.localPosition -= new Vector3(125f, 0) * 5f * Time.deltaTime;
            ThirdMenu.transform.localPosition -= new Vector3(125f, 0) * 5f * Time.deltaTime;
            // MainMenu, SecondMenu and ThirdMenu all move by the same amount, which keeps their
            // spacing. The slide ends once SecondMenu reaches x ≤ 0.
            if (SecondMenu.GetComponent<RectTransform>().anchoredPosition.x <= 0)
            {
                startMoveanim = false;
            }

        }
        if (thirdMoveanim)
        {
            ThirdMenu.transform.localPosition -= new Vector3(125f, 0) * 5f * Time.deltaTime;
            SecondMenu.transform.localPosition -= new Vector3(125f, 0) * 5f * Time.deltaTime;
            if (ThirdMenu.GetComponent<RectTransform>().anchoredPosition.x <= 0)
            {
                thirdMoveanim = false;
            }
        }
        if (thirdbackAnim)
        {
            newtransform.transform.localPosition += new Vector3(125f, 0) * 5f * Time.deltaTime;
            SecondMenu.transform.localPosition += new Vector3(125f, 0) * 5f * Time.deltaTime;
            // Stops once the panel is back at x ≥ 125, then hides every third-level container.
            if (newtransform.GetComponent<RectTransform>().anchoredPosition.x >= 125)
            {
                thirdbackAnim = false;
                for (int i = 0; i <= AllThirdContainers.Length - 1; i++)
                {
                    AllThirdContainers[i].SetActive(false);
                }
            }
        }
        if (startbackAnim)
        {
            newtransform.transform.localPosition += new Vector3(125f, 0) * 5f * Time.deltaTime;
            MainMenu.transform.localPosition += new Vector3(125f, 0) * 5f * Time.deltaTime;
            ThirdMenu.transform.localPosition += new Vector3(125f, 0) * 5f * Time.deltaTime;
            // Uses the same stop rule as the third-level return, after which all second-level
            // containers and bottom bars are hidden.
            if (newtransform.GetComponent<RectTransform>().anchoredPosition.x >= 125)
            {
                startbackAnim = false;
                for (int i = 0; i <= AllContainers.Length - 1; i++)
                {
                    AllContainers[i].SetActive(false);

                }
                ShutDownBottomPanels();
            }
        }
    }
    public void RefreshInfoPanel()
    {
        if (MonoSingleton<Message>.Instance.MessageBox.activeSelf)
        {
            MonoSingleton<Message>.Instance.CloseMessageBox();
        }
        // Switching off then on re-runs OnDisable and OnEnable on InfoPanel's active components.
        InfoPanel.SetActive(false);
        InfoPanel.SetActive(true);
    }
    public void SoundMessage()
    {
        MonoSingleton<Message>.Instance.CloseMessageBox();
        // SoundPP only picks the wording. Both branches use the Sound case, and confirming it
        // calls MuteSound.
        if (PlayerPrefs.HasKey("SoundPP"))
        {
            MonoSingleton<Message>.Instance.ShowResultMessage("Do you want to UnMute Sound?", MessageboxCase.Sound);
        }
        else
        {
            MonoSingleton<Message>.Instance.ShowResultMessage("Do you want to Mute Sound?", MessageboxCase.Sound);
        }
    }
    public void MusicMessage()
    {
        MonoSingleton<Message>.Instance.CloseMessageBox();
        // Likewise, MusicPP picks the wording, and confirming calls MuteMusic.
        if(PlayerPrefs.HasKey("MusicPP"))
        {
            MonoSingleton<Message>.Instance.ShowResultMessage("Do you want to UnMute Music?", MessageboxCase.Music);
        }
        else
        {
            MonoSingleton<Message>.Instance.ShowResultMessage("Do you want to Mute Music?", MessageboxCase.Music);
        }   
    }
    public void ControllerMessage()
    {
        MonoSingleton<Message>.Instance.ShowResultMessage("Is Joystick?", MessageboxCase.Tilt);
    }
    public void ChangeMenuText(string Text)
    {
        MenuName.text = Text;
    }
}
