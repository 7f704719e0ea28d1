/*
 * Loads one full-screen interstitial when the object starts and shows it only on request.
 * RequestInterstitial builds the InterstitialAd, hooks the handlers and loads the ad, with or
 * without the "npa" = "1" extra depending on whether PlayerPrefs holds a "Consent" key.
 * ShowInterstitial does nothing if loading has not finished or has failed, and nothing in this
 * class loads a second ad. When the user closes the ad, an external store page opens through
 * Application.OpenURL.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MyInsertAd : MonoBehaviour
{

    /// <summary>
    /// This field is public, so the Inspector value replaces this initializer.
    /// </summary>
    public string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    InterstitialAd interstitial;
    void Start()
    {
        RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;


        if (PlayerPrefs.HasKey("Consent"))
        {
            AdRequest request = new AdRequest.Builder()
                                .Build();
            interstitial.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
            interstitial.LoadAd(request);
        }
    }

    public void ShowInterstitial()
    {
        // IsLoaded prevents showing before the load completes; a call that finds no ad is silently
        // dropped.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }
}
