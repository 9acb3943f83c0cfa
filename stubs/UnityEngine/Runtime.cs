// Stand-in for the Unity engine: Time, Debug, Screen, QualitySettings, Application, Camera, the
// assets (ScriptableObject, Sprite, Font, AudioClip), SpriteRenderer, AudioSource and the attributes
// that the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s a frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.DeltaTime;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print(message == null ? "Null" : message.ToString());
        }
    }

    public static class Screen
    {
        private static readonly Resolution[] all =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 },
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution[] resolutions { get { return (Resolution[])all.Clone(); } }

        /// <summary>
        /// The display's own resolution, which SetResolution leaves as it is.
        /// </summary>
        public static Resolution currentResolution { get { return all[1]; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
        }
    }

    public static class QualitySettings
    {
        private static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }

        internal static void Reset()
        {
            level = 0;
        }
    }

    public static class Application
    {
        /// <summary>
        /// A folder that the host chooses.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = System.IO.Path.GetTempPath();
    }

    /// <summary>
    /// One plain mapping between screen pixels and world units: 100 pixels a unit, the screen's
    /// centre on the camera.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        private const float PixelsPerUnit = 100;

        /// <summary>
        /// The active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                centre.y + (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) * PixelsPerUnit + Screen.width / 2f,
                (position.y - centre.y) * PixelsPerUnit + Screen.height / 2f, 0);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            Serialization.SetDefaults(instance);
            return instance;
        }
    }

    /// <summary>
    /// A blank placeholder for a picture, known by its name.
    /// </summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A blank placeholder for a font, known by its name.
    /// </summary>
    public sealed class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A silent placeholder for a sound, known by its name and length in seconds.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        [SerializeField] private Sprite spriteValue;

        public Sprite sprite { get { return spriteValue; } set { spriteValue = value; } }
    }

    /// <summary>
    /// What plays is printed, as the speaker's output.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip clipValue;
        [SerializeField] private float volumeValue = 1;
        [SerializeField] private bool loopValue;
        private bool playing;
        private float startedAt;

        public AudioClip clip { get { return clipValue; } set { clipValue = value; } }
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public bool loop { get { return loopValue; } set { loopValue = value; } }

        /// <summary>
        /// True from Play until Stop, or until the clip's end when it does not loop.
        /// </summary>
        public bool isPlaying
        {
            get { return playing && clipValue != null && (loopValue || Time.time - startedAt < clipValue.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Host.Print("[sonido] " + (clipValue == null ? name : clipValue.name));
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Host.Print("[sonido] " + clip.name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
