/*
 * Drives the home scene's role chooser, the intro video and the help panel through clicks and
 * direct calls, then checks coins, strength, the chosen role and which scene is active. The class
 * implements EventReceiver.IEventReceiver so a test can register itself with EventDispatcher and
 * count Ads events.
 */
using Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest, EventReceiver.IEventReceiver
{
    [Fact]
    public void ChooserPricesFollowTheCoinsAndAnUnlockTakesThem()
    {
        // 9888 coins exactly meets role 2's price shown on its label, so the label is white; one
        // coin fewer turns it red, and a click then opens the coin dialog instead of unlocking.
        UserManager.instance.coin = 9888;
        Load("HomeScene");
        var price = At<Text>("Canvas/ChooseUi/Unlock2/Text");
        Assert.Equal("9888", price.text);
        Assert.Equal(Color.white, price.color);
        Assert.Equal(Color.red, At<Text>("Canvas/ChooseUi/Unlock1/Text").color);
        Assert.Equal("LV 1", At<Text>("Canvas/ChooseUi/Role0/Text").text);
        Assert.False(Scenes.At("Canvas/ChooseUi/Role2/Text").activeSelf);

        UserManager.instance.coin = 9887;
        Assert.Equal(Color.red, price.color);
        Click("Canvas/ChooseUi/Unlock2");
        Assert.NotNull(Scenes.At("Canvas/DialogGetCoin(Clone)"));
        Assert.False(UserManager.instance.GetRoleInfo(RoleType.JYN).unlock);

        UserManager.instance.coin = 10000;
        Click("Canvas/ChooseUi/Unlock2");
        // 10000 minus the 9888 price leaves 112.
        Assert.Equal(112, UserManager.instance.coin);
        Assert.True(UserManager.instance.GetRoleInfo(RoleType.JYN).unlock);
        Assert.False(Scenes.At("Canvas/ChooseUi/Unlock2").activeSelf);
        Assert.True(At<Button>("Canvas/ChooseUi/Role2").interactable);
        Assert.Equal("LV 1", At<Text>("Canvas/ChooseUi/Role2/Text").text);

        Click("Canvas/ChooseUi/Role2");
        Assert.Equal(RoleType.JYN, GameManager.Instance().roleType);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChooserClosesWithTheAdsEventAndMapChoiceSpendsStrength()
    {
        int ads = 0;
        EventDispatcher.AddEventHandler(EventMessageType.Ads, this, p => ads++);
        UserManager.instance.Strength = 5;
        Load("HomeScene");
        var chooser = At<ChooseUi>("Canvas/ChooseUi");
        chooser.Close();
        Assert.False(chooser.gameObject.activeSelf);
        Assert.Equal(1, ads);
        // Choosing role 1 from the map spends one strength, 5 to 4, selects MRJH and loads the
        // Level scene.
        chooser.OnChooseRoleInMap(1);
        Assert.Equal(4, UserManager.instance.Strength);
        Assert.Equal(RoleType.MRJH, GameManager.Instance().roleType);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        EventDispatcher.CleanSelfEventHanler(this);
    }

    [Fact]
    public void IntroGoesHomeAtTheClipsEndOrOnSkip()
    {
        Load(Scenes.Intro);
        // The intro is still showing at 2.8 s and has gone home by 3.1 s, so its clip ends in
        // between.
        Run(2.8f);
        Assert.Equal(Scenes.Intro, SceneManager.GetActiveScene().name);
        Run(0.3f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Load(Scenes.Intro);
        Click("Video/Skip");
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HelpCloses()
    {
        var help = new GameObject("Help").AddComponent<Help>();
        Host.Frame();
        help.Close();
        Assert.False(help.gameObject.activeSelf);
    }
}
