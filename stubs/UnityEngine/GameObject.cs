// Stand-in for Unity's UnityEngine.GameObject, written from its callers: it holds components and an active flag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> m_components = new List<Component>();

        public string name { get; set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        /// <summary>
        /// Unlike Unity, which calls Awake on a component added to an active object, this stub
        /// never calls it.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }
}
