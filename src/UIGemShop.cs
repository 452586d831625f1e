/*
 * Keeps a gem counter in step with gem events and plays an animator trigger when a purchase fails
 * for lack of gems. OnEnable subscribes to GEM_CHANGE and DONT_ENOUGHGEM and seeds the counter
 * from GameManager, and OnDisable removes both listeners.
 */
using Dralaza.NativePlugin;
using System;
using UnityEngine;

public class UIGemShop : MonoBehaviour
{
    public UISpriteTextDisplayLerp gemDisplay;
    private Animator anim;
    private Action<Component, System.Object> OnReciveEventMissingGem;
    private Action<Component, System.Object> OnReciveEventGemChangeRef;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // The lambdas are kept in fields so OnDisable can hand the same delegate instances back.
        // The GEM_CHANGE payload must be a boxed int for this cast to succeed.
        OnReciveEventGemChangeRef = (sender, param) => { ChangeGemValue((int)param); };
        EventGameHandleExtension.RegisterListener(this, EventID.GEM_CHANGE, OnReciveEventGemChangeRef);

        OnReciveEventMissingGem = (sender, param) => { ActiveEffectMissingGem(); };
        EventGameHandleExtension.RegisterListener(this, EventID.DONT_ENOUGHGEM, OnReciveEventMissingGem);
        gemDisplay.SetValue(GameManager.Instance.CurrentGem);
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.GEM_CHANGE, OnReciveEventGemChangeRef);
        EventGameHandleExtension.UnRegistListener(EventID.DONT_ENOUGHGEM, OnReciveEventMissingGem);
    }
    private void ActiveEffectMissingGem()
    {
        anim.SetTrigger("MissingGem");
    }

    private void ChangeGemValue(int valueChange)
    {
        gemDisplay.SetValue(GameManager.Instance.CurrentGem + valueChange);
    }
}
