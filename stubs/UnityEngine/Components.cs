// Stand-in for the Unity engine: components that hold state (physics shapes, animation, sound,
// sprites, canvases). No forces and no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            Engine.ignore(collider1, collider2, ignore);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>A clip counts as playing for its length, in real time; the source's looping clip until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        readonly List<KeyValuePair<AudioClip, float>> sounds = new List<KeyValuePair<AudioClip, float>>();

        public bool isPlaying => Playing.Count > 0;

        public List<AudioClip> Playing
        {
            get
            {
                sounds.RemoveAll(s => s.Value <= Time.unscaledTime);
                return sounds.ConvertAll(s => s.Key);
            }
        }

        public void Play()
        {
            Stop();
            if (clip != null)
            {
                sounds.Add(new KeyValuePair<AudioClip, float>(clip, loop ? float.PositiveInfinity : Time.unscaledTime + clip.length));
            }
        }

        public void Stop()
        {
            sounds.Clear();
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                sounds.Add(new KeyValuePair<AudioClip, float>(oneShot, Time.unscaledTime + oneShot.length));
            }
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Canvas : Behaviour
    {
    }
}
