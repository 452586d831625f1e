/*
 * Sets an Animator integer parameter whose name is the enum member's identifier, e.g.
 * "SelectWeapon".
 */
using UnityEngine;

public static class AnimatorParams
{

    public enum AnimaParam { 
        Random ,SelectWeapon, hit
    }

    public static void SetTriggetStateTransition(Animator anim,AnimatorParams.AnimaParam animParam , int value)
    {
        anim.SetInteger(animParam.ToString(), value);
    }
}
