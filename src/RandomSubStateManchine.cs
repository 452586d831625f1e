/*
 * On entering the attached sub-state machine, picks a random index from 0 to numberAnimationRandom
 * - 1 (the int Range excludes its upper bound) and sets it on animParam through AnimatorParams.
 */
using UnityEngine;
using System;

public class RandomSubStateManchine : StateMachineBehaviour
{
    public AnimatorParams.AnimaParam animParam;
    public int numberAnimationRandom;

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        base.OnStateMachineEnter(animator, stateMachinePathHash);
        int rand = UnityEngine.Random.Range(0, numberAnimationRandom);
        AnimatorParams.SetTriggetStateTransition(animator, animParam, rand);
    }
}
