using UnityEngine;
using GoogleMobileAds.Api;

public class AdsScript : MonoBehaviour
{
    public string adUnitId = "ca-app-pub-3940256099942544/1033173712";
    private InterstitialAd interstitial;

    void Start()
    {
        requestInterstitial();
    }

    void requestInterstitial()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// An interstitial is shown only once, so a fresh one is requested after each show.
    /// </summary>
    public void showAds()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        interstitial.Destroy();
        requestInterstitial();
    }
}
