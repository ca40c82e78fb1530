using UnityEngine;

public class TempRoleDead : StateMachineBehaviour {

    TempRole role;
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        role = animator.GetComponent<TempRole>();
    }

	// OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // This fires every frame once the clip has ended, so DeadDone may run more than once
        // unless the state is left.
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            role.DeadDone();
        }
    }
}
