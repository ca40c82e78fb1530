/*
 * Shows the end-of-run result screen. RefreshResultContent fills the score, gold, diamond and stat
 * texts, derives gold from score and difficulty, and then calls the controller's SceneExit. The
 * buttons return home and credit the stored coin and gold to UserManager, revive through the
 * controller, open the upgrade UI, or play an ad whose success starts DoubleAward. Update runs
 * that doubling as a two-second count-up on the shared coin and gold fields, so going home
 * afterwards credits the raised values.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ResultUI :  BaseLayer
{
    public Image successText;
    public Image fullHpText;
    public Image coinText;
    public Image doubleUpBtn;
    public Image homeUpBtn;
    public Image intensifyBtn;
    public Image scoreImg;
    public Text scoreText;
    public Text diamondText;
    public Text goldText;
    public GameObject resurgence;
    private MainGameController _controller;
    public float costDiamond;
    /// <summary>
    /// 双倍奖励按钮
    /// </summary>
    public GameObject seeAdBtn;
    /// <summary>
    /// Diamond amount taken from diamondNum; the doubling count-up raises it, and going home
    /// credits it to UserManager.coin.
    /// </summary>
    private int coin;
    /// <summary>
    /// Gold derived from the score; it is credited to UserManager.gold on the way home.
    /// </summary>
    private int gold;
    public float coinLimit = 1.0f;

    /// <summary>
    /// 杀死小怪数量
    /// </summary>
    [Header("消灭小怪数")]
    public Text monsterKillCount;
    /// <summary>
    /// 通过关卡数
    /// </summary>
    [Header("踩死小怪数")]
    public Text levelCount;
    /// <summary>
    /// 最大连击数
    /// </summary>
    [Header("最大连击数")]
    public Text maxComboNum;
    /// <summary>
    /// 奖励声音
    /// </summary>
    public AudioClip gameResultMusicEffect;

    public override void OnViewInit()
    {
        base.OnViewInit();
        // The upgrade button is wired once at init, not on each refresh, so repeated results do
        // not stack listeners.
        intensifyBtn.GetComponent<Button>().onClick.AddListener(RoleLevelUp);
    }

    public void RefreshResultContent(float score, int diamondNum, bool enableUseFuHuo, MainGameController controller, int monsterKilledCount , int maxComboCount , int LevelNum)
    {
        if (gameResultMusicEffect != null)
        {
            AudioManager.Instance().PlayEffect(gameResultMusicEffect, 1);
        }
        //显示界面
        gameObject.SetActive(true);
        var maxScore = PlayerPrefs.GetFloat(StaticConfig.maxScore,0);
        this._controller = controller;
        // Difficulty up to 40 is rounded up to the next multiple of ten, and anything above 40
        // uses 50; for example, difficulty 23 gives 30, so a score of 900 yields 30 gold.
        float hardDegree;
        if (manager.gameHardDegree <= 40)
        {
            hardDegree = Mathf.Ceil(manager.gameHardDegree / 10.0f) * 10;
        }
        else
        {
            hardDegree = 50;
        }
        // The int cast drops the fraction, so a score of 95 with divisor 30 gives 3 gold.
        this.gold = (int)(score / hardDegree);
        this.goldText.text = gold.ToString();
        scoreText.text = score.ToString();
        this.coin =  diamondNum;
        diamondText.text = coin.ToString();
        // The diamond row, which is the text's parent, is hidden when no diamonds were earned.
        diamondText.transform.parent.gameObject.SetActive(diamondNum != 0);
        resurgence.SetActive(enableUseFuHuo);
        GameManager.Instance().SetImageSprite(successText, "Image_00002");
        GameManager.Instance().SetImageSprite(fullHpText, "Image_00005");
        GameManager.Instance().SetImageSprite(coinText, "Image_00006");
        GameManager.Instance().SetImageSprite(doubleUpBtn, "Image_00041");
        GameManager.Instance().SetImageSprite(homeUpBtn, "Image_00042");
        GameManager.Instance().SetImageSprite(intensifyBtn, "Image_00009");
        GameManager.Instance().SetImageSprite(scoreImg, "Image_00043");
        //显示杀死小怪，通过关卡数，连击数
        if (monsterKillCount )
        {
            // Unity's object check skips stat texts left unassigned in the Inspector, and the same
            // holds for the two texts below.
            monsterKillCount.text = monsterKilledCount.ToString();
        }

        if (levelCount)
        {
            levelCount.text = LevelNum.ToString();
        }

        if (maxComboNum)
        {
            maxComboNum.text = maxComboCount.ToString();
        }

        _controller.SceneExit();

        // The double-reward button is clickable only if an ad is ready when the screen opens.
        bool enable = AdsManager.instance.IsAvailable();
        doubleUpBtn.GetComponent<Button>().interactable = enable;
    }

    #region 按钮点击回调
    /// <summary>
    /// 回城按钮点击回调
    /// </summary>
    public void GoToHomeScene()
    {
        AudioManager.Instance().PlayOpenEndlessMode();
        // Credits whatever coin and gold hold at click time, including any amount DoubleAward has
        // already counted up.
        UserManager.instance.coin += this.coin;
        UserManager.instance.gold += this.gold;
        manager.SceneChange(SceneType.HomeScene);
        Time.timeScale = manager.gameTimeScale;
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence()
    {
        AudioManager.Instance().OnButtonAudioPlay();
        // Hides the result screen before DoResurgence runs with the GameManager's difficulty.
        transform.gameObject.SetActive(false);
        _controller.DoResurgence(GameManager.Instance().gameHardDegree);
    }
    /// <summary>
    /// 观看广告点击回调
    /// </summary>
    public void GoToLookAd()
    {
        AudioManager.Instance().PlayOpenEndlessMode();
        // Availability is checked again at click time, and the button is disabled if no ad is
        // ready.
        if (!AdsManager.instance.IsAvailable())
        {
            doubleUpBtn.GetComponent<Button>().interactable = false;
            return;
        }

        AdsManager.instance.PlayAds(result =>
        {
            // On success the texts are refreshed with the current values, seeAdBtn's button is
            // disabled, and DoubleAward starts the count-up.
            if (result == AdsManager.PlayResult.OK)
            {
                diamondText.text = coin.ToString();
                goldText.text = gold.ToString();
                seeAdBtn.GetComponent<Button>().interactable = false;
                DoubleAward();
            }
            else
            {
                // Any other result leaves the reward unchanged and keeps seeAdBtn visible.
                seeAdBtn.SetActive(true);
            }
        });
    }

    /// <summary>
    /// 强化
    /// </summary>
    private void RoleLevelUp()
    {
        AudioManager.Instance().PlayOpenEndlessMode();
        UIManager.Instance().CreateUI("Prefabs/UI/Upgrade");
    }
    #endregion


    /// <summary>
    /// Count-up timing shared by DoubleAward and Update: elapsed seconds, progress from 0 to 1, and
    /// total duration.
    /// </summary>
    float runTime;
    float percent;
    float time;

    /// <summary>
    /// Set by DoubleAward, and Update does nothing while it is false; tempCoin and tempGold hold
    /// the values being doubled.
    /// </summary>
    bool isDoubleAward;
    int tempCoin;
    int tempGold;
    /// <summary>
    /// Starts a 2-second count-up in Update that takes both values from their current amount to
    /// twice that amount. Each count-up starts from zero.
    /// </summary>
    private void DoubleAward()
    {
        time = 2;
        runTime = 0;
        percent = 0;
        // Both texts are enlarged to 1.2x during the count-up, and Update returns them to normal
        // size once it ends.
        diamondText.transform.localScale = Vector3.one * 1.2f;
        goldText.transform.localScale = Vector3.one * 1.2f;
        tempCoin = coin;
        tempGold = gold;
        isDoubleAward = true;
        Audio.PlayByTime("Audios/SE_freeReward_add", time);
    }

    void Update()
    {
        if (!isDoubleAward)
        {
            return;
        }
        // Progress is elapsed time over duration, clamped to 0..1; with tempGold 100, gold reads
        // 150 after 1 s and reaches 200 at 2 s.
        runTime += Time.deltaTime;

        if (percent < 1)
        {
            percent = runTime / time;
            percent = Mathf.Clamp01(percent);
            coin = (int)(tempCoin * (1 + percent));
            gold = (int)(tempGold * (1 + percent));
            diamondText.text = coin.ToString();
            goldText.text = gold.ToString();
        }
        else
        {
            // After the count-up ends this scale reset repeats every frame, because isDoubleAward
            // stays true.
            diamondText.transform.localScale = Vector3.one;
            goldText.transform.localScale = Vector3.one;
        }
    }
}
