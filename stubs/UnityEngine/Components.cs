// Stand-in for the Unity engine (not Unity itself): bodies, colliders, camera, sound, animation and art,
// each keeping the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Moved by its velocity each fixed step unless kinematic; mass 1, no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity = velocity + force * Engine.FixedStep;
        }
    }

    /// <summary>Every collider is a sphere around its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Transform transform;
        public Collision(Transform other) { transform = other; }
    }

    /// <summary>A fixed top-down view around the camera, world -z pointing up the screen and so -x to its right.</summary>
    public class Camera : Behaviour
    {
        public float pixelsPerUnit = 10;

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var offset = point - transform.position;
            return new Vector3(Screen.width / 2f - offset.x * pixelsPerUnit, Screen.height / 2f - offset.z * pixelsPerUnit, offset.y);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Engine.Log("PlayClipAtPoint " + clip?.name + " volume " + volume);
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clip = "";
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool isPlaying { get { return playing != null; } }
        public bool IsPlaying(string name) { return playing == name; }
        public void Play() { Play(clip); }
        public void Play(string name) { playing = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }
}
