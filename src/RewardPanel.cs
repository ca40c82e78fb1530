/*
 * Grants a random reward when the panel starts and animates how it is shown. InitData credits
 * UserManager at once, Update counts the shown numbers up over two seconds, and Finish marks the
 * end. The first press of the close button skips to the full values, and a second press destroys
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour {

    public Text diamond_text;
    public Text coin_text;
    public Button close;
    private int coin;
    private int diamond;
    private float percent;
    private bool isEnd;
    private float runningTime;
    private float allTime = 2;

    void Start()
    {
        close.onClick.AddListener(BtnClose);
        InitData();
    }

    void InitData() {

        // The upper bound of an int range is excluded, so the rolls are 40 to 70 coins and 20 to
        // 40 diamonds.
        this.coin = Random.Range(40, 71);
        this.diamond = Random.Range(20, 41);

        // The diamond roll is added to UserManager.coin and the coin roll to gold, before any
        // animation runs.
        UserManager.instance.coin += diamond;
        UserManager.instance.gold += coin;

        Audio.PlayByTime("Audios/SE_freeReward_add", allTime);
    }

    void Update()
    {
        if (isEnd)
        {
            return;
        }

        // On the frame after percent reaches 1, Finish is called and sets isEnd, which stops
        // further updates.
        if (percent < 1)
        {
            coin_text.transform.localScale = Vector3.one;
            diamond_text.transform.localScale = Vector3.one;

            runningTime += Time.deltaTime;
            percent = Mathf.Clamp01(runningTime / allTime);
            // For example, a coin roll of 60 shows +30 after 1 s. The full value shows once percent
            // reaches 1.
            coin_text.text = "+" + (int)(percent * coin);
            diamond_text.text = "+" + (int)(percent * diamond);
        }
        else
        {
            Finish();
        }
    }

    public void BtnClose()
    {
        if (isEnd)
        {
            Destroy(gameObject);
        }
        else
        {
            Finish();
            diamond_text.text = "+" + diamond.ToString();
            coin_text.text = "+" + coin.ToString();
        }
    }

    public void Finish()
    {
        coin_text.transform.localScale = Vector3.one * 0.8f;
        diamond_text.transform.localScale = Vector3.one * 0.8f;
        isEnd = true;
    }
}
