/*
 * Exercises the game-over result panel in GameScene. RefreshResultContent fills the score, gold,
 * diamond and stat texts and ends the run. The double button plays a rewarded ad that counts the
 * rewards up to twice their value, and the revive, upgrade and home buttons act on the shared
 * GameManager. xUnit builds a new instance per test, so each test reloads the scene and starts
 * with IsGameOn true; asserting false afterwards shows the panel stopped the run.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
    const string Result = "Canvas/ResultUI";
    readonly GameManager manager;
    readonly ResultUI result;

    public ResultTests()
    {
        Load("GameScene");
        manager = GameManager.Instance();
        manager.IsGameOn = true;
        result = At<ResultUI>(Result);
    }

    [Fact]
    public void ResultsShowGoldByDifficultyEndTheRunAndReviveOnRequest()
    {
        manager.gameHardDegree = 23;
        // The last three arguments go to monsterKillCount (5), maxComboNum (7) and levelCount (3),
        // as the text array shows. At difficulty 23 a score of 900 gives 30 gold.
        result.RefreshResultContent(900, 0, true, manager.controller, 5, 7, 3);
        Assert.True(result.gameObject.activeSelf);
        Assert.False(manager.IsGameOn);
        Assert.Equal(new[] { "900", "30", "5", "3", "7" }, new[] { result.scoreText.text, result.goldText.text,
            result.monsterKillCount.text, result.levelCount.text, result.maxComboNum.text });
        // With 0 diamonds earned the diamond row stays hidden, and passing true shows the revive
        // button.
        Assert.False(Scenes.At(Result + "/DiamondRow").activeSelf);
        Assert.True(result.resurgence.activeSelf);
        Assert.True(At<Button>(Result + "/DoubleBtn").interactable);
        Assert.Equal("Image_00041", result.doubleUpBtn.sprite.name);

        // At difficulty 45 the same 900 gives only 18 gold. With both ad sources unavailable the
        // double button is disabled, and passing false offers no revive.
        manager.gameHardDegree = 45;
        RewardBasedVideoAd.Outcome = AdOutcome.Missing;
        Advertisement.Ready = false;
        result.RefreshResultContent(900, 4, false, manager.controller, 0, 0, 0);
        Assert.Equal("18", result.goldText.text);
        Assert.Equal("4", result.diamondText.text);
        Assert.True(Scenes.At(Result + "/DiamondRow").activeSelf);
        Assert.False(result.resurgence.activeSelf);
        Assert.False(At<Button>(Result + "/DoubleBtn").interactable);

        // A started run gives runPlayer a state to revive from. Resurgence restores 100 hp and
        // returns the role to Run. It also hides the panel and turns the game on, leaving the
        // difficulty at 45.
        At<TempRole>("TempRole").SetGameStart();
        manager.controller.runPlayer.curHp = 0;
        result.RefreshResultContent(900, 0, true, manager.controller, 0, 0, 0);
        Click(Result + "/Resurgence");
        Assert.False(result.gameObject.activeSelf);
        Assert.Equal(100, manager.controller.runPlayer.curHp);
        Assert.Equal(Common.RoleStatus.Run, manager.controller.runPlayer.playerStatus);
        Assert.True(manager.IsGameOn);
        Assert.Equal(45, manager.gameHardDegree);
    }

    [Fact]
    public void AnAdDoublesTheRewardsThatHomeCredits()
    {
        // At the scene's default difficulty, score 900 gives 90 gold, and the diamonds start at 4.
        result.RefreshResultContent(900, 4, false, manager.controller, 0, 0, 0);
        Host.Frame();
        // An ad closed without reward leaves the gold at 90 even after 2.1 s.
        RewardBasedVideoAd.Outcome = AdOutcome.ClosedWithoutReward;
        Click(Result + "/DoubleBtn");
        Run(2.1f);
        Assert.Equal("90", result.goldText.text);
        RewardBasedVideoAd.Outcome = AdOutcome.Rewarded;
        Click(Result + "/DoubleBtn");
        Run(1);
        // About one second into the count-up, gold sits between 130 and 140 on its way from 90 to
        // 180. Diamonds double from 4 to 8, and the button then disables, so one panel doubles
        // only once.
        Assert.InRange(int.Parse(result.goldText.text), 130, 140);
        Run(1.1f);
        Assert.Equal(new[] { "8", "180" }, new[] { result.diamondText.text, result.goldText.text });
        Assert.False(At<Button>(Result + "/DoubleBtn").interactable);
        Click(Result + "/IntensifyBtn");
        Assert.NotNull(Scenes.At("Canvas/Upgrade(Clone)"));

        // A revive and a second death on the same panel: a second ad doubles again.
        At<TempRole>("TempRole").SetGameStart();
        Click(Result + "/Resurgence");
        manager.gameHardDegree = 45;
        // The doubled results 12 and 48 mean 6 diamonds and 24 gold before the ad, for score 1234
        // at difficulty 45.
        result.RefreshResultContent(1234, 6, false, manager.controller, 0, 0, 0);
        Click(Result + "/DoubleBtn");
        Run(2.1f);
        Assert.Equal(new[] { "12", "48" }, new[] { result.diamondText.text, result.goldText.text });
        // Home must restore timeScale to 1 even from a paused game. The totals equal only this
        // panel's doubled values, with UserManager.coin holding the diamonds.
        Time.timeScale = 0;
        Click(Result + "/HomeBtn");
        Assert.Equal(new[] { 12, 48 }, new[] { UserManager.instance.coin, UserManager.instance.gold });
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RevivePanelsAdButtonFollowsAvailabilityAndPanelsGetTheirSprites()
    {
        Assert.Equal("Image_00037", At<Image>("Canvas/GamePanel/Combo7").sprite.name);
        Assert.Equal("Image_00027", At<Image>("Canvas/GamePanel/LevelHead").sprite.name);
        foreach (var ready in new[] { true, false })
        {
            Advertisement.Ready = ready;
            RewardBasedVideoAd.Outcome = ready ? AdOutcome.Rewarded : AdOutcome.Missing;
            // The panel is built inactive and activated only after hero, adv and buy are assigned,
            // because Unity defers Awake and OnEnable until the object is active. The button's
            // interactable state then follows the two ad flags.
            var go = new GameObject("RevivePanel");
            go.SetActive(false);
            var panel = go.AddComponent<RevivePanel>();
            panel.hero = go.AddComponent<Image>();
            panel.adv = new GameObject("Adv").AddComponent<Image>();
            panel.adv.gameObject.AddComponent<Button>();
            panel.buy = new GameObject("Buy").AddComponent<Image>();
            go.SetActive(true);
            Host.Frame();
            Assert.Equal("Image_00039", panel.adv.sprite.name);
            Assert.Equal(ready, panel.adv.GetComponent<Button>().interactable);
        }
    }
}
