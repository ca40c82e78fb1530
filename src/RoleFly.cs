using UnityEngine;
public class RoleFly : StateMachineBehaviour {

    RoleController _controller;
    //OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _controller = animator.GetComponent<RoleController>();
        _controller.playerStatus = Common.RoleStatus.Fly;
        // Clearing velocity on entry stops any momentum carried from a jump or fall, so flight
        // starts from rest.
        _controller.rigid.velocity = Vector3.zero;
        _controller.RefreshFlyStatus(true);
    }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Fly status is switched off on exit so the controller leaves flight mode whatever state
        // follows.
        _controller.RefreshFlyStatus(false);
    }
}
