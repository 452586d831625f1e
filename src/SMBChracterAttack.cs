/*
 * Restores normal animator playback speed when the attached state exits.
 */
using UnityEngine;

public class SMBChracterAttack : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
    }

}
