// Stand-in for the Unity engine (UnityEngine): Animator (parameters and the state it was told to play), AnimationCurve
// with real keyframe evaluation, ParticleSystem (play/stop timing, no particles) and AudioClip. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public struct AnimatorStateInfo {
        internal int hash;
        internal float startTime, stateLength;
        public int shortNameHash { get { return hash; } }
        public int fullPathHash { get { return hash; } }
        public int nameHash { get { return hash; } }
        public float length { get { return stateLength; } }
        public float normalizedTime { get { return stateLength > 0 ? (Time.time - startTime) / stateLength : 1f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
    }

    /// <summary>Keeps parameters and the state last played; with no controller data there are no transitions.</summary>
    public class Animator : Behaviour {
        private Dictionary<int, object> parameters = new Dictionary<int, object>();
        private AnimatorStateInfo state;
        /// <summary>
        /// speed is only kept: normalizedTime does not scale by it, unlike Unity.
        /// </summary>
        public float speed { get; set; } = 1f;
        public bool isInitialized { get { return gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>FNV-1a of the name: stable across runs, the same name always gives the same id.</summary>
        public static int StringToHash(string name) {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) { h ^= b; h *= 16777619; }
            return (int)h;
        }
        private Dictionary<int, object> Parameters { get { return parameters; } }
        internal override void AfterClone() { parameters = new Dictionary<int, object>(parameters); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { Parameters[id] = true; }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { Parameters[id] = false; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { Parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return Parameters.TryGetValue(id, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { Parameters[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return Parameters.TryGetValue(id, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { Parameters[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return Parameters.TryGetValue(id, out object v) && v is int i ? i : 0; }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        /// <summary>
        /// Every state lasts one second here, and the layer is ignored; Unity takes the length from
        /// the clip and keeps a state for each layer.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { state = new AnimatorStateInfo { hash = stateNameHash, stateLength = 1f, startTime = Time.time - normalizedTime }; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }
    }

    public struct Keyframe {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>A curve through keyframes, evaluated with cubic Hermite segments (clamped outside the keys).</summary>
    [Serializable]
    public class AnimationCurve {
        private List<Keyframe> list;
        public AnimationCurve(params Keyframe[] keys) { list = keys.OrderBy(k => k.time).ToList(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public Keyframe[] keys { get { return list.ToArray(); } set { list = value.OrderBy(k => k.time).ToList(); } }
        public int length { get { return list.Count; } }
        public Keyframe this[int index] { get { return list[index]; } }
        public float Evaluate(float time) {
            if (list.Count == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            if (time >= list[list.Count - 1].time) return list[list.Count - 1].value;
            int i = list.FindIndex(k => k.time > time) - 1;
            Keyframe a = list[i], b = list[i + 1];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    /// <summary>Play/stop state and timing of a particle effect; no particles are simulated.</summary>
    public sealed class ParticleSystem : Component {
        private bool playing = true;
        private float startedAt = Time.time;
        private float durationSeconds = 5f;
        private bool looping = true, emitting = true;

        public struct EmissionModule {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
            /// <summary>
            /// The module is a fresh copy each time, so a value set here is lost; Unity's module
            /// setters write to the system.
            /// </summary>
            public float rateOverTimeMultiplier { get; set; }
        }
        public struct MainModule {
            internal ParticleSystem system;
            public float duration { get { return system.durationSeconds; } set { system.durationSeconds = value; } }
            public bool loop { get { return system.looping; } set { system.looping = value; } }
            public bool playOnAwake { get; set; }
        }
        internal override void AfterClone() { startedAt = Time.time; }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public MainModule main { get { return new MainModule { system = this }; } }
        public Color startColor { get; set; } = Color.white;
        public float duration { get { return durationSeconds; } }
        public bool loop { get { return looping; } set { looping = value; } }
        public float time { get { return Time.time - startedAt; } }
        public bool isPlaying { get { return playing && (looping || Time.time - startedAt < durationSeconds); } }
        public bool isStopped { get { return !playing || (!looping && Time.time - startedAt >= durationSeconds); } }
        public int particleCount { get { return 0; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) {
            if (!isPlaying) startedAt = Time.time;
            playing = true;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return !isStopped || (withChildren && Children().Any(c => !c.isStopped)); }
        private IEnumerable<ParticleSystem> Children() { return gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(c => c != this); }
    }

    public sealed class AudioClip : Object {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 2;
        public int frequency { get; set; } = 44100;
    }
}
