// Stand-in for Unity's legacy Animation (clips with localPosition curves, states held at the
// clip's end) and for the Animator, which only keeps its parameters, triggers and state name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // One localPosition axis (0, 1, 2) of the transform at a path.
        private List<(string, int, AnimationCurve)> m_Curves = new List<(string, int, AnimationCurve)>();

        /// <summary>
        /// Nothing reads this flag in this stub, while Unity's legacy Animation component refuses
        /// to play a clip that is not marked legacy.
        /// </summary>
        public bool legacy { get; set; }

        public float length
        {
            get
            {
                float end = 0;
                foreach ((string, int, AnimationCurve) c in m_Curves)
                {
                    foreach (Keyframe k in c.Item3.keys)
                        end = Math.Max(end, k.time);
                }
                return end;
            }
        }

        // Only "localPosition.x", ".y" and ".z" (or "m_LocalPosition.*") move anything.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            int axis = "xyz".IndexOf(propertyName[propertyName.Length - 1]);
            if (propertyName.Contains("ocalPosition.") && axis >= 0)
                m_Curves.Add((relativePath, axis, curve));
        }

        internal void Apply(Transform p_Root, float p_Time)
        {
            foreach ((string path, int axis, AnimationCurve curve) in m_Curves)
            {
                Transform t = path == "" ? p_Root : p_Root.Find(path);
                if (t == null)
                    continue;
                Vector3 p = t.localPosition;
                float v = curve.Evaluate(p_Time);
                if (axis == 0)
                    p.x = v;
                else if (axis == 1)
                    p.y = v;
                else
                    p.z = v;
                t.localPosition = p;
            }
        }
    }

    public class AnimationState
    {
        public float time { get; set; }
        public float speed { get; set; } = 1;
        // True while playing.
        public bool enabled { get; set; }
        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float length { get { return clip.length; } }

        internal AnimationState(AnimationClip p_Clip, string p_Name)
        {
            clip = p_Clip;
            name = p_Name;
        }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        // Whether Tick has seen this component yet (for playAutomatically).
        private bool m_Ticked;

        public AnimationClip clip { get; set; }
        // Plays the default clip at the first Tick after the component appears (not on later
        // enables).
        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name]
        {
            get
            {
                AddDefault();
                AnimationState state;
                return m_States.TryGetValue(name, out state) ? state : null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States.Values)
                {
                    if (s.enabled)
                        return true;
                }
                return false;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States[newName] = new AnimationState(clip, newName);
        }

        // The default clip's state, as Unity adds it.
        private void AddDefault()
        {
            if (clip != null && !m_States.ContainsKey(clip.name))
                AddClip(clip, clip.name);
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Stops the other states; keeps the state's time.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
                return false;
            foreach (AnimationState s in m_States.Values)
                s.enabled = s == state;
            return true;
        }

        // Stops and rewinds every state.
        public void Stop()
        {
            foreach (AnimationState s in m_States.Values)
            {
                s.enabled = false;
                s.time = 0;
            }
        }

        public void Sample()
        {
            foreach (AnimationState s in m_States.Values)
            {
                if (s.enabled)
                    s.clip.Apply(transform, s.time);
            }
        }

        internal override void OnCloned()
        {
            Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> e in m_States)
                states[e.Key] = e.Value.Copy();
            m_States = states;
            m_Ticked = false;
        }

        internal static void Tick()
        {
            foreach (Animation a in Host.Live<Animation>())
            {
                if (!a.enabled)
                    continue;
                if (!a.m_Ticked)
                {
                    a.m_Ticked = true;
                    if (a.playAutomatically)
                        a.Play();
                }
                foreach (AnimationState s in a.m_States.Values)
                {
                    if (s.enabled)
                        s.time = Mathf.Clamp(s.time + s.speed * Time.deltaTime, 0, s.length);
                }
                a.Sample();
            }
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public string CurrentState { get; private set; }
        public string LastTrigger { get; private set; }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return m_Floats.TryGetValue(name, out value) ? value : 0;
        }

        // No controller runs here, so a trigger is only remembered.
        public void SetTrigger(string name)
        {
            LastTrigger = name;
        }

        public void Play(string stateName)
        {
            // Only the name is stored in this stub: no state is entered and nothing moves, unlike
            // Unity, which switches the controller to that state.
            CurrentState = stateName;
        }

        // Leaves the recorder's playback mode, which this stand-in never enters.
        public void StopPlayback()
        {
        }

        internal override void OnCloned()
        {
            m_Floats = new Dictionary<string, float>(m_Floats);
        }
    }
}
