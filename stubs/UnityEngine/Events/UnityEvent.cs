// Stand-in for the engine's UnityEvent family (UnityEngine.Events): listener lists that Invoke really calls, in the order added.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Listeners added at run time are not serialized state: Instantiate gives the copy an event
        // without them, as the engine does. They are kept beside the event, not in a field, so that
        // the copier does not carry them over.
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> runtimeCalls = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        List<Delegate> Calls
        {
            get { return runtimeCalls.GetValue(this, e => new List<Delegate>()); }
        }

        internal void AddCall(Delegate call)
        {
            if (call != null)
                Calls.Add(call);
        }

        // A copy of the listeners, so that a listener may add or remove listeners while the event runs.
        internal Delegate[] CallsSnapshot()
        {
            return Calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            Calls.Clear();
        }

        // Persistent listeners are the ones set up in the editor; no scene data exists here, so there are none.
        public int GetPersistentEventCount()
        {
            return 0;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in CallsSnapshot())
                ((UnityAction) call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in CallsSnapshot())
                ((UnityAction<T0>) call)(arg0);
        }
    }
}
