// Stand-in for Unity's UnityEngine.Events (the engine is not on this machine): UnityAction and a
// UnityEvent holding runtime listeners (listeners are not copied when a prefab is instantiated).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>Calls the listeners present when the call starts, in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }
    }
}
