// Stand-in for the Unity engine: the scene manager (UnityEngine.SceneManagement), the Input System's
// InputAction (UnityEngine.InputSystem) and TextMesh Pro's dropdown (TMPro).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame, with the builder that the host registered under the name.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// An action bound to one key ("&lt;Keyboard&gt;/x"): pressing it while the action is enabled
    /// raises performed.
    /// </summary>
    public sealed class InputAction
    {
        public struct CallbackContext
        {
            public InputAction action { get; internal set; }
        }

        private static readonly List<InputAction> enabledActions = new List<InputAction>();
        private readonly KeyCode key;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            // Only the part after the last slash is read, as a KeyCode name in any case, so a path
            // to a mouse, gamepad or composite control binds no key here, unlike the Input System,
            // which resolves any control path.
            string control = binding == null ? "" : binding.Substring(binding.LastIndexOf('/') + 1);
            Enum.TryParse(control, true, out key);
        }

        public string name { get; }

        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!enabledActions.Contains(this))
            {
                enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            enabledActions.Remove(this);
        }

        internal static void RaisePerformed()
        {
            foreach (InputAction action in enabledActions.ToArray())
            {
                if (Input.GetKeyDown(action.key) && action.performed != null)
                {
                    try
                    {
                        action.performed(new CallbackContext { action = action });
                    }
                    catch (Exception e)
                    {
                        Engine.Error(e);
                    }
                }
            }
        }

        internal static void Reset()
        {
            enabledActions.Clear();
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public sealed class TMP_Dropdown : Behaviour
    {
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        [SerializeField] private int valueField;
        private List<OptionData> optionList = new List<OptionData>();

        public List<OptionData> options { get { return optionList; } set { optionList = value; } }

        /// <summary>
        /// Held within the options; the caption follows.
        /// </summary>
        public int value
        {
            get { return valueField; }
            set
            {
                valueField = Math.Max(0, Math.Min(value, optionList.Count - 1));
                RefreshShownValue();
            }
        }

        /// <summary>
        /// The text that the closed dropdown shows.
        /// </summary>
        public string captionText { get; private set; } = "";

        public void ClearOptions()
        {
            optionList.Clear();
            valueField = 0;
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                optionList.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            captionText = valueField < optionList.Count ? optionList[valueField].text : "";
        }
    }
}
