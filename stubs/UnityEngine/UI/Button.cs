// Stand-in for the engine's Button and Toggle (UnityEngine.UI): a left click or a submit on an active, interactable control
// fires onClick, or flips isOn and fires onValueChanged; toggles of a ToggleGroup keep one on.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        void Press()
        {
            if (!IsActive() || !IsInteractable())
                return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Press();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] ToggleGroup m_Group;

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        // Setting a new value fires onValueChanged with it; setting the same value fires nothing. In an active group, a
        // toggle switched on first switches the others off (their events fire first), and the last one on of a group
        // that does not allow switching off stays on.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && IsActive()
                    && (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        // A group set in the scene is joined when the toggle wakes up.
        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null)
                m_Group.RegisterToggle(this);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            InternalToggle();
        }
    }
}
