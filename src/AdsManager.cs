/*
 * Routes rewarded-video requests to two ad providers in a fixed order of preference, with Admob
 * tried before Unity Ads. The singleton accessor creates the one instance and starts the Admob SDK
 * on first use. IsAvailable and PlayAds walk the same vendor list. PlayAds checks that some vendor
 * is ready, then plays through the first ready one. The caller always learns the outcome as a
 * PlayResult through its callback, either at once (NoReady) or later from the provider's own
 * result.
 */
using UnityEngine.Advertisements;
using System;
using UnityEngine;
using DG.Tweening;

public class AdsManager 
{
    private static AdsManager _instance;

    public enum PlayResult
    {
        OK,
        NoReady,
        Skipped,
        Failed,
    }

    public enum Vendor
    {
        Unity,
        Admob,
    }

    /// <summary>
    /// The order of entries sets the priority: IsAvailable and PlayAds stop at the first vendor
    /// that reports ready.
    /// </summary>
    private Vendor[] VendorList = new Vendor[] {
        Vendor.Admob,Vendor.Unity
    };

    private AdsManager() { }

    public static AdsManager instance
    {
        get
        {
            // Lazy creation: the first read of instance also runs Admob.Init, so the Admob SDK
            // starts before any availability check made through this manager.
            if (_instance == null)
            {
                _instance = new AdsManager(); 
				Admob.Init ();

            }
            return _instance;
        }
    }

    /// <summary>
    /// When the ad is ready, each ShowResult maps to a PlayResult inside the show callback; when it
    /// isn't, the callback gets NoReady before this method returns.
    /// </summary>
    public void PlayUnityAds(Action<PlayResult> callback)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions();
            options.resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        Debug.Log("The unity ads was successfully shown.");
                        callback(PlayResult.OK);
                        break;
                    case ShowResult.Skipped:
                        Debug.Log("The ad was skipped before reaching the end.");
                        callback(PlayResult.Skipped);
                        break;
                    case ShowResult.Failed:
                        Debug.LogError("The ad failed to be shown.");
                        callback(PlayResult.Failed);
                        break;
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.Log("ads not ready");
            callback(PlayResult.NoReady);
        }
    }


    /// <summary>
    /// Admob.IsAvailable also starts a new load when the last one failed, so an availability check
    /// can trigger an ad request.
    /// </summary>
    public bool IsAvailable()
    {
        for (int i = 0; i < VendorList.Length; i++)
        {
            switch (VendorList[i])
            {
                case Vendor.Admob:
                    if (Admob.IsAvailable())
                    {
                        Debug.Log(" 谷歌  Vendor.Admob === >");
                        return true;
                    }
                    break;
                case Vendor.Unity:
                    if (IsAvailableUnity())
                    {
                        Debug.Log(" Unity Vendor.Unity === >");
                        return true;
                    }
                    break;
            }
        }
		Debug.Log ("all ads not available");
        return false;
    }

    public bool IsAvailableUnity()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public void PlayAds(Action<PlayResult> callback)
    {
        // Returning early means callers can pass a callback without first calling IsAvailable
        // themselves.
        if (!IsAvailable())
        {
            callback(PlayResult.NoReady);
            return;
        }
        Debug.Log("播放广告............");
        // Readiness is checked again here because the first pass only returned a bool and didn't
        // record which vendor was ready.
        for (int i = 0; i < VendorList.Length; i++)
        {
            switch (VendorList[i])
            {
                case Vendor.Admob:
                    if (Admob.IsAvailable())
                    {
                        Debug.Log("播放google 广告");        
                        Admob.PlayAwardVideo(callback);
                        return;
                    }
                    break;
                case Vendor.Unity:
                        if (IsAvailableUnity())
                        {
                            Debug.Log("播放Untiy广告");
                            PlayUnityAds(callback);
                            return;
                        }
                    break;
            }
        }
        // Reached only when the earlier check found a ready vendor but this second pass finds
        // none.
        callback(PlayResult.NoReady);
    }

}
