/*
 * Holds a damage value and drives its Animator, cached in Awake: ChangeStatus writes the status to
 * AniState, and MonsterContinue resets speed to 1.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    public int damage;
    private Animator _animator;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void ChangeStatus(Common.RoleStatus status)
    {
        _animator.SetInteger("AniState", (int)status);
    }

    public void MonsterContinue()
    {
        _animator.speed = 1;
    }
}
