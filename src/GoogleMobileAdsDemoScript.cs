using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads. MainMenu and GameController find it in their scene and call ShowAd:
/// "Interstitial" shows the AdMob interstitial loaded at start, "Unity" shows a Unity Ads video.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private InterstitialAd interstitial;

    void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd();
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowAd(string AdType)
    {
        if (AdType == "Interstitial")
        {
            // An interstitial shows only once, so the next one is loaded straight after.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
        }
        else if (AdType == "Unity")
        {
            Advertisement.Show();
        }
    }
}
