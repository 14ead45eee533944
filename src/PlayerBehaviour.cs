/*
 * When the animator leaves the Happy state, clears the happy bool if it is still set, so the flag
 * resets after each Happy state.
 */
using UnityEngine;

public class PlayerBehaviour : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("Happy") && animator.GetBool("happy"))
		{
			animator.SetBool("happy", false);
		}
	}
}
