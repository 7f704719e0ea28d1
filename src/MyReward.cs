/*
 * Loads one rewarded video at Start and grants a coin when the SDK reports the reward.
 * RequestRewardedAd wires the handlers and loads the ad with "npa" = "1" unless PlayerPrefs holds
 * a "Consent" key. ShowRewardAd plays the ad only once it has loaded. HandleUserEarnedReward adds
 * one to GameManager._coin, saves it to "COIN" and shows a message on the player's defendUI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MyReward : MonoBehaviour
{

    public string rewardAdId = "YOUR_REWARDED_AD_UNIT_ID";
    RewardedAd rewardAd;
    void Start()
    {
      
        RequestRewardedAd();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void RequestRewardedAd()
    {

        rewardAd = new RewardedAd(rewardAdId);
        rewardAd.OnAdLoaded += HandleOnAdLoaded;
        rewardAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardAd.OnAdFailedToShow += HanleOnAdFailedToShow;
        rewardAd.OnAdOpening += HandleOnAdOpened;
        rewardAd.OnAdClosed += HandleOnAdClosed;
        rewardAd.OnUserEarnedReward += HandleUserEarnedReward;

        if (PlayerPrefs.HasKey("Consent"))
        {
            AdRequest request = new AdRequest.Builder()
                                .Build();
            rewardAd.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
            rewardAd.LoadAd(request);
        }
    }

    /// <summary>
    /// Does nothing if the ad has not loaded yet or failed to load.
    /// </summary>
    public void ShowRewardAd()
    {
        if (rewardAd.IsLoaded())
        {
            rewardAd.Show();
        }
    }
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        // Also sets isDefend, which makes PlayerHP ignore bullet damage until DestoryWuDi clears
        // it.
        PlayerCtrl.instance.isDefend = true;
        PlayerCtrl.instance.defendUI.SetActive(true);
        PlayerCtrl.instance.defendUI.transform.Find("Defend").GetComponent<Text>().text = "Congratulations,get the money!";
        // The gain is fixed at one coin; the reward amount and type from the SDK are only logged.
        // Saving right away matters because GameManager.Update reloads _coin from "COIN" every
        // frame.
        GameManager.instance._coin += 1;
        PlayerPrefs.SetInt("COIN", GameManager.instance._coin);
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardedAdRewarded event received for "
                        + amount.ToString() + " " + type);
    }
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");

    }

    public void HanleOnAdFailedToShow(object sender, AdErrorEventArgs args)
    {
    }
    /// <summary>
    /// Unlike the banner and interstitial classes, this handler takes AdErrorEventArgs, matching
    /// the RewardedAd event.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }
}
