/*
 * Dialog offering two ways to get coin: watching an ad, which opens a reward panel when AdsManager
 * reports OK, or opening CoinShop. Create loads the prefab under the Canvas object and tweens its
 * scale to one. OnEnable localizes the images and title and enables the video button only when an
 * ad is available.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogGetCoin : MonoBehaviour {

    public Text title;
    public Image video,charge;
    public Button close;      
    public Button toBuyGold;      
    /// <summary>
    /// Found by path in OnEnable; if that path is missing, OnEnable throws.
    /// </summary>
    private Button adButton;

	// Use this for initialization
	void Start () {
        close.onClick.AddListener(OnClickClose);
        toBuyGold.onClick.AddListener(ToBuyGoldUI);
    }

    private void OnEnable()
    {
        adButton = transform.Find("Panel/GameObject/AdButton").GetComponent<Button>();
        MonoSingleton<GameManager>.Instance().SetImageSprite(video,"Image_00053",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(charge,"Image_00054",true);
        title.text = MonoSingleton<GameManager>.Instance().GetMutiLanguage("Text_00030");
        bool available = AdsManager.instance.IsAvailable();
        video.GetComponent<Button>().interactable = available;
    }
    //广告领取金币
    /// <summary>
    /// 看广告领取金币
    /// </summary>
    public void GetAdCoin()
    {
        MonoSingleton<AudioManager>.Instance().PlayOpenEndlessMode();
        // Checked again at click time because availability can change after OnEnable; the video
        // button is disabled when none is ready.
        if (!AdsManager.instance.IsAvailable())
        {
            video.GetComponent<Button>().interactable = false;
            return;
        }

        // Only an OK result opens the reward panel; any other result leaves the dialog as it is.
        AdsManager.instance.PlayAds((result)=> {
            if(result == AdsManager.PlayResult.OK)
            {
                MonoSingleton<UIManager>.Instance().CreateUI<RewardPanel>("Prefabs/UI/RewardtPanel");
            }
        });
    }
    
    public void ToBuyGoldUI()
    {
        MonoSingleton<AudioManager>.Instance().PlayOpenEndlessMode();
        MonoSingleton<UIManager>.Instance().CreateUI<CoinShop>("Prefabs/UI/CoinShop");
    }
    
    public void OnClickClose()
    {
        // Fires RefreshRevive before the dialog is destroyed.
        EventDispatcher.FireEventHandler(EventMessageType.RefreshRevive, null);
        Destroy(this.gameObject);
    }

    public static void Create()
    {
        GameObject go = Instantiate(Resources.Load("Common/DialogGetCoin")) as GameObject;
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // Tweens from the prefab's own scale to one over 0.3 seconds.
        go.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);
    }
}
