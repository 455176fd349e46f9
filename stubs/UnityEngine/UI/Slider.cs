// Stand-in for Unity's UnityEngine.UI.Slider, written from its callers: value stays within minValue..maxValue.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float m_value;
        private float m_minValue;
        private float m_maxValue = 1f;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float minValue
        {
            get => m_minValue;
            set
            {
                m_minValue = value;
                // Clamping here raises no onValueChanged, whereas Unity's Slider reports a value
                // moved by a new minValue or maxValue.
                SetValueWithoutNotify(m_value);
            }
        }

        public float maxValue
        {
            get => m_maxValue;
            set
            {
                m_maxValue = value;
                SetValueWithoutNotify(m_value);
            }
        }

        public float value
        {
            get => m_value;
            set
            {
                float old = m_value;
                SetValueWithoutNotify(value);
                if (m_value != old)
                {
                    onValueChanged.Invoke(m_value);
                }
            }
        }

        public void SetValueWithoutNotify(float input)
        {
            m_value = Math.Min(Math.Max(input, m_minValue), m_maxValue);
        }
    }
}
