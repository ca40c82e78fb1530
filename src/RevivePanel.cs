/*
 * Sets the revive panel's three images from GameManager sprites at start, and makes the ad option
 * clickable only if an ad is available at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePanel : MonoBehaviour
{
    public Image hero;
    public Image adv;
    public Image buy;
    // Use this for initialization
    void Start()
    {
        GameManager manager = GameManager.Instance();
        manager.SetImageSprite(hero, "Image_00038");
        manager.SetImageSprite(adv, "Image_00039");
        manager.SetImageSprite(buy, "Image_00040");

        bool enable = AdsManager.instance.IsAvailable();
        adv.GetComponent<Button>().interactable = enable;
    }
}
