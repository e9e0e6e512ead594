// Stand-in for the Unity engine (UnityEngine): legacy Animation and the Animator, playing clips
// that the host adds by length, with the animation events that the game's scripts wait for.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
        public float time;
        public WrapMode wrapMode = WrapMode.Default;
        internal bool playing;
        internal string eventMethod;
        internal float eventTime;
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { states.TryGetValue(name, out var s); return s; } }
        public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }
        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            Stop();
            state.time = 0;
            state.playing = true;
            return true;
        }
        public void Stop() { foreach (var s in states.Values) s.playing = false; }

        /// <summary>Host side: a clip of the given length, and the method sent to this object at eventTime in it.</summary>
        public AnimationState AddClip(string name, float length, WrapMode wrapMode = WrapMode.Default, string eventMethod = null, float eventTime = 0)
        {
            return states[name] = new AnimationState { name = name, length = length, wrapMode = wrapMode, eventMethod = eventMethod, eventTime = eventTime };
        }

        internal void Rebind()
        {
            states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
        }

        internal void Tick(float dt)
        {
            foreach (var s in states.Values.Where(s => s.playing).ToList())
            {
                float from = s.time;
                s.time += dt * s.speed;
                while (s.playing)
                {
                    if (s.eventMethod != null && from < s.eventTime && s.eventTime <= s.time && s.eventTime <= s.length)
                        gameObject.SendMessage(s.eventMethod);
                    if (s.time < s.length) break;
                    // Every wrap mode but Loop stops the clip at its end here, unlike Unity, where
                    // PingPong plays back and forth and ClampForever keeps the state playing at
                    // its last frame.
                    if (s.wrapMode != WrapMode.Loop) { s.playing = false; s.time = s.length; break; }
                    s.time -= s.length;
                    from = -1e-6f;
                    if (s.length <= 0) break;
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string eventBool, eventMethod;
        float clipLength, timer;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bools.TryGetValue(name, out var v); return v; }

        /// <summary>Host side: while the bool is true, the method is sent once a clip length ÷ speed.</summary>
        public void AddEvent(string boolName, string method, float length)
        {
            eventBool = boolName; eventMethod = method; clipLength = length;
        }

        internal void Tick(float dt)
        {
            if (eventBool == null || !GetBool(eventBool)) { timer = 0; return; }
            timer += dt * speed;
            while (timer >= clipLength && clipLength > 0 && GetBool(eventBool))
            {
                timer -= clipLength;
                gameObject.SendMessage(eventMethod);
            }
        }
    }
}
