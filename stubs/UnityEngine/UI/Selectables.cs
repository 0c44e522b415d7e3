// Stand-in for Unity's UnityEngine.UI Selectable, Button, Toggle, Dropdown and Slider (engine not
// available here): state and events as scripts see them. Clicking is done by the host or a test
// (onClick.Invoke, setting isOn); changing a value fires onValueChanged as in Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        // The target graphic defaults to the Graphic on the same object, as the editor wires it.
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic as Image;
            }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } }
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        readonly DropdownEvent m_OnValueChanged = new DropdownEvent();
        [SerializeField] int m_Value;

        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } }
        public int value
        {
            get { return m_Value; }
            set { if (m_Value == value) return; m_Value = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }

        void Set(float input)
        {
            m_Value = Mathf.Clamp(input, m_MinValue, m_MaxValue);
        }
    }
}
