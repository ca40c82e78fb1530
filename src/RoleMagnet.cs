/*
 * Runs the magnet timer for a child object of the role. DoMagnetEffect shows the object and starts
 * the countdown. Update drains the timer only while the game is on, mirrors it in the role's fill
 * image, and hides the object when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleMagnet : MonoBehaviour
{

    float _magnetTime;//吸铁石磁力时间
    float _totalTime;
    RoleController _roleController;
    GameManager _manager;

    void Awake()
    {
        _roleController = transform.parent.GetComponent<RoleController>();
        _manager = MonoSingleton<GameManager>.Instance();
    }
    //设置角色带上磁力时间
    public void DoMagnetEffect(float time)
    {
        _magnetTime = time;
        _totalTime = time;
        this.gameObject.SetActive(true);
        _roleController.magnetImage.fillAmount = 1;
    }

    void Update()
    {
        Debug.Log("isInvincible ===== >" + _roleController.isInvincible);
        if (_manager.IsGameOn && _magnetTime > 0)
        {
            _magnetTime -= Time.deltaTime;
            // Worked example: with a total of 10 and 2.5 left, the fill is 0.25.
            _roleController.magnetImage.fillAmount = (_magnetTime / _totalTime);

            if (_magnetTime <= 0)
            {
                // Deactivating the object also stops Update, which ends the countdown.
                this.gameObject.SetActive(false);
            }
        }
    }
}
