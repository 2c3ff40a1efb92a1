// Stand-in for the Google Mobile Ads plug-in and for the ad network: loading always succeeds at
// once, and showing prints one line instead of going to the network.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
