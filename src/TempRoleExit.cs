using UnityEngine;

public class TempRoleExit : StateMachineBehaviour {
    TempRole role;
    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // The role is stored on entry and hidden when the exit clip ends.
        role = animator.gameObject.GetComponent<TempRole>();
    }

	// OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
        {
            role.gameObject.SetActive(false);
        }
    }
}
