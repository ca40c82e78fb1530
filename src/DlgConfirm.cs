/*
 * Confirm dialog that reports the user's choice once through a callback, 1 for OK and 0 for close,
 * then destroys itself. Show creates it through UIManager and stores the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DlgConfirm : MonoBehaviour {
    public Text textMessage;
    /// <summary>
    /// May be null; both handlers skip the call then and still close.
    /// </summary>
    private Action<int> onDlgResult;
    public Image ok,cancel;

	// Use this for initialization
	void Start ()
    {
        MonoSingleton<GameManager>.Instance().SetImageSprite(ok,"Image_00050",true);
        MonoSingleton<GameManager>.Instance().SetImageSprite(cancel,"Image_00051",true);
    }

    public void OnClickOK()
    {
        if (onDlgResult != null)
        {
            // Invoked before Destroy, so the caller's code runs while the dialog still exists.
            onDlgResult(1);
        }
        MonoSingleton<AudioManager>.Instance().PlayThreeLevelBack();
        Destroy(gameObject);    
    }
    
    public void OnClose()
    {
        if (onDlgResult != null)
        {
            onDlgResult(0);
        }
        MonoSingleton<AudioManager>.Instance().PlayThreeLevelConfirm();
        Destroy(gameObject);
    }
    
    public static void Show(string message, Action<int> cb)
    {
        DlgConfirm dlg = MonoSingleton<UIManager>.Instance().CreateUI<DlgConfirm>("Prefabs/UI/DlgConfirm");
        dlg.textMessage.text = message;
        dlg.onDlgResult = cb;
        dlg.gameObject.SetActive(true);
    }
}
