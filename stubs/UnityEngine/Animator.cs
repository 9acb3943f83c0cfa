// Stand-in for the Unity engine: an Animator with bool and float parameters and the clips that the
// host gives it, each with its length and the message (Unity's animation event) it sends at its start
// or end. Transitions are taken in the animator's own step of the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private sealed class Clip
        {
            public float length;
            public string startMessage;
            public string endMessage;
        }

        /// <summary>
        /// What the host sets up, shared by the copies of an object as Unity shares a controller.
        /// </summary>
        [System.Serializable]
        private sealed class Controller
        {
            public readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
            public readonly Dictionary<(string, bool), string> transitions = new Dictionary<(string, bool), string>();
            public string defaultClip;
        }

        [SerializeField] private Controller controller = new Controller();
        private readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
        private readonly SortedDictionary<string, float> floats = new SortedDictionary<string, float>();
        private readonly Dictionary<string, bool> seen = new Dictionary<string, bool>();
        private string current;
        private float clipTime;
        private bool startSent;
        private bool endSent;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (controller.clips.TryGetValue(stateName, out Clip clip))
            {
                current = stateName;
                clipTime = normalizedTime * clip.length;
                startSent = false;
                endSent = false;
            }
        }

        /// <summary>
        /// For the host: a clip of this length that sends startMessage as it starts and endMessage as
        /// it ends (either may be null).
        /// </summary>
        public void AddClip(string name, float length, string startMessage, string endMessage)
        {
            controller.clips[name] = new Clip { length = length, startMessage = startMessage, endMessage = endMessage };
        }

        /// <summary>
        /// For the host: the clip played whenever the animator is enabled.
        /// </summary>
        public void SetDefaultClip(string name)
        {
            controller.defaultClip = name;
        }

        /// <summary>
        /// For the host: the bool parameter that starts the clip when it turns to the value.
        /// </summary>
        public void AddTransition(string parameter, bool value, string clip)
        {
            controller.transitions[(parameter, value)] = clip;
        }

        /// <summary>
        /// For the host: the parameters that are set, and the clip playing.
        /// </summary>
        public string Describe()
        {
            var parts = new List<string>();
            if (current != null)
            {
                parts.Add("clip " + current);
            }
            foreach (KeyValuePair<string, bool> pair in bools)
            {
                if (pair.Value)
                {
                    parts.Add(pair.Key);
                }
            }
            foreach (KeyValuePair<string, float> pair in floats)
            {
                if (pair.Value != 0)
                {
                    parts.Add(pair.Key + "=" + pair.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return string.Join(", ", parts);
        }

        internal void OnEnable()
        {
            if (controller.defaultClip != null)
            {
                Play(controller.defaultClip, 0, 0);
            }
        }

        /// <summary>
        /// Takes the transitions of the bools that changed since the last step, then plays the
        /// clip on, sending its messages to the animator's own object.
        /// </summary>
        internal void Step()
        {
            foreach (KeyValuePair<string, bool> pair in new List<KeyValuePair<string, bool>>(bools))
            {
                bool before = seen.TryGetValue(pair.Key, out bool value) && value;
                seen[pair.Key] = pair.Value;
                if (before != pair.Value && controller.transitions.TryGetValue((pair.Key, pair.Value), out string clip))
                {
                    Play(clip, 0, 0);
                }
            }
            if (current == null)
            {
                return;
            }
            Clip playing = controller.clips[current];
            string playingName = current;
            if (!startSent)
            {
                startSent = true;
                if (playing.startMessage != null)
                {
                    gameObject.SendMessage(playing.startMessage);
                }
            }
            if (current != playingName || startSent == false)
            {
                return;
            }
            clipTime += Time.deltaTime;
            if (!endSent && clipTime >= playing.length - 1e-4f)
            {
                endSent = true;
                if (playing.endMessage != null)
                {
                    gameObject.SendMessage(playing.endMessage);
                }
            }
        }
    }
}
