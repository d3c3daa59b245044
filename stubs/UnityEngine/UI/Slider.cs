// Stand-in for the engine's Slider, Scrollbar and ScrollRect (UnityEngine.UI): values kept within their range; a Slider
// fires onValueChanged when its value changes; the scroll view keeps no scrolling state of its own.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        // Moving a bound clamps the value again, which fires onValueChanged if the value moves.
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue == value)
                    return;
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue == value)
                    return;
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float clamped = m_MinValue <= m_MaxValue ? Mathf.Clamp(input, m_MinValue, m_MaxValue) : Mathf.Clamp(input, m_MaxValue, m_MinValue);
            if (m_Value == clamped)
                return;
            m_Value = clamped;
            m_OnValueChanged.Invoke(clamped);
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        // The scroll position, kept between 0 and 1.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        // Part of the layout pass; the scroll view computes nothing for it.
        public virtual void CalculateLayoutInputVertical()
        {
        }
    }
}
