// Stand-in for Unity's UnityEngine.Events.UnityEvent.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action m_calls;

        public void AddListener(Action call) => m_calls += call;

        public void RemoveListener(Action call) => m_calls -= call;

        public void Invoke() => m_calls?.Invoke();
    }
}
