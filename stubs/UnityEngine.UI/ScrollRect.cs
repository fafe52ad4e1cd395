// Stand-in for UnityEngine.UI.ScrollRect: content and directions; a drag moves the content with the pointer and raises onValueChanged (no layout, normalized position, elasticity or inertia here).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;

        public ScrollRectEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        /// <summary>Moves the content by the pointer's move along the enabled directions and raises onValueChanged.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            content.anchoredPosition += new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            m_OnValueChanged.Invoke(Vector2.zero);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
