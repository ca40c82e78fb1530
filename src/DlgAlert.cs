/*
 * Message dialog that Show creates through UIManager. Its two actions either close it or open
 * CoinShop first, and both destroy the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DlgAlert : MonoBehaviour {
    [SerializeField]
    private Text textMessage;
    public Image ok,gotoShop;

	// Use this for initialization
	void Start ()
    {
        MonoSingleton<GameManager>.Instance().SetImageSprite(ok,"Image_00051",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(gotoShop,"Image_00064",true);
    }
    
    public void OnClose()
    {
        MonoSingleton<AudioManager>.Instance().PlayThreeLevelConfirm();
        Destroy(gameObject);
    }
    public void GoToShop()
    {
        MonoSingleton<AudioManager>.Instance().PlayThreeLevelConfirm();
        // The shop is created before this dialog is destroyed.
        MonoSingleton<UIManager>.Instance().CreateUI("Prefabs/UI/CoinShop");
        Destroy(gameObject);
    }
    
    public static void Show(string message)
    {
        // The prefab must assign textMessage; Show sets the text and then activates the object.
        DlgAlert dlg = MonoSingleton<UIManager>.Instance().CreateUI<DlgAlert>("Prefabs/UI/DlgAlert");
        dlg.textMessage.text = message;
        dlg.gameObject.SetActive(true);
    }
}
