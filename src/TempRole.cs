using UnityEngine;

public class TempRole : MonoBehaviour
{
    [HideInInspector]
    public RoleController role;
    Animator _roleAnimator;
    public void SetGameStart()
    {
        MonoSingleton<GameManager>.Instance().IsGameOn = true;
        MonoSingleton<GameManager>.Instance().controller.SetMainBtnEnabe(true);
        role.gameObject.SetActive(true);
        _roleAnimator.SetInteger("AniState", (int)Common.RoleStatus.Idle);
    }

    void Start()
    {
        // _roleAnimator is set only here, so SetGameStart and ChangeToDead need Start to have run.
        _roleAnimator = GetComponent<Animator>();
        _roleAnimator.SetInteger("AniState", (int)Common.RoleStatus.Brith);
    }

    public void ChangeToDead()
    {
        _roleAnimator.SetInteger("AniState", (int)Common.RoleStatus.Dead);
    }

    /// <summary>
    /// Called when the dead clip ends: the animator goes back to Idle and the real role revives.
    /// </summary>
    public void DeadDone()
    {
        _roleAnimator.SetInteger("AniState", (int)Common.RoleStatus.Idle);
        ArouseRole();
    }

    public void ArouseRole()
    {
        role.DoArouseRole(true);
    }

}
