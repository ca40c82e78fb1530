using UnityEngine;

public class RoleJump : StateMachineBehaviour {

    RoleController roleController;
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        roleController = animator.GetComponent<RoleController>();
        // A missing RoleController makes every callback return early, so this behaviour can sit on
        // an animator without one.
        if (roleController == null)
        {
            return;
        }
        // The body size for jumping is set on entry and restored on exit, so the two calls must
        // stay paired.
        roleController.SetBodySizeForJump(true);
    }

	// OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        if (roleController == null)
        {
            return;
        }
        // Each frame the current jump state info is passed on for the controller to read.
        roleController.stateInfo = stateInfo;

    }

	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        if (roleController == null)
        {
            return;
        }
        roleController.SetBodySizeForJump(false);
    }
}
