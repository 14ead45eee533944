/*
 * Sits on an Animator and forwards the short name hash of each state entered or exited to the
 * player. It does nothing until DefaultBot.Start assigns player.
 */
using UnityEngine;

public class StateMachineRouter : StateMachineBehaviour
{
  public MainPlayer player;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    if(player != null){
      player.StateFromAnimator(stateInfo.shortNameHash, StateMachineSource.OnStateEnter);
    }
  }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (player != null)
        {
            player.StateFromAnimator(stateInfo.shortNameHash, StateMachineSource.OnStateExit);
        }
    }

}
