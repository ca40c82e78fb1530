/*
 * Runs a shop panel with two buying paths. Real-money payments go through AnySDK, and the result
 * comes back as a message to IAPExternalCall. In-game exchanges spend UserManager coin for gold
 * after a DlgConfirm prompt. Awake fills the labels, wires every button, initializes AnySDK and
 * starts Unity IAP with the consumables in ProductValueDict, whose callbacks refresh prices and
 * credit coin. A child named Mask is shown while a payment is pending and hidden by each
 * completion or failure callback, and OnEnable/OnDisable keep the coin and gold readouts
 * subscribed to UserManager only while the panel is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using anysdk;

/// <summary>
/// Implements IStoreListener so that this same component receives every Unity IAP callback after
/// Awake passes it to UnityPurchasing.Initialize.
/// </summary>
public class CoinShop : MonoBehaviour, IStoreListener  {

    public Image title,more1,more2,more3;
    public Text wait;      
    public Button close;
    [SerializeField]
    private Button buyGold, buyGold0 ,buyGold1, buyGold2, buyCoin0, buyCoin1, buyCoin2, buyCoin3;
    [SerializeField]
    private Text[] prices, values;

    /// <summary>
    /// Coin cost of each exchange tier, paired by index with itemValues; tier 2, for example, costs
    /// 1000 coin and yields 10000 gold.
    /// </summary>
    private int[] itemPrices = new int[4] { 10, 100, 1000, 10000 };
    private int[] itemValues = new int[4] { 100, 1000, 10000, 100000 };

    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private bool m_PurchaseInProgress;
    /// <summary>
    /// Maps each Unity IAP product id to the coin it grants, which is the id's trailing number
    /// times 100, so the coins1200 id grants 120000. Its keys are also the only products registered
    /// with Unity IAP in Awake.
    /// </summary>
    private static Dictionary<string, int> ProductValueDict = new Dictionary<string, int>()
    {
        { "com.elravik.cash7.coins200", 200*100 },
        { "com.elravik.cash7.coins1200", 1200*100 },
        { "com.elravik.cash7.coins5500", 5500*100 },
        { "com.elravik.cash7.coins13500", 13500*100 },
    };

    private const string appKey = "YOUR_ANYSDK_APP_KEY";
    private const string appSecret = "YOUR_ANYSDK_APP_SECRET";
    private const string privateKey= "YOUR_ANYSDK_PRIVATE_KEY";
    //此key对应你的产品中设置的"Oauth Login Server"
    private const string oauthLoginServer= "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";

    /// <summary>
    /// One AnySDK product: the store id, the price shown after a yuan sign, and the coin credited
    /// when payment succeeds.
    /// </summary>
    public class ProductInfo
    {
        public string id;
        public float price;
        public int coin;
    }
    public List<ProductInfo> ProductList;
    /// <summary>
    /// Product whose AnySDK payment is pending; while non-null it blocks another Buy, and
    /// IAPExternalCall clears it for every result code.
    /// </summary>
    ProductInfo currentProductInfo;

    void Awake()
    {
        // Bounded by prices.Length, so values needs at least as many entries and neither may
        // exceed four.
        for (int i = 0; i < prices.Length; i++)
        {
            prices[i].text = itemPrices[i].ToString();
            values[i].text = itemValues[i].ToString();
        }

        // Each lambda captures a literal index, so which tier a button buys depends only on which
        // serialized field it is assigned to.
        buyGold.onClick.AddListener(() => { BuyItem(0); }); 
         buyGold0.onClick.AddListener(() => { BuyItem(1); });
         buyGold1.onClick.AddListener(() => { BuyItem(2); });
         buyGold2.onClick.AddListener(() => { BuyItem(3); });
        
        buyCoin0.onClick.AddListener(() => {  Buy(0); });
        buyCoin1.onClick.AddListener(() => {  Buy(1); });
        buyCoin2.onClick.AddListener(() => {  Buy(2); });
        buyCoin3.onClick.AddListener(() => {  Buy(3); });

        // Rebuilt on every Awake; Buy indexes into it, so its order must match the buyCoin
        // buttons.
        ProductList = new List<ProductInfo>();
        ProductList.Add(new ProductInfo { id = "com.surprise.wdjgx.item01", price = 6, coin = 6000 });
        ProductList.Add(new ProductInfo { id = "com.surprise.wdjgx.item02", price = 28, coin = 30000 });
        ProductList.Add(new ProductInfo { id = "com.surprise.wdjgx.item03", price = 68, coin = 75000 });
        ProductList.Add(new ProductInfo { id = "com.surprise.wdjgx.item04", price = 128, coin = 150000 });
        //显示钻石数
        for (int i = 0; i < 4; i++)
        {
            int k = i + 1;
            ProductInfo info = ProductList[i];
            // Item1 to Item4 children are optional; a missing Price or Text child is skipped
            // instead of throwing.
            Transform price = transform.Find("Item"+k+"/Price");
            if (price != null)
            {
                price.GetComponent<Text>().text = "￥"+info.price;
            }
            Transform num = transform.Find("Item" + k + "/Text");
            if (num != null)
            {
                num.GetComponent<Text>().text = info.coin.ToString();
            }
        }

        // AnySDK is initialized before the listener is set; the name passed is the method that
        // receives pay results as a message string.
        AnySDK.getInstance().init(appKey,appSecret,privateKey,oauthLoginServer);
        AnySDKIAP.getInstance().setListener(this,"IAPExternalCall");

        // Registers every ProductValueDict key as a consumable; initialization completes
        // asynchronously through OnInitialized or OnInitializeFailed.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in ProductValueDict.Keys)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// anysdk Plugin 回调
    /// </summary>
    void IAPExternalCall(string msg)
    {
        Debug.Log("IAPExternalCall:"+msg);
        // A message without a code or msg key throws from the dictionary indexer, before
        // currentProductInfo is cleared or the mask closed.
        Dictionary<string, string> dict = AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(dict["code"]);
        string message = dict["msg"];
        switch (code)
        {
            // Only code 0 credits coin, taking the amount from the product Buy stored; every other
            // code just logs or does nothing.
            case 0://支付成功
                Debug.Log("支付成功");
                UserManager.instance.coin += currentProductInfo.coin;
                break;
            case 1://支付失败  
                Debug.Log("支付失败");
                break;
            case 2://支付取消  
                Debug.Log("支付取消");
                break;
            case 3://网络错误  
                Debug.Log("网络错误"); 
                break;
            case 4://支付信息不完全 
                Debug.Log("支付信息不完整"); 
                break;
            case 7://无网络 
                break;
        }
        // Cleared for every code, including unlisted ones, so the next Buy is accepted and the
        // mask is hidden.
        currentProductInfo = null;
        CloseMask();
    }
    //点击购买道具
    public void Buy(int index)
    {
        // The sound plays before the guards, so rejected clicks still play it.
        MonoSingleton<AudioManager>.Instance().PlayShopDiamond();
        Debug.Log("buy any skd");
        // Only one AnySDK payment at a time; this stays blocked until IAPExternalCall runs.
        if (currentProductInfo != null)
        {
            Debug.Log("当前支付尚未完成");
            return;
        }
        if (index < 0 || index >= ProductList.Count)
        {
            Debug.Log("参数错误");
            return;
        }
        //遮罩
        ShowMask();

        ProductInfo product = ProductList[index];
        // Stored before payForProduct so the callback knows what to credit; index 1, for example,
        // credits 30000 coin on success.
        currentProductInfo = product;
        Debug.Log("buy "+ index +":"+ product.id);
        Dictionary<string,string> d = new Dictionary<string, string>();
        d["Product_Price"] = product.price.ToString();//价格
        d["Product_Id"] = product.id;//商品Id
        // Name, server, count and role fields are fixed values; only price and id vary per
        // product.
        d["Product_Name"] = "点券";//商品名称
        d["Server_Id"] = "1";//区服id
        d["Product_Count"] = "1";//数量
        d["Role_Id"] = "1";//角色id
        d["Role_Name"] = "1";//角色名称
        d["Role_Grade"] = "1";//角色等级
        d["Role_Balance"] = "1";//角色余额
        AnySDKIAP.getInstance().payForProduct(d,"");
    }
    void ShowMask()
    {
        // Looks up the Mask child by name on each call; without one, ShowMask and CloseMask do
        // nothing.
        Transform mask =  transform.Find("Mask");
        if (mask != null)
        {
            mask.gameObject.SetActive(true);
        }
    }
    void CloseMask()
    {
        Transform mask =  transform.Find("Mask");
        if (mask != null)
        {
            mask.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start ()
    {
        MonoSingleton<GameManager>.Instance().SetImageSprite(title,"Image_00025",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(more1,"Image_00052",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(more2,"Image_00052",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(more3,"Image_00052",true);
        wait.text = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00032");
        close.onClick.AddListener(OnClose);
    }
    
    /// <summary>
    /// Subscribes and refreshes at once, so the readouts are current even if values changed while
    /// the panel was inactive.
    /// </summary>
    private void OnEnable()
    {
        UserManager mgr = UserManager.instance;
        mgr.onCoinChanged += OnCoinChanged;
        mgr.onGoldChanged += OnGoldChanged;
        OnCoinChanged();
        OnGoldChanged();
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added, so a disabled or destroyed panel is not called
    /// back by UserManager.
    /// </summary>
    private void OnDisable()
    {
        UserManager mgr = UserManager.instance;
        mgr.onCoinChanged -= OnCoinChanged;
        mgr.onGoldChanged -= OnGoldChanged;
    }

    private void OnCoinChanged()
    {
        // Expects a Coin/Value child with a Text; without it this throws on every coin change.
        Text text = transform.Find("Coin/Value").GetComponent<Text>();
        text.text = UserManager.instance.coin.ToString();
    }

    private void OnGoldChanged()
    {
        Text text = transform.Find("Gold/Value").GetComponent<Text>();
        text.text = UserManager.instance.gold.ToString();
    }
    /// <summary>
    /// 购买完成后的回调
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The mask and progress flag are reset before the id is checked, so they reset even for
        // unknown products.
        CloseMask();
        string id = e.purchasedProduct.definition.id;
        m_PurchaseInProgress = false;
        // Ids missing from ProductValueDict still reach the Complete result below but credit
        // nothing.
        if (ProductValueDict.ContainsKey(id))
        {
            UserManager.instance.coin += ProductValueDict[id];
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still
        // saving purchased products to the cloud, and when that save is delayed. 
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Called when Unity IAP encounters an unrecoverable initialization error.
    ///
    /// Note that this will not be called if Internet is unavailable; Unity IAP
    /// will attempt initialization until it becomes available.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Hides the mask so the panel stays usable; only the three listed reasons get a specific
        // log line.
        CloseMask();
        Debug.Log("IAP Initialize Failed");
        switch (error)
        {
        case InitializationFailureReason.AppNotKnown:
            Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
            break;
        case InitializationFailureReason.PurchasingUnavailable:
            Debug.Log("Billing disabled!");
            break;
        case InitializationFailureReason.NoProductsAvailable:
            Debug.Log("No products available for purchase!");
            break;
        }
    }
    
    /// <summary>
    /// ///支付失败
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason reason)
    {
        CloseMask();
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(reason);
        m_PurchaseInProgress = false;
    }

    /// <summary>
    /// 支付初始化
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        CloseMask();
        m_Controller = controller;
        
        // Registers OnDeferred so deferred purchases are logged when the store reports them.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Debug.Log("Available items:");
        var index = 0;
        // Only available products are counted; the first four, in catalog order, overwrite the
        // yuan prices Awake wrote with the store's localized strings.
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                index++;
                // index is incremented before the check, so it starts at 1; a fifth available
                // product is logged but not shown.
                if (index >= 1 && index <= 4)
                {
                    string priceString = item.metadata.localizedPriceString;
                    Transform price = transform.Find("Item" + index + "/Price");
                    if (price != null)
                    {
                        price.GetComponent<Text>().text = priceString;
                    }
                    Debug.Log("id==================" + item.definition.id);
                    int value = 0;
                    // The coin label is changed only for ids found in ProductValueDict; others
                    // keep what Awake wrote.
                    if (ProductValueDict.ContainsKey(item.definition.id))
                    {
                        value = ProductValueDict[item.definition.id];
                        Transform num = transform.Find("Item" + index + "/Text");
                        if (num != null)
                        {
                            num.GetComponent<Text>().text = value.ToString();
                        }
                    }
                }
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                    item.metadata.localizedTitle,
                    item.metadata.localizedDescription,
                    item.metadata.isoCurrencyCode,
                    item.metadata.localizedPrice.ToString(),
                    item.metadata.localizedPriceString,
                    item.transactionID,
                    item.receipt
                    }));
            }
        }
        
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    /// <summary>
    /// 购买
    /// </summary>
    private void BuyItem(int index)
    {
        MonoSingleton<AudioManager>.Instance().PlayShopCoin();
        int needCoin = 0;
        int value = 0;
        // Outside 0 to 3 both stay 0, so any balance passes the check below and the exchange
        // changes nothing.
        if (index >= 0 && index < 4)
        {
            needCoin = itemPrices[index];
            value = itemValues[index];
        }
        
        // The balance is checked when clicked; the confirm callback applies the change later
        // without checking again.
        if (UserManager.instance.coin >= needCoin)
        {
            string coin = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00011");
            string gold = coin;
            string mBuy = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00012");
            // Fills the Text_00012 string with cost, amount and the Text_00011 string; tier 1, for
            // example, passes 100 and 1000.
            mBuy = string.Format(mBuy, needCoin, value, gold);
            DlgConfirm.Show(mBuy,(result)=> {
                // Only 1 (OK) applies the exchange; closing the dialog passes 0 and changes
                // nothing.
                if (result == 1)
                {
                    UserManager.instance.gold += value;
                    UserManager.instance.coin -= needCoin;
                }
            });
        }
        else
        {
            string mCoinTip = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00029");
            DlgAlert.Show(mCoinTip);
        }
    }
    
    /// <summary>
    /// Fires the Ads event and plays a sound before destroying; OnDisable then unsubscribes from
    /// UserManager.
    /// </summary>
    public void OnClose()
    {
        EventDispatcher.FireEventHandler(EventMessageType.Ads, null);
        MonoSingleton<AudioManager>.Instance().PlayClose();
        Destroy(gameObject);
    }
}
