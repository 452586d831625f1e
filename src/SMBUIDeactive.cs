/*
 * When the attached state exits, activates the assigned UI object with SetActive(true).
 */
using UnityEngine;

public class SMBUIDeactive : StateMachineBehaviour
{
	public GameObject uiObjDeactive;
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		uiObjDeactive.SetActive(true);
	}

}
