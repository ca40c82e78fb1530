using System;
using GoogleMobileAds.Api;
using DG.Tweening;
using UnityEngine;

public static class Admob
{
    private static RewardBasedVideoAd rewardVideoAd;

    private static Action<AdsManager.PlayResult> currentListener;
    /// <summary>
    /// This flag tells OnAdClosed whether a reward already came; without it a finished ad would
    /// also report Skipped.
    /// </summary>
    private static bool isReceiveReward = false;
    /// <summary>
    /// Set when the last load failed, so IsAvailable asks again; a load under way is left to finish.
    /// </summary>
    private static bool isLoadFailed = false;


    public static void Init()
    {

		string appId = "ca-app-pub-0000000000000000~0000000000";
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        rewardVideoAd = RewardBasedVideoAd.Instance;
        // Called when an ad request has successfully loaded.
        rewardVideoAd.OnAdLoaded += OnAdLoaded;
        // Called when an ad request failed to load.
        rewardVideoAd.OnAdFailedToLoad += OnAdFailedToLoad;
        // Called when an ad is shown.
        rewardVideoAd.OnAdOpening += OnAdOpening;
        // Called when the ad starts to play.
        rewardVideoAd.OnAdStarted += OnAdStarted;
        // Called when the user should be rewarded for watching a video.
        rewardVideoAd.OnAdRewarded += OnAdRewarded;
        // Called when the ad is closed.
        rewardVideoAd.OnAdClosed += OnAdClosed;
        // Called when the ad click caused the user to leave the application.
        rewardVideoAd.OnAdLeavingApplication += OnAdLeavingApplication;
        // A video is requested straight after setup so one can be ready by the first play.
        RequestRewardedVideo();
    }
    static void RequestRewardedVideo()
    {
		string adsId = "ca-app-pub-0000000000000000/0000000000";
        AdRequest request = new AdRequest.Builder().Build();
        isLoadFailed = false;
        rewardVideoAd.LoadAd(request, adsId);
    }

    private static void OnAdRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("===== on ad rewarded: type=" + type + " amount=" + amount);
        isReceiveReward = true;
        // currentListener is only set by PlayAwardVideo, so a reward is only expected after that
        // call.
        currentListener(AdsManager.PlayResult.OK);
    }

    private static void OnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("===== on ad loaded");
    }
    private static void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("===== on ad failed to load: " + args.Message);
        isLoadFailed = true;
    }

    private static void OnAdOpening(object sender, EventArgs args)
    {
        Debug.Log("===== on ad opening");
    }

    private static void OnAdStarted(object sender, EventArgs args)
    {
        Debug.Log("===== on ad started");
    }

    private static void OnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("===== on ad closed");
        if(isReceiveReward == false)
            currentListener(AdsManager.PlayResult.Skipped);
        // A new video is loaded after each close, since a shown ad cannot be shown again.
        RequestRewardedVideo();
    }

    private static void OnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("===== on ad leaving application");
    }

    public static bool IsAvailable()
    {
        // A load that failed is asked for again here, since only a close requests the next one.
        if (isLoadFailed)
            RequestRewardedVideo();
        return rewardVideoAd.IsLoaded();
    }

    public static void PlayAwardVideo(Action<AdsManager.PlayResult> result)
    {
        // The flag is cleared and the listener stored before Show, so this play's callbacks use
        // them.
        isReceiveReward = false;
        currentListener = result;
        if (rewardVideoAd.IsLoaded())
        {
            rewardVideoAd.Show();
        }
        else
        {
            // If no ad is loaded the caller hears NoReady at once and nothing is shown.
            result (AdsManager.PlayResult.NoReady);
        }
    }
}
