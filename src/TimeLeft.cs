/*
 * When the countdown animator state exits, play resumes: the controller continues the game, the
 * role and the current monster (if any) resume, and the countdown object is reset and hidden.
 */
using UnityEngine;

public class TimeLeft : StateMachineBehaviour {
	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

        MonoSingleton<GameManager>.Instance().controller.GameStartOrContinue();
        
        MonoSingleton<GameManager>.Instance().controller.runPlayer.RoleConatrollContinue();
        MonoSingleton<GameManager>.Instance().controller.runPlayer.mainGame.MonsterState(false);
        // currentMonster may be null when no monster is active, so it resumes only when present.
        if (MonoSingleton<GameManager>.Instance().controller.currentMonster != null)
        {
            MonoSingleton<GameManager>.Instance().controller.currentMonster.MonsterContinue();
        }
        animator.SetBool("isShow", false);
        animator.gameObject.SetActive(false);
    }
}
