/*
 * On entering the attached state, calls CallStartAttack on the animator's RotateZombie component.
 */
using UnityEngine;

public class SMBZombieRotate : StateMachineBehaviour
{
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		RotateZombie rotate = animator.GetComponent<RotateZombie>();
		rotate.CallStartAttack();
	}
}
