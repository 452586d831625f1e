/*
 * On entering the attached state, sets a transition trigger through AnimatorParams: the hit
 * parameter gets a random index below numberAnimationRandom, any other parameter gets
 * weaponSelectIndex.
 */
using UnityEngine;

public class SetStateSMB : StateMachineBehaviour
{
	public AnimatorParams.AnimaParam animParam;
	public int numberAnimationRandom;
	/// <summary>
	/// Unity does not serialize auto-properties, so this must be set from code; it defaults to 0.
	/// </summary>
	public int weaponSelectIndex { get; set; }

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter(animator, stateInfo, layerIndex);
		if (animParam == AnimatorParams.AnimaParam.hit) {
			int rand = Random.Range(0, numberAnimationRandom);
			AnimatorParams.SetTriggetStateTransition(animator, animParam, rand);
		} else {
			AnimatorParams.SetTriggetStateTransition(animator, animParam, weaponSelectIndex);
		}
	}
}
