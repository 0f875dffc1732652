// Stand-in for the Unity engine's built-in components and assets (UnityEngine: Animation,
// AnimationState, AnimationClip, AudioSource, AudioClip, Camera, Renderer, MeshRenderer,
// TrailRenderer, ParticleSystem, Material, Shader, Texture, TextAsset). Clips keep time but move
// nothing, sounds keep their state but make none, and cameras are plain pinholes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; the host gives each clip its length.</summary>
        public float length = 1f;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        public string name;
        internal AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float length;
        public WrapMode wrapMode;
        public bool enabled;
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        WrapMode mode;

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; }
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, length = clip.length, wrapMode = mode });
        }

        /// <summary>Plays the clip and stops the others; a clip already playing is not rewound.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in states) if (s != state) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            return true;
        }

        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                float before = s.time;
                s.time += dt * s.speed;
                // An event fires as the clip's time passes it, calling that method on the object's scripts.
                foreach (AnimationEvent e in s.clip.events)
                    if (e.time > before && e.time <= s.time)
                        foreach (Component c in gameObject.components.ToArray())
                            if (c is MonoBehaviour) Loop.Send(c, e.functionName);
                if (s.wrapMode == WrapMode.Loop)
                {
                    if (s.length > 0) { s.time %= s.length; if (s.time < 0) s.time += s.length; }
                }
                else if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The field of view is a constant 60 degrees, whereas Unity's Camera.fieldOfView is a
        /// settable property. Every projection below uses it through HalfHeight, so a script that
        /// changes the field of view has no such member to set here.
        /// </summary>
        const float fieldOfView = 60f;
        public int cullingMask = -1;

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Loop.LiveList<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 ViewDirection(Vector3 screen)
        {
            float h = HalfHeight;
            return new Vector3((2f * screen.x / Screen.width - 1f) * h * Aspect, (2f * screen.y / Screen.height - 1f) * h, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * ViewDirection(position)); }

        /// <summary>Pixels, with z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(v.z) < 1e-6f) return new Vector3(0, 0, 0);
            float h = HalfHeight;
            return new Vector3((v.x / (v.z * h * Aspect) + 1f) * 0.5f * Screen.width, (v.y / (v.z * h) + 1f) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (ViewDirection(position) * position.z);
        }
    }

    public class Renderer : Component
    {
        /// <summary>The extent of the drawn mesh in the object's own space; the host sets it.</summary>
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds { get { return Physics.WorldBox(transform, Vector3.zero, size); } }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public struct MainModule { }

    }

    /// <summary>
    /// Every shader here reports itself as supported. Unity's Shader.isSupported answers false when
    /// the running hardware cannot use the shader, so code that falls back when a shader is
    /// unsupported never takes that branch here.
    /// </summary>
    public class Shader : Object { public bool isSupported { get { return true; } } }
    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }
    public class Texture : Object { }
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
