/*
 * On entering the attached state, asks the animator's ZombieBehaviours to play the configured
 * death effect; on exit, moves the object to (0, 0, -100).
 */
using UnityEngine;

public class SMBZombieDead : StateMachineBehaviour
{
    public int index;
    public TypeEffectDead typeEffectDead;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        animator.GetComponent<ZombieBehaviours>().ActiveEffectDead(typeEffectDead);
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        animator.transform.position = new Vector3(0, 0, -100);
    }

}
