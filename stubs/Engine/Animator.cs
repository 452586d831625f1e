// Stand-in for the Unity engine: Animator with a small state machine, StateMachineBehaviour and legacy Animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, UnscaledTime = 2 }

    /// <summary>The state an Animator is in: its name.</summary>
    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) => name == this.name || name == "Base Layer." + this.name;
        public int fullPathHash => Animator.StringToHash("Base Layer." + name);
    }

    /// <summary>A script attached to an Animator state; the Animator calls it as it enters, plays and leaves the state.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    /// <summary>
    /// Parameters and a one-layer state machine. The start gives each Animator its states as a controller asset
    /// would (AddState, AddTransition); the Animator advances in its Update by Time.deltaTime × speed.
    /// Enabling it (or its object) starts it again from the entry state on the next Update; disabling clears its parameters.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>A state as the controller defines it; behaviours are templates that each Animator copies.</summary>
        internal class State
        {
            internal string name;
            internal float length;
            internal string next;
            internal StateMachineBehaviour[] behaviours;
        }

        /// <summary>Moves to a state when a parameter has a value (a set trigger counts as 1 and is consumed).</summary>
        internal class Transition
        {
            internal string from;
            internal string to;
            internal string parameter;
            internal int value;
        }

        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();

        List<State> states = new List<State>();
        List<Transition> transitions = new List<Transition>();
        string defaultState;
        Dictionary<string, float> values = new Dictionary<string, float>();
        List<string> triggers = new List<string>();
        List<StateMachineBehaviour[]> live = new List<StateMachineBehaviour[]>();
        int liveFor;
        int current = -1;
        float elapsed;
        int epoch;

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }

        /// <summary>A stable hash of the name (FNV-1a); the name is remembered so parameters set by hash find it.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name)
            {
                h = (h ^ c) * 16777619;
            }
            int id = unchecked((int)h);
            hashNames[id] = name;
            return id;
        }

        static string Name(int id) => hashNames.TryGetValue(id, out string n) ? n : id.ToString();

        // ---- the controller, as the start builds it ----

        /// <summary>
        /// Adds a state. The first state added is the entry (default) state. A state with a next state moves on to it
        /// after length seconds (its OnStateExit runs then); without one it stays (loops) until a transition fires.
        /// Entering calls OnStateMachineEnter then OnStateEnter on the behaviours.
        /// </summary>
        public void AddState(string name, float length, string next = null, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, length = length, next = next, behaviours = behaviours ?? new StateMachineBehaviour[0] });
            defaultState ??= name;
        }

        /// <summary>
        /// Adds a transition to toState taken when the parameter equals value (a set trigger counts as 1 and is
        /// consumed): from any state when fromState is null (checked first), else only from fromState.
        /// Only a trigger may re-enter the state the Animator is already in.
        /// </summary>
        public void AddTransition(string toState, string parameter, int value = 1, string fromState = null)
        {
            transitions.Add(new Transition { from = fromState, to = toState, parameter = parameter, value = value });
        }

        // ---- parameters ----

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void SetTrigger(int id) => SetTrigger(Name(id));
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetBool(string name, bool value)
        {
            values[name] = value ? 1f : 0f;
            if (!value) triggers.Remove(name);
        }

        public void SetBool(int id, bool value) => SetBool(Name(id), value);
        public void SetInteger(string name, int value) => values[name] = value;

        float Value(string name) => values.TryGetValue(name, out float v) ? v : 0f;

        // ---- states ----

        /// <summary>Goes to the named state now.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            int i = states.FindIndex(s => s.name == stateName);
            if (i < 0) Debug.LogWarning("Animator.Play: no state '" + stateName + "' on " + name);
            else Go(i);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) => Play(Name(stateNameHash), layer, normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current >= 0 ? current : states.FindIndex(s => s.name == defaultState));

        AnimatorStateInfo Info(int i)
        {
            if (i < 0) return default;
            State s = states[i];
            return new AnimatorStateInfo { name = s.name };
        }

        /// <summary>This Animator's own copies of a state's behaviours (made the first time it runs), as Unity gives each instance its own.</summary>
        StateMachineBehaviour[] Behaviours(int i)
        {
            if (liveFor != GetInstanceID())
            {
                live = new List<StateMachineBehaviour[]>();
                liveFor = GetInstanceID();
            }
            while (live.Count < states.Count)
            {
                live.Add(states[live.Count].behaviours.Where(b => b != null).Select(b => Instantiate(b)).ToArray());
            }
            return live[i];
        }

        void Go(int i)
        {
            int at = epoch;
            if (current >= 0)
            {
                AnimatorStateInfo old = Info(current);
                foreach (StateMachineBehaviour b in Behaviours(current)) b.OnStateExit(this, old, 0);
                if (at != epoch) return;
            }
            current = i;
            elapsed = 0f;
            AnimatorStateInfo info = Info(i);
            foreach (StateMachineBehaviour b in Behaviours(i))
            {
                b.OnStateMachineEnter(this, info.fullPathHash);
                if (at != epoch) return;
            }
            foreach (StateMachineBehaviour b in Behaviours(i))
            {
                b.OnStateEnter(this, info, 0);
                if (at != epoch) return;
            }
        }

        bool Met(Transition t, out bool byTrigger)
        {
            byTrigger = triggers.Contains(t.parameter);
            return (byTrigger ? 1f : Value(t.parameter)) == t.value;
        }

        /// <summary>Takes one transition or timed move, if any is due.</summary>
        bool Advance()
        {
            string here = states[current].name;
            foreach (Transition t in transitions.Where(x => x.from == null).Concat(transitions.Where(x => x.from == here)))
            {
                if (!Met(t, out bool byTrigger)) continue;
                int to = states.FindIndex(s => s.name == t.to);
                if (to < 0 || (to == current && !byTrigger)) continue;
                if (byTrigger) triggers.Remove(t.parameter);
                Go(to);
                return true;
            }
            State state = states[current];
            if (state.next != null && elapsed >= state.length)
            {
                int to = states.FindIndex(s => s.name == state.next);
                if (to >= 0)
                {
                    Go(to);
                    return true;
                }
            }
            return false;
        }

        void Update()
        {
            if (states.Count == 0) return;
            int at = epoch;
            if (current < 0) Go(Math.Max(0, states.FindIndex(s => s.name == defaultState)));
            if (at != epoch || current < 0) return;
            elapsed += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            for (int hop = 0; hop < 16 && at == epoch && current >= 0 && Advance(); hop++) { }
        }

        void OnEnable()
        {
            epoch++;
            current = -1;
            elapsed = 0f;
        }

        void OnDisable()
        {
            epoch++;
            current = -1;
            elapsed = 0f;
            values.Clear();
            triggers.Clear();
        }
    }

    /// <summary>A placeholder animation clip; it lasts one second unless told otherwise.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>Legacy animation: Play plays its one clip for the clip's length.</summary>
    public class Animation : Behaviour
    {
        float left;

        public AnimationClip clip { get; set; }
        public bool isPlaying => left > 0f;

        public bool Play()
        {
            left = clip != null ? clip.length : 1f;
            return true;
        }

        void Update() => left -= Time.deltaTime;

        void OnDisable() => left = 0f;
    }
}
