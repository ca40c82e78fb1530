using UnityEngine;

public class RoleJump2 : StateMachineBehaviour {

    RoleController roleController;
	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        roleController = animator.GetComponent<RoleController>();
        // Unlike RoleJump there is no null check here, so the animator must carry a
        // RoleController.
        roleController.SetBodySizeForJump(true);
        roleController.playerStatus= Common.RoleStatus.Jump2;
    }

	// OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // The controller gets this state's info every frame, as with the first jump.
        roleController.stateInfo = stateInfo;

    }

	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // The jump body size set on entry is undone on exit.
        roleController.SetBodySizeForJump(false);
    }
}
