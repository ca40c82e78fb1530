using UnityEngine;

//角色受伤状态
public class RoleHurt : StateMachineBehaviour {
    RoleController _controller;
    // Use this for initialization OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _controller = animator.GetComponent<RoleController>();
    }

    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime reaches 1.0 at the end of the first loop, so the hurt clip always plays
        // once in full before leaving.
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            // After the hit the role runs if grounded, otherwise it falls back to flying.
            if (_controller.isInGround())
            {
                _controller.ChangeRoleStatus(Common.RoleStatus.Run, false);
            }
            else
            {
                _controller.ChangeRoleStatus(Common.RoleStatus.Fly, false);
            }
        }
    }
}
