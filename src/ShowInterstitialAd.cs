/*
 * Loads an Audience Network interstitial, shows it half a second after it finishes loading and
 * then deactivates its own GameObject. A failed load also deactivates the object. isLoaded
 * connects the load callback to ShowInterstitial.
 */
using UnityEngine;
using AudienceNetwork;

public class ShowInterstitialAd : MonoSingleton<ShowInterstitialAd> {
	private InterstitialAd interstitialAd;
	private bool isLoaded;
	private bool firsttime;

	public void Awake() {
		
		Instance = this;
		
	}

   public void Start()
    {
    }
   
    /// <summary>
    /// Each call disposes of the previous ad, then creates a new one and stores it.
    /// </summary>
    public void LoadInterstitial()
    {
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }
        this.interstitialAd = new InterstitialAd("YOUR_PLACEMENT_ID");
        this.interstitialAd.Register(this.gameObject);
        this.interstitialAd.LoadAd();
        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {

            Debug.Log("Interstitial ad loaded.");
            this.isLoaded = true;
            // Invoke calls the method by name after 0.5 seconds.
            Invoke("ShowInterstitial", 0.5f);
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);

            gameObject.SetActive(false);
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        };


    }
    public void ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // Cleared so that a later call shows nothing until another load succeeds.
            isLoaded = false;
        }
        // Runs even when no ad was loaded.
        gameObject.SetActive(false);
    
    }
    /// <summary>
    /// Releases the last ad that LoadInterstitial created.
    /// </summary>
    private void OnDestroy()
    {
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }
        Debug.Log("InterstitialAdTest was destroyed!");
    }
}
