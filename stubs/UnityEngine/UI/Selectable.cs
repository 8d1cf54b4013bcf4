// Plain stand-in for the Unity engine (UnityEngine.UI): Selectable and the controls src uses (Button, Slider,
// Toggle, InputField) and ScrollRect. A click reaches Button.OnPointerClick, which runs onClick only while the
// button is active, enabled and interactable (and no parent CanvasGroup makes it non-interactable).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        // Unity fills targetGraphic with the Graphic on the same object when the control is added.
        public Graphic targetGraphic
        {
            get => m_TargetGraphic != null ? m_TargetGraphic : GetComponent<Graphic>();
            set => m_TargetGraphic = value;
        }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable) return false;
                    if (group.ignoreParentGroups) break;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        // Clamped to [minValue, maxValue]; a change fires onValueChanged, as a drag of the handle does.
        public float value
        {
            get => m_Value;
            set
            {
                float v = value < m_MinValue ? m_MinValue : value > m_MaxValue ? m_MaxValue : value;
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn = true;

        public bool isOn { get => m_IsOn; set => m_IsOn = value; }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;

        public RectTransform content { get => m_Content; set => m_Content = value; }
    }
}
