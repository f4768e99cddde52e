// Stand-ins for the engine's built-in components the scripts use: colliders, Rigidbody, renderers,
// Camera, audio and Animation. Nothing is drawn or heard; each keeps the state the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box of <c>size</c> around <c>center</c>, both in the object's local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    /// <summary>Marks the object whose colliders raise trigger messages when they meet others.</summary>
    public class Rigidbody : Component
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (m_Positions.Count > count) m_Positions.RemoveAt(m_Positions.Count - 1);
            while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (!go.activeSelf || go.tag != "MainCamera") continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        /// <summary>The ray from the camera through a screen point in pixels.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = clip != null; }

        public void Pause() { m_Playing = false; }

        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class AudioListener : Behaviour
    {
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    /// <summary>A clip has a name and a length; it carries no curves here.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public bool enabled;
        public float weight;
        public float normalizedTime;
        public AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_Names = new List<string>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        AnimationClip m_Playing;
        double m_PlayStart;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.Add(clip);
            m_Names.Add(newName);
        }

        public AnimationClip GetClip(string name)
        {
            int index = m_Names.IndexOf(name);
            return index < 0 ? null : m_Clips[index];
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationClip named = GetClip(name);
                if (named == null) return null;
                if (!m_States.TryGetValue(name, out AnimationState state))
                    m_States[name] = state = new AnimationState { clip = named };
                return state;
            }
        }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            if (clip == null) return false;
            m_Playing = clip;
            m_PlayStart = Time.now;
            return true;
        }

        public bool Play(string name)
        {
            AnimationClip named = GetClip(name);
            if (named == null) return false;
            m_Playing = named;
            m_PlayStart = Time.now;
            return true;
        }

        /// <summary>True while the playing clip's length has not run out, or for good when it loops.</summary>
        public bool isPlaying
        {
            get
            {
                if (m_Playing == null) return false;
                return wrapMode == WrapMode.Loop || m_Playing.wrapMode == WrapMode.Loop || Time.now - m_PlayStart < m_Playing.length;
            }
        }

        /// <summary>Poses the object at the enabled states; the clips carry no curves here, so there
        /// is no pose to apply.</summary>
        public void Sample()
        {
        }
    }
}
