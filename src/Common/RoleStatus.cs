/*
 * Fourteen states a role can be in, from Idle through Dead and Rebirth to two monster attacks.
 */
namespace Common
{
    public enum RoleStatus
    {
        Idle,
        Run,
        Jump,
        Fly,
        Dead,
        Attack,
        Jump2,
        ContinueAttack,
        Charge,
        Brith,
        Hurt,
        Rebirth,
        MonsterAttack0,
        MonsterAttack1
    }
}
