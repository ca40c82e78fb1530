using UnityEngine;

public class TempRole : MonoBehaviour
{
    [HideInInspector]
    public RoleController role;
    Animator _roleAnimator;
    public void SetGameStart()
    {
        // The game is flagged on before the real role is shown, so the main button and role are
        // live together.
        MonoSingleton<GameManager>.Instance().IsGameOn = true;
        MonoSingleton<GameManager>.Instance().controller.SetMainBtnEnabe(true);
        role.gameObject.SetActive(true);
        _roleAnimator.SetInteger("AniState", 0);
    }

    void Start()
    {
        _roleAnimator = GetComponent<Animator>();
        _roleAnimator.SetInteger("AniState", 9);
    }

    public void ChangeToDead()
    {
        _roleAnimator.SetInteger("AniState", 4);
    }

    /// <summary>
    /// Called when the dead clip ends: the animator goes back to 0 and the real role revives.
    /// </summary>
    public void DeadDone()
    {
        _roleAnimator.SetInteger("AniState", 0);
        ArouseRole();
    }

    public void ArouseRole()
    {
        role.DoArouseRole(true);
    }

}
