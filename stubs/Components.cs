// Stand-in for the game engine's built-in components (UnityEngine, its UI and Video parts) and
// for the two outside packages the scripts use, TMPro and Pathfinding: plain state, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    // An axis-aligned box at its transform, of this size; every collider is a trigger.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    // The animations are art and not rebuilt: the animator keeps the parameters it is given.
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // Stands in for the sound device: says what it would play.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Console.WriteLine($"(would play {clip?.name} at {position}, volume {volume})");
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // One screen pixel is one world unit, offset by the camera's x and y.
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        // Clamped to 0..1, as the engine does.
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.Video
{
    // Stands in for the video renderer: nothing is decoded and no file is needed. After Play it
    // counts frame time and raises loopPointReached once its length, set by the host, has passed.
    public class VideoPlayer : Component
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;
        public string url;
        public float length, time;
        bool playing;

        public void Play() => playing = true;

        void Update()
        {
            if (playing && (time += Time.deltaTime) >= length)
            {
                playing = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}

namespace TMPro
{
    // Stand-in for the TextMeshPro package's text: keeps the text it is given.
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}

namespace Pathfinding
{
    // Stand-in for the path-finding package's follower: desiredVelocity is what the host sets.
    public class AIPath : UnityEngine.Component
    {
        public UnityEngine.Vector3 desiredVelocity;
    }
}
