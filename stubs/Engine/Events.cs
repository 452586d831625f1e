// Stand-in for the Unity engine: UnityEvent and UnityAction (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// The listeners of an event, kept as delegates so that Instantiate points their targets into the copy.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate call) => listeners.Add(call);

        /// <summary>Removes one registration of the listener, as Unity does.</summary>
        protected void Remove(Delegate call)
        {
            int i = listeners.FindLastIndex(d => d.Equals(call));
            if (i >= 0) listeners.RemoveAt(i);
        }

        /// <summary>The listeners at the time of the call; one added or removed during it counts from the next call.</summary>
        protected IEnumerable<T> Calls<T>() where T : Delegate => listeners.ToArray().Cast<T>();
    }

    /// <summary>An event without arguments.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in Calls<UnityAction>()) call();
        }
    }

    /// <summary>An event with one argument.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls<UnityAction<T0>>()) call(arg0);
        }
    }
}
