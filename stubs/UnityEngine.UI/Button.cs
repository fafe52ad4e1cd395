// Stand-in for UnityEngine.UI.Selectable and Button: interactable, targetGraphic, and onClick invoked by a pointer click (OnPointerClick) or Press().
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get => targetGraphic as Image;
            set => targetGraphic = value;
        }

        /// <summary>Interactable, active and enabled.</summary>
        public virtual bool IsInteractable() => interactable;

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        /// <summary>Invokes onClick if the button is active, enabled and interactable (as Unity's Button does).</summary>
        public virtual void OnPointerClick(PointerEventData eventData) => Press();

        /// <summary>Stand-in extra: a click, for the start program. Returns whether onClick ran.</summary>
        public bool Press()
        {
            if (!IsActive() || !IsInteractable()) return false;
            m_OnClick.Invoke();
            return true;
        }
    }
}
