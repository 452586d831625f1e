/*
 * Returns the animator's game object to SmartPool when the attached state exits.
 */
using UnityEngine;

public class SMBDeactive : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		SmartPool.Despawn(animator.gameObject);
	}

}
