// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        private Action<T> m_calls;

        public void AddListener(Action<T> call) => m_calls += call;

        public void RemoveListener(Action<T> call) => m_calls -= call;

        public void Invoke(T arg) => m_calls?.Invoke(arg);
    }
}
