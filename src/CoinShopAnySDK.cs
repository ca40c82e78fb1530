/*
 * Runs an in-app coin shop through AnySDK. Awake builds the fixed product list and writes each
 * product's price and coin amount into UI entries Item1 to Item4. It then starts AnySDK and
 * registers IAPExternalCall as the payment callback. Buy sends one purchase at a time: it shows a
 * blocking mask and remembers the product in currentProductInfo. The callback credits coins on
 * success and, whatever the result, clears the pending product and hides the mask. While the
 * object is enabled, the coin label follows UserManager's coin changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using anysdk;

public class CoinShopAnySDK : MonoBehaviour {
    // config for anysdk
    private const string appKey = "YOUR_APP_KEY"; // appKey, 即AppId
    private const string appSecret = "YOUR_APP_SECRET"; // appSecret
    private const string privateKey = "YOUR_PRIVATE_KEY"; // privateKey
    private const string oauthLoginServer = "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";

    /// <summary>
    /// One purchasable pack: its store product id, its price and the coins granted on success.
    /// </summary>
    public class ProductInfo
    {
        public string id;
        public int price; //单位为RMB元
        public int coin;
    }
    public List<ProductInfo> ProductList;

    //当前付款中的商品信息
    private ProductInfo currentProductInfo = null;

    void Awake ()
    {
        ProductList = new List<ProductInfo>()
        {
            new ProductInfo{
                id = "com.surprise.wdjgx.item01",
                price = 6,
                coin = 6000,
                
            },
            new ProductInfo{
                id = "com.surprise.wdjgx.item02",
                price = 28,
                coin = 30000
            },
            new ProductInfo{
                id = "com.surprise.wdjgx.item03",
                price = 68,
                coin = 75000
            },
            new ProductInfo{
                id = "com.surprise.wdjgx.item04",
                price = 128,
                coin = 150000
            }
        };

        // The loop runs a fixed four times, matching the four products. UI entries are numbered
        // from 1, so product 0 fills Item1, and a missing Price or Text child is skipped.
        for (var ix = 0; ix < 4; ix++)
        {
            var index = ix + 1;
            var product = ProductList[ix];
            //refresh price display
            Transform txtPrice = this.transform.Find("Item" + index + "/Price");
            if(txtPrice != null)
            {
                txtPrice.GetComponent<Text>().text = "￥" + product.price;
            }
            //refresh coin display
            Transform txtCoin = this.transform.Find("Item" + index + "/Text");
            if (txtCoin != null)
            {
                txtCoin.GetComponent<Text>().text = product.coin.ToString();
            }
        }

        AnySDK.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);
        // The callback is passed by method name as a string, so renaming IAPExternalCall would
        // disconnect it.
        AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
    }

    // Use this for initialization
    void OnEnable () {
        // Subscribing here and unsubscribing in OnDisable stops a disabled shop from reacting. The
        // direct call shows the current balance at once.
        UserManager.instance.onCoinChanged += OnCoinChanged;
        OnCoinChanged();
    }

    void OnDisable()
    {
        UserManager.instance.onCoinChanged -= OnCoinChanged;
    }

    void OnCoinChanged()
    {
        var coinTxt = this.transform.Find("Coin/Value").GetComponent<Text>();
        coinTxt.text = UserManager.instance.coin.ToString();
    }

    /**
     支付返回
    */
    void IAPExternalCall(string msg)
    {
        Debug.Log("IAPExternalCall:" + msg);
        // The result message is parsed into key/value pairs. The code entry selects the outcome,
        // and only success changes the coin balance.
        Dictionary<string , string> dict = AnySDKUtil.stringToDictionary(msg);
        int code = System.Convert.ToInt32(dict["code"]);
        string message = dict["msg"];

        switch (code){
            case ((int)AnySDKIAPPayResultCode.kPaySuccess):
                Debug.Log ("支付成功");
                UserManager.instance.coin += currentProductInfo.coin;
                break;
            case ((int)AnySDKIAPPayResultCode.kPayFail):
                Debug.Log ("支付失败");
                break;
            case ((int)AnySDKIAPPayResultCode.kPayCancel):
                Debug.Log ("支付取消");
                break;
            case ((int)AnySDKIAPPayResultCode.kPayNetworkError):
                Debug.Log ("网络错误");
                break;
            case ((int)AnySDKIAPPayResultCode.kPayProductionInforIncomplete):
                Debug.Log ("支付信息不完整");
                break;
            default:
                break;
        }
        // Clearing the pending product on every outcome lets Buy accept the next purchase.
        currentProductInfo = null;
        CloseMask();
    }

    /**
     支付请求
    */
    public void Buy(int index)
    {
        // Rejects a second purchase while one is pending, and rejects any index outside the
        // product list.
        if (currentProductInfo != null)
        {
            Debug.Log("当前支付尚未完成");
            return;
        }
        if(index < 0 || index >= ProductList.Count)
        {
            Debug.Log("参数错误");
            return;
        }

        ShowMask();

        var info = ProductList[index];
        currentProductInfo = info;
        Debug.Log("buy " + index + ":" + info.id);
        Dictionary<string , string> userProductData = new Dictionary<string, string>();
        userProductData.Add("Product_Price", info.price.ToString());
        userProductData.Add("Product_Id", info.id);
        userProductData.Add("Product_Name", "钻石");
        // Apart from price and id, the payment data holds fixed strings, so every purchase reports
        // the same server, role, count and product name.
        userProductData.Add("Server_Id", "1");
        userProductData.Add("Product_Count", "1");
        userProductData.Add("Role_Id", "1");
        userProductData.Add("Role_Name", "1");
        userProductData.Add("Role_Grade", "1");
        userProductData.Add("Role_Balance", "1");
        AnySDKIAP.getInstance().payForProduct(userProductData, string.Empty);
    }

    /** 显示mask
     */
    void ShowMask()
    {
        Debug.Log("showmask");
        Transform trans = this.gameObject.transform.Find("Mask");
        if(trans != null)
        {
            trans.gameObject.SetActive(true);
        }
    }

    void CloseMask()
    {
        Debug.Log("closemask");
        Transform trans = this.gameObject.transform.Find("Mask");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }
}
