/*
 * Test panel that credits coin and a running totalCost in UserManager without any payment, for
 * four fixed tiers, and shows the coin balance and the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShopTest : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	    
    }

    /// <summary>
    /// Both labels refresh on enable, but only coin changes are subscribed, so each buy method
    /// refreshes the total itself.
    /// </summary>
    private void OnEnable()
    {
        UserManager mgr = UserManager.instance;
        mgr.onCoinChanged += OnCoinChanged;
        OnCoinChanged();
        TestTotalCost();
    }

    private void OnDisable()
    {
        UserManager mgr = UserManager.instance;
        mgr.onCoinChanged -= OnCoinChanged;
    }

    private void OnCoinChanged()
    {
        Text text = transform.Find("Coin/Value").GetComponent<Text>();
        text.text = UserManager.instance.coin.ToString();
    }

    private void TestTotalCost()
    {
        Text text = transform.Find("TotalCost").GetComponent<Text>();
        text.text = "测试充值统计：" + UserManager.instance.totalCost + "元";
    }

    /// <summary>
    /// Adds 1000 coin and 1 to totalCost; the other tiers use 6000/5, 15000/10 and 35000/20.
    /// </summary>
    public void BuyItem1()
    {
        UserManager.instance.coin += 1000;
        UserManager.instance.totalCost += 1;
        TestTotalCost();
    }

    public void BuyItem2()
    {
        UserManager.instance.coin += 6000;
        UserManager.instance.totalCost += 5;
        TestTotalCost();
    }

    public void BuyItem3()
    {
        UserManager.instance.coin += 15000;
        UserManager.instance.totalCost += 10;
        TestTotalCost();
    }

    public void BuyItem4()
    {
        UserManager.instance.coin += 35000;
        UserManager.instance.totalCost += 20;
        TestTotalCost();
    }


}
