// Stand-in for Unity's UnityEngine Animator, Animation and their clips and states (not the real engine): holds states, advances their time with scaled game time, samples no curves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Settable here and one second unless set; Unity's AnimationClip.length is read-only and
        /// comes from the clip's own keys.
        /// </summary>
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        readonly AnimationClip[] clips;
        readonly string[] stateNames;
        public RuntimeAnimatorController(params AnimationClip[] clips) : this(null, clips) { }
        // Stand-in only: the host names each clip's state (null: each state is named after its clip).
        public RuntimeAnimatorController(string[] stateNames, AnimationClip[] clips) { this.clips = clips ?? new AnimationClip[0]; this.stateNames = stateNames; }
        public AnimationClip[] animationClips { get { return (AnimationClip[])clips.Clone(); } }
        internal string StateName(int i) { return stateNames != null ? stateNames[i] : clips[i] != null ? clips[i].name : null; }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name, float normalizedTime) { this.name = name; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) { return this.name != null && (this.name == name || "Base Layer." + this.name == name); }
        public float normalizedTime { get; }
    }

    // One layer; its states are the controller's clips, by state name.
    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        AnimationClip state;
        string stateName;
        float stateTime, stamp, spd = 1f;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; state = null; stateName = null; } }
        public float speed { get { return spd; } set { Sync(); spd = value; } }

        /// <summary>
        /// Not Unity's hash function, so compare its results only with hashes made by this same
        /// method, never with numbers taken from Unity.
        /// </summary>
        public static int StringToHash(string name) { int h = 17; foreach (char c in name) h = h * 31 + c; return h; }

        AnimationClip Find(string name)
        {
            if (controller != null)
                for (int i = 0; i < controller.animationClips.Length; i++)
                    if (controller.StateName(i) == name) return controller.animationClips[i];
            return null;
        }

        public bool HasState(int layerIndex, int stateID)
        {
            if (controller != null)
                for (int i = 0; i < controller.animationClips.Length; i++)
                    if (controller.StateName(i) != null && StringToHash(controller.StateName(i)) == stateID) return true;
            return false;
        }

        void Sync()
        {
            if (enabled) stateTime += (Time.time - stamp) * spd;
            stamp = Time.time;
        }

        internal override void BeforeEnabledChange() { Sync(); }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        // normalizedTime -Infinity keeps a state that is already current running, otherwise starts it from 0.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var c = Find(stateName);
            if (c == null) { Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName); return; }
            Sync();
            if (float.IsNegativeInfinity(normalizedTime)) { if (stateName == this.stateName) return; normalizedTime = 0; }
            state = c;
            this.stateName = stateName;
            stateTime = normalizedTime * c.length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (state == null) return new AnimatorStateInfo(null, 0);
            Sync();
            return new AnimatorStateInfo(stateName, state.length > 0 ? stateTime / state.length : 1f);
        }

        /// <summary>
        /// Any name is stored and nothing reads it to change state; in Unity, bool parameters drive
        /// the controller's transitions and an unknown name logs a warning.
        /// </summary>
        public void SetBool(string name, bool value) { bools = new Dictionary<string, bool>(bools) { [name] = value }; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var b) && b; }
    }

    public class AnimationState
    {
        internal Animation owner;
        float t, stamp, spd = 1f;
        bool on;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        internal void Sync()
        {
            if (on && owner.enabled)
            {
                t += (Time.time - stamp) * spd;
                var mode = wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode;
                if ((mode == WrapMode.Default || mode == WrapMode.Once) && length > 0 && t >= length) { on = false; t = 0; }
            }
            stamp = Time.time;
        }

        public float speed { get { return spd; } set { Sync(); spd = value; } }
        public float time { get { Sync(); return t; } set { Sync(); t = value; } }
        public float normalizedTime { get { Sync(); return length > 0 ? t / length : 1f; } set { time = value * length; } }
        public bool enabled { get { Sync(); return on; } set { Sync(); on = value; } }
    }

    // Legacy animation. A Once/Default clip stops and rewinds when it reaches its end.
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationClip> clips = new List<AnimationClip>();
        List<string> names = new List<string>();
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public WrapMode wrapMode { get; set; }

        // States belong to this component; a copy made by Instantiate builds its own from the clips.
        Dictionary<string, AnimationState> States
        {
            get
            {
                var d = states;
                for (int i = 0; i < names.Count; i++)
                    if (!d.TryGetValue(names[i], out var s) || s.clip != clips[i])
                        d[names[i]] = new AnimationState { owner = this, name = names[i], clip = clips[i], wrapMode = clips[i].wrapMode };
                return d;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = names.IndexOf(newName);
            if (i >= 0) clips[i] = clip;
            else { names.Add(newName); clips.Add(clip); }
        }

        public AnimationState this[string name] { get { return States.TryGetValue(name, out var s) ? s : null; } }
        public AnimationClip GetClip(string name) { int i = names.IndexOf(name); return i < 0 ? null : clips[i]; }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

        // Stops the other states (rewinding them) and plays this one from its current time.
        public bool Play(string animation)
        {
            var s = this[animation];
            if (s == null) return false;
            foreach (var o in States.Values)
                if (o != s && o.enabled) { o.enabled = false; o.time = 0; }
            s.enabled = true;
            return true;
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }

        internal override void BeforeEnabledChange() { foreach (var s in states.Values) s.Sync(); }
    }
}
