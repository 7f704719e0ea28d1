/*
 * A second interstitial loader with its own ad unit field; it matches MyInsertAd except that
 * closing the ad only logs. Start triggers one load, and the request adds "npa" = "1" when
 * PlayerPrefs lacks a "Consent" key. ShowInterstitial shows the ad only if that load has completed
 * and otherwise returns without effect. The handlers print each ad event to the console.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MyInsertAd1 : MonoBehaviour
{

    public string interstitialId = "YOUR_SECOND_INTERSTITIAL_AD_UNIT_ID";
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


        // Only whether the key exists matters; the stored value is not read.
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

    /// <summary>
    /// No new request is issued here after a show, so later calls depend on that single load.
    /// </summary>
    public void ShowInterstitial()
    {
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

    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }
}
