/*
 * Role-selection screen that shows role levels and unlock prices and turns a choice into a scene
 * change. It refreshes on enable and again whenever the coin count changes, and it drops that
 * subscription on disable. roles[i] stands for RoleType i, while unclokRole[i] stands for RoleType
 * i + 1, since role 0 has no unlock button. Choosing a role stores it on GameManager before
 * changing scene. The in-map variant also spends one strength. Several sprites depend on whether
 * this object is named "ChooseRoleInMap".
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseUi : MonoBehaviour, EventReceiver.IEventReceiver
{

    private GameManager _manager;

    public Image title;

    public Image []roles;
    public Button []unclokRole;

    public Image tip;

    void OnEnable()
    {
        InitRolePrice();
        UserManager.instance.onCoinChanged += InitRolePrice;
    }
    void OnDisable()
    {
        UserManager.instance.onCoinChanged -= InitRolePrice;
    }


    void Start()
    {
        for (int i = 0; i < unclokRole.Length; i++)
        {
            // A copy for each iteration is needed, because a lambda capturing i would see its
            // final value; for example, i = 0 unlocks RoleType 1.
            int temp = i + 1;
            unclokRole[i].onClick.AddListener(() =>
            {
                UnLock((Common.RoleType)temp);
            });
            MonoSingleton<GameManager>.Instance().SetImageSprite(unclokRole[i].GetComponent<Image>(), "Image_00026", true);
            // The name sprite key is built from the index, so i = 2 gives "Image_00062".
            MonoSingleton<GameManager>.Instance().SetImageSprite(unclokRole[i].transform.Find("name").GetComponent<Image>(), "Image_0006" + i, true);

        }
    }

    //角色选择
    public void OnChooseRole(int roleType)
    {
        MonoSingleton<AudioManager>.Instance().OnButtonAudioPlay();
        // _manager is set in InitRolePrice, which OnEnable runs before any button click can reach
        // here.
        _manager.roleType = (Common.RoleType)roleType;
        _manager.SceneChange(Common.SceneType.GameScene);
    }
    public void OnChooseRoleInMap(int roleType)
    {
        MonoSingleton<AudioManager>.Instance().OnButtonAudioPlay();
        _manager.roleType = (Common.RoleType)roleType;
        UserManager.instance.Strength -= 1;
        _manager.SceneChange(Common.SceneType.Level);
    }

    //关闭选择角色界面 回到首页
    public void Close()
    {
        MonoSingleton<AudioManager>.Instance().PlayCloseEndlessMode();
        gameObject.SetActive(false);
        // The Ads event is fired with no payload once the panel is hidden.
        EventDispatcher.FireEventHandler(EventMessageType.Ads, null);
    }
    public void UnLock(Common.RoleType type)
    {
        MonoSingleton<AudioManager>.Instance().OnButtonAudioPlay();
        RoleInfo info = UserManager.instance.GetRoleInfo(type);
        int needCoin = info.unlockPrice;
        // When coins are short, nothing is spent and the coin dialog opens instead.
        if (UserManager.instance.coin >= needCoin)
        {
            UserManager.instance.UnlockRole(info.roleType, false);
            InitRolePrice();
        }
        else
        {
            DialogGetCoin.Create();
        }
    }
    //读取解锁角色信息 并刷新角色UI
    public void InitRolePrice()
    {
        _manager = MonoSingleton<GameManager>.Instance();
        for (int i = 0; i < roles.Length; i++)
        {
            RoleInfo info = UserManager.instance.GetRoleInfo((Common.RoleType)i);
            Text level = roles[i].transform.Find("Text").GetComponent<Text>();
            // Locked roles keep their current interactable state; only unlocked ones are switched
            // on here.
            if (info.unlock == true)
            {
                roles[i].GetComponent<Button>().interactable = true;
                level.text = "LV " + info.level;
            }
            level.gameObject.SetActive(info.unlock);
        }
        _manager.SetImageSprite(title, "Image_00014", true);
        // tip is tested through Unity's object bool, so a missing tip just skips its sprite.
        if(tip)
            _manager.SetImageSprite(tip, "Image_00049", true);
        for (int i = 0; i < unclokRole.Length; i++)
        {
            Text price = unclokRole[i].transform.Find("Text").GetComponent<Text>();
            RoleInfo role = UserManager.instance.GetRoleInfo((Common.RoleType)(i + 1));
            if (role.unlock == false)
            {
                price.text = role.unlockPrice.ToString();
                // Worked example: a price of 500 with 300 coins shows red, and with 600 coins it
                // shows white.
                price.color = UserManager.instance.coin < role.unlockPrice ? Color.red : Color.white;
            }
            else
            {
                // Unlocked roles need no price button, so it is hidden.
                unclokRole[i].gameObject.SetActive(false);
            }
        }

        // Roles 1 to 3 take different sprites in the map variant, while role 0 uses the same
        // sprite in both.
        _manager.SetImageSprite(roles[1], (gameObject.name == "ChooseRoleInMap") ? "Image_00056" : "Image_00016", false);

        _manager.SetImageSprite(roles[2], (gameObject.name == "ChooseRoleInMap") ? "Image_00057" : "Image_00017", false);
        _manager.SetImageSprite(roles[3], (gameObject.name == "ChooseRoleInMap") ? "Image_00058" : "Image_00018", false);
        _manager.SetImageSprite(roles[0], "Image_00015", false);

    }
}
