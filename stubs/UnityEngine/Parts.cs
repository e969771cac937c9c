// Stand-in for the Unity engine: renderers, animation, physics, audio and UI parts. Art and
// sound are blank placeholders with names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
    }

    public class Canvas : Behaviour
    {
    }

    // Holds the parameters. In place of a clip's animation events, the host attaches events:
    // once a parameter turns on, the named message is sent to the object after a delay.
    public class Animator : Behaviour
    {
        List<(string parameter, string message, float delay)> events = new();
        Dictionary<string, bool> bools = new();
        public List<string> triggers = new();

        public void AddEvent(string parameter, string message, float delay) => events.Add((parameter, message, delay));
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was)
                Play(name);
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Play(name);
        }

        void Play(string parameter)
        {
            foreach (var e in events.FindAll(e => e.parameter == parameter))
                Engine.StartRoutine(this, Engine.After(e.delay, () => gameObject.SendMessage(e.message)));
        }
    }

    // Each frame its velocity moves its object.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // Remembers what it played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public List<AudioClip> played = new();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    // Setting the value calls onValueChanged, which the host wires to a handler.
    public class Slider : Behaviour
    {
        float current = 1f;
        public Action<float> onValueChanged;

        public float value
        {
            get { return current; }
            set
            {
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
