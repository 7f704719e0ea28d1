// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): an ad loads at once, printing its unit id
// and request extras, and showing it plays its events in order, with no network and no screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdFailedToLoadEventArgs : AdErrorEventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>
    /// What the banner, interstitial and rewarded formats share.
    /// </summary>
    public class Ad
    {
        readonly string adUnitId;
        bool loaded;
#pragma warning disable CS0067 // the stand-in never fails or leaves the application
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
#pragma warning restore CS0067
        public event EventHandler<Reward> OnUserEarnedReward;

        public Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad " + adUnitId + " requested with {" + string.Join(", ", request.extras.Select(e => e.Key + "=" + e.Value)) + "}");
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Opens, grants a rewarded ad's reward, and closes.
        /// </summary>
        public void Show()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // Every format here raises one fixed coin reward. The real SDK gives rewards only from
            // rewarded formats, with the type and amount set for the ad unit.
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "coin", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Console.WriteLine("Ad " + adUnitId + " destroyed");
        }
    }

    public class BannerView : Ad
    {
        /// <summary>
        /// The size and position are ignored here, unlike the real SDK, which places the banner on
        /// screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class RewardedAd : Ad
    {
        public RewardedAd(string adUnitId) : base(adUnitId)
        {
        }
    }
}
