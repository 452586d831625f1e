/*
 * Controls one shop character's Animator. Selection sets the Selected flag, and activation also
 * fires Activated and starts a loop that fires Attack after a random wait between minTime and
 * maxTime seconds, repeating until Deselected stops it. The two sound methods play this
 * character's clips through the shared shop sound player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterShopAnimator : MonoBehaviour
{
    public float minTime = 3;
    public float maxTime = 6;

    public AudioClip soundWeapon;
    public AudioClip soundAction;

    Animator anim;
    /// <summary>
    /// Handle of the random attack loop, kept so reactivation or deselection stops it rather than
    /// leaving two loops running.
    /// </summary>
    IEnumerator ienumRandomAnimation;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void SeletectedActivated()
    {
        anim.SetBool("Selected", true);
        anim.SetTrigger("Activated");
        if (ienumRandomAnimation != null)
        {
            StopCoroutine(ienumRandomAnimation);
        }
        ienumRandomAnimation = CoroutineRandomAnimation();
        StartCoroutine(ienumRandomAnimation);

    }
    /// <summary>
    /// Only sets the flag and starts no attack loop; CharacterShopController uses this form for
    /// locked characters.
    /// </summary>
    public void Selected()
    {

        anim.SetBool("Selected", true);
    }

    public void Deselected()
    {
        if (ienumRandomAnimation != null)
        {
            StopCoroutine(ienumRandomAnimation);
        }
        anim.SetBool("Selected", false);
    }

    public void PlayWeaponSound()
    {
        AudioManager.Instance.ShopSound.PlaySoundCharacter(soundWeapon);
    }

    public void PlayActionSound()
    {
        AudioManager.Instance.ShopSound.PlaySoundCharacter(soundAction);
    }

    IEnumerator CoroutineRandomAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(minTime, maxTime));
            anim.SetTrigger("Attack");
        }
    }
}
