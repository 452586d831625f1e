/*
 * Wraps a button that switches between an enabled and a disabled look and sets Animator triggers
 * on pointer down, click and up. ActiveButton and DeactiveButton keep four things in step: the
 * interaction flag, the EventTrigger component, the sprite shown on targetSprite, and the Animator
 * bool hashed from "Actived". The pointer handlers check only the flag, so no trigger is set while
 * the button is deactivated. anim, eventTrigger and targetSprite must be assigned from outside,
 * because Awake sets nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(EventTrigger))]
[RequireComponent(typeof(Animator))]
public class SmartButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    public Sprite activeSprite;
    public Sprite deactiveSprite;
    public Image targetSprite;
    public Animator anim;

    public EventTrigger eventTrigger;
    bool interaction = true;
    /// <summary>
    /// Parameter names are hashed once per instance, so each SetTrigger or SetBool call passes an
    /// int instead of looking up a string.
    /// </summary>
    readonly int highlightedAnim = Animator.StringToHash("Highlighted");
    readonly int normalAnim = Animator.StringToHash("Normal");

    readonly int pressAnim = Animator.StringToHash("Pressed");

    readonly int activeAnim = Animator.StringToHash("Actived");
    // Use this for initialization
    void Awake()
    {

    }

    public void DeactiveButton()
    {
        interaction = false;
        eventTrigger.enabled = false;
        targetSprite.sprite = deactiveSprite;
        anim.SetBool(activeAnim, false);
    }

    public void ActiveButton()
    {
        interaction = true;
        eventTrigger.enabled = true;
        targetSprite.sprite = activeSprite;
        anim.SetBool(activeAnim, true);
    }
    #region IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
        if (interaction)
            anim.SetTrigger(highlightedAnim);

    }

    #endregion

    #region IPointerClickHandler implementation
    public void OnPointerClick(PointerEventData eventData)
    {
        if (interaction)
            anim.SetTrigger(pressAnim);
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        if (interaction)
            anim.SetTrigger(normalAnim);
    }

    #endregion
}
