using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen attack button. CharacterController subscribes to OnClick and attacks toward
/// typeControl's side on every press.
/// </summary>
public class ButtonControlCharacter : MonoBehaviour, IPointerDownHandler
{
    public enum TypeControl
    {
        LEFT,
        RIGHT
    }

    public TypeControl typeControl;

    public event Action OnClick;

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClick?.Invoke();
    }
}
