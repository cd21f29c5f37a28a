using UnityEngine;
using TapjoyUnity;
using UnityEngine.UI;

/// <summary>
/// Connects to Tapjoy and handles the offer wall placement and its currency and content events.
/// </summary>
public class TapJoyManager : MonoBehaviour {

    public bool shouldPreload = false;
    public bool contentIsReadyForPlacement;

    int RewardAmount;
    /// <summary>
    /// Static, so one placement is shared by all instances and survives scene loads.
    /// </summary>
    public static TJPlacement offerWallPlacement;

    void Start () {
        Tapjoy.Connect("TAPJOY_SDK_KEY_PRIMARY");
    }

    /// <summary>
    /// Subscriptions are made on enable and removed in OnDisable so handlers do not pile up.
    /// </summary>
    void OnEnable ()
    {
        // listen to Tapjoy Connect events
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;
        // listen to Tapjoy currency events
        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
        Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
        Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
        Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
        Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
        Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
        // listen to Tapjoy placement events
        TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentShow += HandlePlacementContentShow;
        TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
        TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest += HandleOnRewardRequest;
    }

    void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
    }

    void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
        Debug.Log("C#: HandleOnRewardRequest");
        // You can consume the itemId and/or quantity (if you passed it in TJPlacement.URL) here.
        // Once you are done with consumption, call request.Completed() to resolve the click and open URL to the reward
        request.Completed();
    }

    void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
        // You can consume the productId here. Once you are done with consumption, call request.Completed() to resolve the click and open URL to the IAP product
        request.Completed();
    }

    void HandlePlacementContentDismiss(TJPlacement placement)
    {
       
    }

    void HandlePlacementContentShow(TJPlacement placement)
    {
    }

    void HandlePlacementContentReady(TJPlacement placement)
    {
        // Shows content as soon as it is ready; without content only a log line is written.
        if (placement.IsContentAvailable())
        {
            placement.ShowContent();
        }
        else
        {
            Debug.Log("C#: no content");
        }
    }

    void HandlePlacementRequestSuccess(TJPlacement placement)
    {
        // Only the offer wall placement is shown on request success; other placements wait for
        // content-ready.
        if (placement.GetName() == "DCP_OfferWall")
        {
            placement.ShowContent();
        }        
    }

    void HandleAwardCurrencyResponseFailure(string errorMessage)
    {
        
    }

    void HandleAwardCurrencyResponse(string currencyName, int balance)
    {
        
        // The handler is removed before it is added, so it stays subscribed once however many
        // awards arrive.
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
    }

    void HandleSpendCurrencyResponseFailure(string errorMessage)
    {
       
    }

    void HandleSpendCurrencyResponse(string currencyName, int balance)
    {
    }

    public void HandleEarnedCurrency(string currencyName, int amount)
    {
        // The earned amount is stored here but not credited to the shop in this class.
        RewardAmount = amount;

        // this will show the system generated default "You've earned" alert
       Tapjoy.ShowDefaultEarnedCurrencyAlert();
    }


    void HandleGetCurrencyBalanceResponseFailure(string errorMessage)
    {
       
    }

    void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);
    }

    void OnDisable ()
    {
        // stop listening to Tapjoy Connect events
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= HandleConnectFailure;
        // stop listening to Tapjoy currency events
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
        Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
        Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
        Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
        Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
        Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
        // stop listening to Tapjoy placement events
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
        TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
    }

    void HandleConnectFailure()
    {
    }

    void HandleConnectSuccess()
    {
        // sdk is connected, do my Tapjoy sdk requests here
        if (!Tapjoy.IsConnected)
        {
            Tapjoy.Connect("TAPJOY_SDK_KEY_SECONDARY");
        }
    }
    /// <summary>
    /// The first call creates and requests the placement; later calls request the stored one again
    /// and show it.
    /// </summary>
    public void OfferWall()
    {
        if (offerWallPlacement != null)
        {
            // Shown content is used up, and a failed request left none, so each opening asks anew.
            offerWallPlacement.RequestContent();
            offerWallPlacement.ShowContent();
        }
        else
        {
            // Connects again before creating the placement, even if a connection already exists.
            Tapjoy.Connect("TAPJOY_SDK_KEY_SECONDARY");
            offerWallPlacement = TJPlacement.CreatePlacement("DCP_OfferWall");

            if (offerWallPlacement != null)
            {
                offerWallPlacement.RequestContent();
                // ShowContent right after RequestContent may find nothing loaded yet; the success
                // and ready handlers show the wall once it arrives.
                offerWallPlacement.ShowContent();
            }
        }

    }
}
