/*
 * A UI button that drives an Animator bool named "Press" and exposes a serializable click event.
 * Pointer down sets the bool, pointer exit clears it, and a click invokes m_OnClick, whose
 * listeners can be wired in the inspector or in code. Awake caches the Animator, which
 * RequireComponent guarantees, so the pointer handlers depend on Awake having already run.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dralaza.UI
{
    [RequireComponent(typeof(Animator))]
    public class SimpleButton : UIBehaviour, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
        private Animator animator;
        protected override void Awake()
        {
            base.Awake();
            this.animator = GetComponent<Animator>();
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>
        /// Assigning a new event through the setter drops every listener that was registered on the
        /// previous instance.
        /// </summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
        public virtual void OnPointerExit(PointerEventData eventData)
        {
            this.Unpress();
        }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            this.Press();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The click fires whatever the current Press state is, so animation and callback are
            // independent.
            m_OnClick.Invoke();
        }

        private void Press()
        {
            this.animator.SetBool("Press", true);
            if (!IsActive())
                return;
        }

        private void Unpress()
        {
            this.animator.SetBool("Press", false);
            if (!IsActive())
                return;
        }

    }
}
