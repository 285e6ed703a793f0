// Stand-in for Unity's built-in components and assets the scripts touch: Animator, Animation, AudioSource,
// AudioClip, Camera, Input, Gizmos, StateMachineBehaviour, MeshCollider, Texture2D, Sprite.
// Not Unity: plain stand-ins that keep state; nothing animates, sounds or draws.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The triggers set so far, in order (the host can read what the animations were asked to do).</summary>
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        bool playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) { states[name] = s = new AnimationState(); }
                return s;
            }
        }

        public bool isPlaying { get { return playing; } }

        public void Play(string animation) { playing = true; }

        public void Stop() { playing = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Screen and world points are the same: nothing is projected.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class Input
    {
        /// <summary>Set by the host when it moves the pointer.</summary>
        public static Vector3 mousePosition;
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class MeshCollider : Component { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }
}
