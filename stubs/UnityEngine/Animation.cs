// Stand-in for the engine's legacy Animation: named clips with a length and optional linear curves
// on a child's localPosition.x|y|z; a state's time runs by deltaTime x speed, and a clip that runs
// past its end (or below 0 backwards) stops and rewinds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>Linear between keys, held flat outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Points between keys lie on a straight line here, whereas Unity interpolates
                    // with each key's tangents, so a two-key curve eases rather than moving at an
                    // even rate.
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
        public WrapMode wrapMode = WrapMode.Default;
        /// <summary>Settable here, since the stand-in has no clip files to read it from.</summary>
        public float length { get; set; }

        /// <summary>Only Transform curves on "localPosition.x", ".y" or ".z" are played.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves.Add((relativePath, propertyName, curve));
            foreach (Keyframe k in curve.keys) length = Math.Max(length, k.time);
        }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public string name { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode = WrapMode.Default;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> clipNames = new List<string>();
        [NonSerialized] Dictionary<string, AnimationState> stateMap;

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(clip);
            clipNames.Add(newName);
            if (this.clip == null) this.clip = clip;
            stateMap = null;
        }

        Dictionary<string, AnimationState> States()
        {
            if (stateMap != null) return stateMap;
            stateMap = new Dictionary<string, AnimationState>();
            for (int i = 0; i < clips.Count; i++)
                stateMap[clipNames[i]] = new AnimationState
                {
                    clip = clips[i], name = clipNames[i],
                    wrapMode = clips[i].wrapMode != WrapMode.Default ? clips[i].wrapMode : wrapMode,
                };
            return stateMap;
        }

        public AnimationState this[string name] => States().TryGetValue(name, out AnimationState s) ? s : null;
        public IEnumerator GetEnumerator() => new List<AnimationState>(States().Values).GetEnumerator();

        public bool isPlaying
        {
            get { foreach (AnimationState s in States().Values) if (s.enabled) return true; return false; }
        }

        public bool Play()
        {
            if (clip == null) return false;
            int i = clips.IndexOf(clip);
            return Play(i >= 0 ? clipNames[i] : clip.name);
        }

        /// <summary>Stops the others; a state that is already playing is not rewound.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in States().Values)
                if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            return true;
        }

        /// <summary>No blending here: the clip takes over at once.</summary>
        public void CrossFade(string animation) => Play(animation);

        public void Stop()
        {
            foreach (AnimationState s in States().Values) { s.enabled = false; s.time = 0; }
        }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in States().Values)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                // Only Loop wraps in this stub. PingPong and ClampForever stop and rewind like
                // Once, whereas Unity plays PingPong back and forth and keeps a ClampForever state
                // enabled on its last frame.
                if (s.wrapMode == WrapMode.Loop && s.length > 0)
                {
                    s.time %= s.length;
                    if (s.time < 0) s.time += s.length;
                }
                else if (s.time > s.length || s.time < 0)
                {
                    Sample(s, s.time < 0 ? 0 : s.length);
                    s.enabled = false;
                    s.time = 0;
                    continue;
                }
                Sample(s, s.time);
            }
        }

        void Sample(AnimationState s, float time)
        {
            foreach ((string path, string property, AnimationCurve curve) in s.clip.curves)
            {
                Transform t = string.IsNullOrEmpty(path) ? transform : transform.Find(path);
                if (t == null || !property.StartsWith("localPosition.")) continue;
                Vector3 p = t.localPosition;
                p["xyz".IndexOf(property[property.Length - 1])] = curve.Evaluate(time);
                t.localPosition = p;
            }
        }
    }
}
