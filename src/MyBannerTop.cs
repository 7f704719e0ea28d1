/*
 * Follows the same flow as MyBanner but places the banner at the top of the screen, under its own
 * ad unit field. Start requests the banner; RequestBanner subscribes the print-only handlers and
 * loads one ad; OnDestroy removes the view. A missing "Consent" key in PlayerPrefs adds "npa" =
 * "1" to the request, asking the SDK for non-personalized ads.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MyBannerTop : MonoBehaviour
{

    /// <summary>
    /// This is a serialized public field, so the constructor below receives the scene's Inspector
    /// value, if one is set.
    /// </summary>
    public string bannerId = "YOUR_TOP_BANNER_AD_UNIT_ID";
    BannerView banner;

    // Start is called before the first frame update
    void Start()
    {

        RequestBanner();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The banner stays on screen past its scene, so it is destroyed with this object.
    /// </summary>
    void OnDestroy()
    {
        banner.Destroy();
    }

    private void RequestBanner()
    {
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        banner.OnAdLoaded += HandleOnAdLoaded;
        banner.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        banner.OnAdOpening += HandleOnAdOpened;
        banner.OnAdClosed += HandleOnAdClosed;
        banner.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        // Presence alone counts: any stored "Consent" value, whatever it is, leads to the plain
        // request.
        if (PlayerPrefs.HasKey("Consent"))
        {
            AdRequest request = new AdRequest.Builder()
                                .Build();
            banner.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
            banner.LoadAd(request);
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
