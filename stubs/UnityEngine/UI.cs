// Stand-in for the Unity engine: the UI controls (UnityEngine.UI), CanvasGroup, UnityEvent
// (UnityEngine.Events) and the pointer events (UnityEngine.EventSystems).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float alphaValue = 1;
        [SerializeField] private bool blocksRaycastsValue = true;

        public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }

        /// <summary>
        /// When false, nothing under the group can be clicked.
        /// </summary>
        public bool blocksRaycasts { get { return blocksRaycastsValue; } set { blocksRaycastsValue = value; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                try
                {
                    listener();
                }
                catch (System.Exception e)
                {
                    Engine.Error(e);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem
    {
        private static readonly EventSystem system = new EventSystem();

        internal GameObject hovered;

        /// <summary>
        /// Always this one instance, never null, whereas Unity's current is null while the scene
        /// has no EventSystem.
        /// </summary>
        public static EventSystem current { get { return system; } }

        /// <summary>
        /// True while the host's pointer is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return hovered != null && hovered.activeInHierarchy;
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        [SerializeField] private string textValue = "";
        [SerializeField] private Font fontValue;

        public string text { get { return textValue; } set { textValue = value ?? ""; } }
        public Font font { get { return fontValue; } set { fontValue = value; } }
    }

    public sealed class Image : Behaviour
    {
        [SerializeField] private Sprite spriteValue;

        public Sprite sprite { get { return spriteValue; } set { spriteValue = value; } }
    }

    /// <summary>
    /// The value is held between minValue and maxValue.
    /// </summary>
    public sealed class Slider : Behaviour
    {
        [SerializeField] private float minValueField;
        [SerializeField] private float maxValueField = 1;
        [SerializeField] private float valueField;

        public float minValue { get { return minValueField; } set { minValueField = value; this.value = valueField; } }
        public float maxValue { get { return maxValueField; } set { maxValueField = value; this.value = valueField; } }
        public float value { get { return valueField; } set { valueField = Mathf.Clamp(value, minValueField, maxValueField); } }
    }

    public sealed class Toggle : Behaviour
    {
        [SerializeField] private bool isOnValue;

        public bool isOn { get { return isOnValue; } set { isOnValue = value; } }
    }

    public sealed class Button : Behaviour
    {
        public sealed class ButtonClickedEvent : UnityEvent
        {
        }

        private readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        /// <summary>
        /// Listeners are added at run time, so a copy of a button starts with none.
        /// </summary>
        public ButtonClickedEvent onClick { get { return clicked; } }
    }
}
