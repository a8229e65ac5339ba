// Stand-in for the Unity engine, not the engine: the clips, animator states, sounds, agents, textures
// and UI that the scripts in src/ use. A scene adds clips and states with their lengths; art and sound
// are blank placeholders with a name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum WrapMode { Once, Loop }

    public class AnimationState {
        internal Animation owner;
        internal bool playing;
        internal WrapMode? mode;
        public string name;
        public float length, time, speed = 1;
        public int layer;
        public float normalizedTime { get => time / length; set => time = value * length; }
        /// <summary>The animation's wrapMode unless set here.</summary>
        public WrapMode wrapMode { get => mode ?? owner.wrapMode; set => mode = value; }
    }

    public class Animation : Behaviour {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        public void AddClip(string name, float length) => states[name] = new AnimationState { owner = this, name = name, length = length };
        public AnimationState this[string name] => states[name];
        public bool IsPlaying(string name) => states[name].playing;
        /// <summary>Starts the clip from 0 unless it plays already, and stops the others on its layer.</summary>
        public void Play(string animation) {
            AnimationState state = states[animation];
            foreach (AnimationState other in states.Values.Where(s => s != state && s.layer == state.layer))
                other.playing = false;
            if (state.playing) return;
            state.playing = true;
            state.time = 0;
            Engine.Events.Add(gameObject.name + ": clip \"" + animation + "\" started");
        }
        public void CrossFade(string animation) => Play(animation);
        public void Stop() {
            foreach (AnimationState state in states.Values) state.playing = false;
        }
        internal override void Advance(float deltaTime) {
            foreach (AnimationState state in states.Values.Where(s => s.playing)) {
                state.time += deltaTime * state.speed;
                if (state.time < state.length) continue;
                if (state.wrapMode == WrapMode.Loop) state.time %= state.length;
                else state.playing = false;
            }
        }
    }

    public struct AnimatorStateInfo {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        string current;
        float time;
        /// <summary>Held for the host to show.</summary>
        public float lookAtWeight;
        public Vector3 lookAtPosition;

        public void AddState(string name, float length) => lengths[name] = length;
        /// <summary>Makes the state current, from 0 when it is another.</summary>
        public void Play(string stateName) {
            if (stateName == current) return;
            time = 0;
            current = stateName;
            Engine.Events.Add(gameObject.name + ": state \"" + stateName + "\" started");
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = current, normalizedTime = current == null ? 0 : time / lengths[current] };
        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;
        internal override void Advance(float deltaTime) => time += deltaTime;
    }

    public class AudioClip : Object {
        public float length = 1;
    }

    public class AudioSource : Behaviour {
        float left;
        AudioClip current;
        /// <summary>Another clip stops the one that plays.</summary>
        public AudioClip clip { get => current; set { if (value != current) left = 0; current = value; } }
        /// <summary>Until the clip's length has passed.</summary>
        public bool isPlaying => left > 0;
        public void Play() {
            left = clip == null ? 0 : clip.length;
            Engine.Events.Add(gameObject.name + ": sound \"" + clip + "\"");
        }
        internal override void Advance(float deltaTime) => left -= deltaTime;
    }

    /// <summary>There is no mesh: it moves its object straight toward the destination.</summary>
    public class NavMeshAgent : Behaviour {
        Vector3? destination;
        public float speed;
        public void SetDestination(Vector3 target) => destination = target;
        internal override void Advance(float deltaTime) {
            if (!enabled || destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }

    public class Rigidbody : Component { }

    public class Texture : Object { }

    /// <summary>Each renderer has a material of its own.</summary>
    public class Renderer : Component {
        public Material material = new Material();
    }

    /// <summary>The main texture's offset and scale, held for the host to show.</summary>
    public class Material : Object {
        public Vector2 offset, scale = new Vector2(1, 1);
        public void SetTextureOffset(string propertyName, Vector2 value) => offset = value;
        public void SetTextureScale(string propertyName, Vector2 value) => scale = value;
        public override string ToString() => "offset " + offset + " scale " + scale;
    }
}

namespace UnityEngine.UI {
    /// <summary>Held for the host to show.</summary>
    public class Text : Behaviour {
        public string text;
    }

    public class RawImage : Behaviour {
        public Texture texture;
    }
}
