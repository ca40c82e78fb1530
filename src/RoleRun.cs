using UnityEngine;

//Role 跑 跳 状态
public class RoleRun : StateMachineBehaviour {
    RoleController _controller;

    //OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _controller = animator.GetComponent<RoleController>();
        if(_controller == null)
        {
            return;
        }

        // The shadow is optional, which is why it is null-checked.
        if (_controller.shadow != null)
        {
            _controller.shadow.gameObject.SetActive(true);
        }
        // Status is only changed when it differs, so entering Run again does not fire
        // ChangeRoleStatus twice.
        if (!_controller.playerStatus.Equals(Common.RoleStatus.Run))
        {
            _controller.ChangeRoleStatus(Common.RoleStatus.Run,false);
            _controller.SetBodySizeForJump(false);
        }
    }

    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        if (_controller == null)
        {
            return;
        }
        // Health is checked every frame while running, so a role at zero or less switches to Dead
        // on the next update.
        if (_controller.curHp <= 0)
        {
            _controller.ChangeRoleStatus(Common.RoleStatus.Dead,false);
            _controller.SetBodySizeForJump(false);
        }
	}
}
