/*
 * Exercises the ad player's fallback order: AdMob rewarded video first, then Unity Ads, then
 * NoReady. Tests set static switches on RewardBasedVideoAd and Advertisement to choose each ad's
 * outcome, pass results.Add as the callback and compare the collected PlayResult values in order.
 * Unset clears private static fields by reflection so the manager and AdMob start over.
 */
using System.Collections.Generic;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static AdsManager.PlayResult;

public class AdsTests : GameTest
{
    /// <summary>
    /// xUnit builds a fresh AdsTests object for each test, so this list starts empty every time and
    /// holds the callbacks' results in call order.
    /// </summary>
    readonly List<AdsManager.PlayResult> results = new List<AdsManager.PlayResult>();

    [Fact]
    public void AdmobPlaysFirstThenUnityAdsThenNothing()
    {
        var ads = AdsManager.instance;
        Assert.Contains("播放google 广告", Output(() => ads.PlayAds(results.Add)));
        RewardBasedVideoAd.Outcome = AdOutcome.ClosedWithoutReward;
        ads.PlayAds(results.Add);
        RewardBasedVideoAd.Outcome = AdOutcome.Missing;
        Assert.True(ads.IsAvailable());
        Assert.Contains("播放Untiy广告", Output(() => ads.PlayAds(results.Add)));
        Advertisement.Ready = false;
        Assert.False(ads.IsAvailable());
        ads.PlayAds(results.Add);
        Admob.PlayAwardVideo(results.Add);
        // Traced: the default outcome gives OK, ClosedWithoutReward gives Skipped, a missing AdMob
        // ad falls through to Unity Ads for OK, and with Unity Ads not ready both PlayAds and the
        // direct AdMob call give NoReady.
        Assert.Equal(new[] { OK, Skipped, OK, NoReady, NoReady }, results);
    }

    /// <summary>As on a fresh start: nothing has set the ads up yet.</summary>
    static void Unset()
    {
        typeof(AdsManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Admob).GetField("rewardVideoAd", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void AdmobLoadsAgainAfterItsFirstLoadFailed()
    {
        Unset();
        RewardBasedVideoAd.Outcome = AdOutcome.Missing;
        // The manager is created while AdMob has no ad, so its first load fails; the later OK,
        // with Unity Ads off, can only come from AdMob loading again.
        var ads = AdsManager.instance;
        RewardBasedVideoAd.Outcome = AdOutcome.Rewarded;
        Advertisement.Ready = false;
        ads.PlayAds(results.Add);
        Assert.Equal(new[] { OK }, results);
    }

    [Fact]
    public void UnityAdsResultsMapToPlayResults()
    {
        foreach (var result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.Result = result;
            AdsManager.instance.PlayUnityAds(results.Add);
        }
        Advertisement.Ready = false;
        AdsManager.instance.PlayUnityAds(results.Add);
        Assert.Equal(new[] { OK, Skipped, Failed, NoReady }, results);
    }

    static TestAD Panel(GameObject hidden)
    {
        var go = new GameObject("TestAD");
        // Deactivating first means AddComponent does not wake the panel, so its buttons, text and
        // objects are set before it first runs on SetActive(true).
        go.SetActive(false);
        var panel = go.AddComponent<TestAD>();
        panel.left = new GameObject("Left").AddComponent<Button>();
        panel.right = new GameObject("Right").AddComponent<Button>();
        panel.text = new GameObject("Text").AddComponent<Text>();
        panel.objects = new[] { hidden };
        go.SetActive(true);
        Host.Frame();
        return panel;
    }

    static void Press(TestAD panel, string presses)
    {
        foreach (var press in presses) (press == 'L' ? panel.left : panel.right).onClick.Invoke();
    }

    [Fact]
    public void AdTestPanelLabelsAvailabilityAndTheSecretShowsItsObjects()
    {
        // The game sets the ads up when it starts.
        Unset();
        Load("HomeScene");
        var hidden = new GameObject("Hidden");
        hidden.SetActive(false);
        var wrong = Panel(hidden);
        wrong.GoogleAD();
        Assert.Equal("goole  ads ", wrong.text.text);
        Advertisement.Ready = false;
        wrong.UnityAD();
        Assert.Equal(" no unity ads", wrong.text.text);
        // This twelve-press sequence differs from the right one at the eleventh press, so the
        // hidden object stays off.
        Press(wrong, "LLLRRRLLLRRL");
        Assert.False(hidden.activeSelf);
        var right = Panel(hidden);
        Press(right, "LLLRRRLLLR");
        Assert.False(hidden.activeSelf);
        Press(right, "L");
        Assert.True(hidden.activeSelf);
    }
}
