// Stand-in for the mobile ads SDK's API (GoogleMobileAds.Api) that MainosManager talks to: a
// banner, an interstitial and the rewarded video. Every ad loads at once when asked; a shown ad
// closes at once, and the rewarded video reports its reward before it closes. A shown ad is used
// up until loaded again. Nothing is drawn.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs
    {
        public string Type = "revive";
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { }

        public void Destroy() { }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        /// <summary>A fresh video for the host's next run, without the last run's listeners.</summary>
        internal static void Reset() { Instance = new RewardBasedVideoAd(); }

        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
