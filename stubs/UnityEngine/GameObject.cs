// Stand-in for the Unity engine: GameObject, with its components, tag, active state and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool kept;
        internal bool isAsset;
        internal bool pending;
        private Transform transformValue;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transformValue = rect ? new RectTransform() : new Transform();
            transformValue.gameObject = this;
            components.Add(transformValue);
            Engine.Register(this);
        }

        public Transform transform { get { return transformValue; } }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A RectTransform takes the place of the object's Transform, as on Unity's UI objects.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(transformValue is RectTransform))
                {
                    var rect = new RectTransform { gameObject = this };
                    transformValue.MoveTo(rect);
                    components[components.IndexOf(transformValue)] = rect;
                    transformValue = rect;
                }
                return transformValue;
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Serialization.SetDefaults(component);
            components.Add(component);
            if (!pending && activeInHierarchy)
            {
                Engine.Activate(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy && !destroyed)
            {
                Engine.ActiveChanged(this, !was);
            }
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every component of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName, value);
            }
        }

        /// <summary>
        /// Active objects only.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy && !go.destroyed)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy && !go.destroyed)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
