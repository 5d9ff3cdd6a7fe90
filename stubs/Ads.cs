// Stand-ins for the ad services (Google Mobile Ads and Unity Ads): no network; they print which
// ad was shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class InterstitialAd
    {
        private bool loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>An interstitial shows once; it must be loaded again for the next time.</summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("Ad shown: AdMob interstitial");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("Ad shown: Unity Ads video");
        }
    }
}
