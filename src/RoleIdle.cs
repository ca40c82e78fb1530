using UnityEngine;

public class RoleIdle : StateMachineBehaviour {
    RoleController roleController;
    //OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        roleController = animator.GetComponent<RoleController>();
        // The check writes AniState only when the status really changes, so re-entering Idle does
        // not reset the parameter.
        if (roleController.playerStatus != Common.RoleStatus.Idle)
        {
            roleController.playerStatus = Common.RoleStatus.Idle;
            animator.SetInteger("AniState", (int)roleController.playerStatus);
        }
    }
}
