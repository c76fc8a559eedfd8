// Stand-in for Unity's rendering, animation, sound, physics and UI components, kept as plain state
// (nothing is drawn or heard), written from the calls in src/: Unity itself can't run here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1; return id; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<int, Color>(source.colors);
            floats = new Dictionary<int, float>(source.floats);
        }
        public void SetColor(int id, Color c) => colors[id] = c;
        public Color GetColor(int id) => colors.TryGetValue(id, out Color c) ? c : Color.white;
        public void SetFloat(int id, float v) => floats[id] = v;
        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0f;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public Material sharedMaterial;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3 c = transform.TransformPoint(center);
            // Rotation is ignored: the box stays axis-aligned at its scaled size, unlike Unity,
            // where a BoxCollider turns with its transform.
            Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }
    }

    public class Collision
    {
        public Collision(Component other) { collider = other; }
        public Component collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        // Placeholder data: the root-motion velocity of a state (units per second at speed 1).
        public Dictionary<string, Vector3> rootMotion = new Dictionary<string, Vector3>();
        // The state it plays.
        public string state { get; private set; } = "";

        /// <summary>
        /// Only the state name is kept; layer and time are ignored and nothing animates, so
        /// CrossFade switches at once, unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => state = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) =>
            Play(stateName, layer, normalizedTimeOffset);
        public void StartPlayback() { }

        internal void ApplyRootMotion(float dt)
        {
            if (!enabled || !rootMotion.TryGetValue(state, out Vector3 v)) return;
            transform.position += v * speed * dt;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // What this source has played, in order.
        public List<AudioClip> played = new List<AudioClip>();
        public void Play() => played.Add(clip);
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem system;
            public float duration => system.duration;
        }
        public float duration = 1f;
        public MainModule main => new MainModule { system = this };
        public void Play() { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) l(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        [NonSerialized] float _value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => _value;
            // No clamping to a minimum or maximum happens here, unlike Unity's Slider, which keeps
            // value within its range.
            set
            {
                if (value == _value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true returned, unlike Unity, which returns false for a
        /// parameter the mixer doesn't expose.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
