/*
 * Stand-in for the mobile ad service's API, not the service: there is no network, a load succeeds
 * at once, and Show writes a line in place of the interstitial.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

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

        // An interstitial shows once; the next needs a new request.
        public void Show()
        {
            loaded = false;
            Console.WriteLine("Interstitial ad shown (" + adUnitId + ")");
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
