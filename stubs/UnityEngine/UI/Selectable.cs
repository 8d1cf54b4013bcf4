// Plain stand-in for the Unity engine (UnityEngine.UI): Selectable and the controls src uses (Button, Slider,
// Toggle, InputField) and ScrollRect. A click reaches Button.OnPointerClick, which runs onClick only while the
// button is active, enabled and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        // Unity's target graphic: the Image on the same object.
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [SerializeField] UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick => m_OnClick;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !interactable) return;
            m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        [SerializeField] UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public UnityEvent<float> onValueChanged => m_OnValueChanged;

        // Clamped to [0, 1] (no caller changes the range); a change fires onValueChanged, as a drag of the handle does.
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable { }

    // The field's text shows in its text component (the Text child that the code reads), as in Unity.
    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Text m_TextComponent;

        public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? "";
                if (m_TextComponent != null) m_TextComponent.text = m_Text;
            }
        }
    }

    // Vertical scrolling: each frame (Unity's LateUpdate) content pushed past its ends comes back, its top no lower
    // than the view's top and its bottom no higher than the view's bottom (the view: this object's rect).
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;

        public RectTransform content { get => m_Content; set => m_Content = value; }

        void Update()
        {
            if (m_Content == null) return;
            var view = transform as RectTransform;
            float overhang = System.Math.Max(0f, m_Content.sizeDelta.y - (view != null ? view.sizeDelta.y : 0f));
            var p = m_Content.anchoredPosition;
            float y = System.Math.Min(System.Math.Max(p.y, 0f), overhang);
            if (y != p.y) m_Content.anchoredPosition = new Vector2(p.x, y);
        }
    }
}
