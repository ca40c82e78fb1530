// Stand-in for the Google Mobile Ads plug-in's rewarded video: no network; an ad loads at once and ends rewarded.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Starts the SDK with a fresh rewarded video.</summary>
        public static void Initialize(string appId) { RewardBasedVideoAd.Instance = new RewardBasedVideoAd(); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>What the ads do: the default, or what a test's own call says.</summary>
    public enum AdOutcome { Rewarded, ClosedWithoutReward, Missing }

    public class RewardBasedVideoAd
    {
        /// <summary>Set only by a test's own call.</summary>
        public static AdOutcome Outcome = AdOutcome.Rewarded;
        public static RewardBasedVideoAd Instance { get; internal set; }

        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed;
        /// <summary>Never raised: no ad here is clicked.</summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = Outcome != AdOutcome.Missing;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() { return loaded && Outcome != AdOutcome.Missing; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (Outcome == AdOutcome.Rewarded) OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
