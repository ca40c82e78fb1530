/*
 * Tests the shops and dialogs opened from HomeScene: buying gold with diamonds (UserManager.coin)
 * behind a confirm dialog; buying diamonds via CoinShop's and CoinShopAnySDK's IAPExternalCall
 * callback or a Unity IAP store; the test shop's totals; the get-diamond dialog and its reward
 * panel; and the plain confirm and alert dialogs. Every credit is read back from UserManager and
 * the shop's Value texts.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest, EventReceiver.IEventReceiver
{
    const string Shop = "Canvas/CoinShop(Clone)";

    public ShopTests() { Load("HomeScene"); }

    /// <summary>
    /// A minimal store whose products the test sets directly. GetExtension returns the object
    /// itself for any extension, which covers IAppleExtensions with a no-op deferred listener.
    /// </summary>
    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public ProductCollection products { get; set; }
        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
    }

    /// <summary>
    /// A consumable whose metadata carries the given price string, currency USD and localized price
    /// 1.
    /// </summary>
    static Product Product(string id, string price)
    {
        return new Product(new ProductDefinition(id, ProductType.Consumable), new ProductMetadata(price, "", "", "USD", 1));
    }

    [Fact]
    public void GoldIsBoughtWithCoinsOnlyOnConfirm()
    {
        // 150 diamonds cover one 100-diamond purchase of 1000 gold, but not a second.
        UserManager.instance.coin = 150;
        MonoSingleton<UIManager>.Instance().SendMessage("CreateUI", "Prefabs/UI/CoinShop");
        Host.Frame();
        Assert.Equal("100", At<Text>(Shop + "/BuyGold2/Price").text);
        Click(Shop + "/BuyGold2");
        Assert.Equal("花费100钻石购买1000金币？", At<Text>("Canvas/DlgConfirm(Clone)/Message").text);
        // Cancel closes the dialog without spending anything.
        Click("Canvas/DlgConfirm(Clone)/Cancel");
        Host.Frame();
        Assert.Null(Scenes.At("Canvas/DlgConfirm(Clone)"));
        Assert.Equal(0, UserManager.instance.gold);
        Click(Shop + "/BuyGold2");
        Click("Canvas/DlgConfirm(Clone)/OK");
        Assert.Equal(new[] { 50, 1000 }, new[] { UserManager.instance.coin, UserManager.instance.gold });
        Assert.Equal("50", At<Text>(Shop + "/Coin/Value").text);
        Assert.Equal("1000", At<Text>(Shop + "/Gold/Value").text);
        Host.Frame();
        // With 50 diamonds left, the shop shows the Text_00029 alert instead of a confirm dialog.
        Click(Shop + "/BuyGold2");
        Assert.Equal("钻石不足", At<Text>("Canvas/DlgAlert(Clone)/Message").text);
        Assert.Null(Scenes.At("Canvas/DlgConfirm(Clone)"));
    }

    [Fact]
    public void DiamondsAreBoughtThroughAnySDKOneAtATime()
    {
        MonoSingleton<UIManager>.Instance().LoadBuyColdShop();
        Host.Frame();
        Assert.Equal("￥28", At<Text>(Shop + "/Item2/Price").text);
        // The alert's GotoShop opens a second CoinShop. Closing that second one leaves the first
        // for the rest of the test.
        DlgAlert.Show("");
        Click("Canvas/DlgAlert(Clone)/GotoShop");
        Host.Frame();
        Scenes.At("Canvas").GetComponentsInChildren<CoinShop>()[1].OnClose();
        Host.Frame();
        // A pending payment shows Mask, and another Buy meanwhile only logs a message. The mask
        // clears after a frame with nothing credited.
        Click(Shop + "/Item1");
        Assert.True(Scenes.At(Shop + "/Mask").activeSelf);
        Assert.Contains("当前支付尚未完成", Output(() => Click(Shop + "/Item2")));
        Host.Frame();
        Assert.False(Scenes.At(Shop + "/Mask").activeSelf);
        Assert.Equal(0, UserManager.instance.coin);
        var shop = At<CoinShop>(Shop);
        // An index past the items logs a parameter error and shows no mask.
        Assert.Contains("参数错误", Output(() => shop.Buy(4)));
        Assert.False(Scenes.At(Shop + "/Mask").activeSelf);
        // Buy(2) followed by a code=0 callback credits 75000 and refreshes the value text.
        shop.Buy(2);
        shop.SendMessage("IAPExternalCall", "code=0&msg=paid");
        Assert.Equal(75000, UserManager.instance.coin);
        Assert.Equal("75000", At<Text>(Shop + "/Coin/Value").text);
        Assert.False(Scenes.At(Shop + "/Mask").activeSelf);
    }

    [Fact]
    public void StorePurchasesCreditTheirCoinsAndPricesShow()
    {
        int ads = 0;
        EventDispatcher.AddEventHandler(EventMessageType.Ads, this, p => ads++);
        // Without an initialized store the shop logs Billing disabled! and keeps its default texts
        // until OnInitialized.
        Assert.Contains("Billing disabled!", Output(() => MonoSingleton<UIManager>.Instance().LoadBuyColdShop()));
        var shop = At<CoinShop>(Shop);
        // Item1 takes the first product's price and shows 120000; Item2 takes the second's price
        // and shows 30000.
        var store = new Store { products = new ProductCollection(new[] { Product("com.elravik.cash7.coins1200", "$9.99"), Product("other", "$1") }) };
        shop.OnInitialized(store, store);
        Assert.Equal("$9.99", At<Text>(Shop + "/Item1/Price").text);
        Assert.Equal("120000", At<Text>(Shop + "/Item1/Text").text);
        Assert.Equal("$1", At<Text>(Shop + "/Item2/Price").text);
        Assert.Equal("30000", At<Text>(Shop + "/Item2/Text").text);
        // Only the first product's purchase credits diamonds. The unknown id adds nothing, leaving
        // 120000.
        Assert.Equal(PurchaseProcessingResult.Complete, shop.ProcessPurchase(new PurchaseEventArgs(store.products.all[0])));
        shop.ProcessPurchase(new PurchaseEventArgs(store.products.all[1]));
        Assert.Equal(120000, UserManager.instance.coin);
        // Closing the shop destroys it and raises exactly one Ads event.
        shop.OnClose();
        Host.Frame();
        Assert.Null(Scenes.At(Shop));
        Assert.Equal(1, ads);
        EventDispatcher.CleanSelfEventHanler(this);
    }

    [Fact]
    public void AnySDKShopShowsItsProductsAndCreditsAPayment()
    {
        var root = WithTexts("Shop", "Item1/Price", "Item1/Text", "Item4/Price", "Coin/Value", "Mask");
        var shop = root.AddComponent<CoinShopAnySDK>();
        root.SetActive(true);
        // CoinShopAnySDK fills its own prices and amounts, such as Item1 at ￥6 for 6000 and Item4
        // at ￥128.
        Assert.Equal("￥6", root.transform.Find("Item1/Price").GetComponent<Text>().text);
        Assert.Equal("6000", root.transform.Find("Item1/Text").GetComponent<Text>().text);
        Assert.Equal("￥128", root.transform.Find("Item4/Price").GetComponent<Text>().text);
        // Buy(0) with no callback shows the mask, then clears it after a frame with coin still 0.
        shop.Buy(0);
        Assert.True(root.transform.Find("Mask").gameObject.activeSelf);
        Host.Frame();
        Assert.False(root.transform.Find("Mask").gameObject.activeSelf);
        Assert.Equal(0, UserManager.instance.coin);
        // Only one payment is pending at a time, so the single successful callback credits 150000
        // once.
        shop.Buy(3);
        shop.Buy(0);
        shop.SendMessage("IAPExternalCall", "code=0&msg=paid");
        Assert.Equal("150000", root.transform.Find("Coin/Value").GetComponent<Text>().text);
        // Negative indices are rejected with the parameter-error message.
        Assert.Contains("参数错误", Output(() => shop.Buy(-1)));
    }

    [Fact]
    public void TestShopAddsCoinsAndTotalCost()
    {
        var root = WithTexts("Shop", "Coin/Value", "TotalCost");
        var shop = root.AddComponent<CoinShopTest>();
        root.SetActive(true);
        // BuyItem1 and BuyItem4 together credit 36000 and add 21 to totalCost, which the TotalCost
        // text reports.
        shop.BuyItem1();
        shop.BuyItem4();
        Assert.Equal(new[] { 36000, 21 }, new[] { UserManager.instance.coin, UserManager.instance.totalCost });
        Assert.Equal("36000", root.transform.Find("Coin/Value").GetComponent<Text>().text);
        Assert.Equal("测试充值统计：21元", root.transform.Find("TotalCost").GetComponent<Text>().text);
    }

    [Fact]
    public void GetCoinDialogLeadsToAnAdRewardOrTheShop()
    {
        int revive = 0;
        EventDispatcher.AddEventHandler(EventMessageType.RefreshRevive, this, p => revive++);
        // With neither ad source ready, the AdButton is disabled and GetAdCoin opens no reward
        // panel.
        RewardBasedVideoAd.Outcome = AdOutcome.Missing;
        Advertisement.Ready = false;
        DialogGetCoin.Create();
        var dialog = At<DialogGetCoin>("Canvas/DialogGetCoin(Clone)");
        Assert.False(At<Button>("Canvas/DialogGetCoin(Clone)/Panel/GameObject/AdButton").interactable);
        Assert.Equal("获取钻石", dialog.title.text);
        dialog.GetAdCoin();
        Assert.Null(Scenes.At("Canvas/RewardtPanel(Clone)"));

        RewardBasedVideoAd.Outcome = AdOutcome.Rewarded;
        // Deactivating and reactivating the dialog makes it check ad availability again.
        dialog.gameObject.SetActive(false);
        dialog.gameObject.SetActive(true);
        Assert.True(At<Button>("Canvas/DialogGetCoin(Clone)/Panel/GameObject/AdButton").interactable);
        Click("Canvas/DialogGetCoin(Clone)/Panel/GameObject/AdButton");
        Assert.NotNull(Scenes.At("Canvas/RewardtPanel(Clone)"));
        Host.Frame();
        // ToBuyGold opens the coin shop over the dialog. Close then destroys the dialog and fires
        // RefreshRevive once.
        Click("Canvas/DialogGetCoin(Clone)/Panel/GameObject/ToBuyGold");
        Assert.NotNull(Scenes.At(Shop));
        Click("Canvas/DialogGetCoin(Clone)/Panel/Close");
        Host.Frame();
        Assert.Null(Scenes.At("Canvas/DialogGetCoin(Clone)"));
        Assert.Equal(1, revive);
        EventDispatcher.CleanSelfEventHanler(this);
    }

    [Fact]
    public void RewardCreditsItsRollsAndCountsUpUntilClosed()
    {
        // CreateUI parents the panel to Canvas. After its first frame, the rolled diamonds (20–40)
        // and gold (40–70) are already in UserManager.
        var panel = MonoSingleton<UIManager>.Instance().CreateUI<RewardPanel>("Prefabs/UI/RewardtPanel");
        Assert.Equal("Canvas", panel.transform.parent.name);
        Host.Frame();
        int diamond = UserManager.instance.coin, gold = UserManager.instance.gold;
        Assert.InRange(diamond, 20, 40);
        Assert.InRange(gold, 40, 70);
        // The gold text counts up toward the total: after 1 s it shows (int)(gold × (1 + 1/60) /
        // 2), so 60 gold reads +30.
        Run(1);
        Assert.Equal("+" + (int)(gold * (1f + 1f / 60) / 2), panel.coin_text.text);
        // The first BtnClose jumps to the full values and scales the text to 0.8 but keeps the
        // panel; the second destroys it.
        panel.BtnClose();
        Assert.Equal("+" + diamond, panel.diamond_text.text);
        Assert.Equal("+" + gold, panel.coin_text.text);
        Assert.Equal(0.8f, panel.coin_text.transform.localScale.x, 3);
        Host.Frame();
        Assert.True(panel);
        panel.BtnClose();
        Host.Frame();
        Assert.False(panel);
    }

    [Fact]
    public void DialogsAnswerAndGo()
    {
        int answer = -1;
        // The callback receives 1 for OK and 0 for Cancel, and the dialog is gone after OK.
        DlgConfirm.Show("sure?", r => answer = r);
        Host.Frame();
        Assert.Equal("sure?", At<Text>("Canvas/DlgConfirm(Clone)/Message").text);
        Assert.Equal("Image_00050", At<Image>("Canvas/DlgConfirm(Clone)/OK").sprite.name);
        Click("Canvas/DlgConfirm(Clone)/OK");
        Host.Frame();
        Assert.Equal(1, answer);
        Assert.Null(Scenes.At("Canvas/DlgConfirm(Clone)"));
        DlgConfirm.Show("sure?", r => answer = r);
        Click("Canvas/DlgConfirm(Clone)/Cancel");
        Assert.Equal(0, answer);

        // Both alert buttons close the alert, and GotoShop also opens the coin shop.
        DlgAlert.Show("short");
        Assert.Equal("short", At<Text>("Canvas/DlgAlert(Clone)/Message").text);
        Click("Canvas/DlgAlert(Clone)/OK");
        Host.Frame();
        Assert.Null(Scenes.At("Canvas/DlgAlert(Clone)"));
        DlgAlert.Show("short");
        Click("Canvas/DlgAlert(Clone)/GotoShop");
        Host.Frame();
        Assert.Null(Scenes.At("Canvas/DlgAlert(Clone)"));
        Assert.NotNull(Scenes.At(Shop));
    }
}
