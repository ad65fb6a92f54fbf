// Stand-in for UnityEngine.Events (Unity is not available here): persistent calls are serialized (Instantiate copies and remaps them), runtime listeners are not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// A call set up in the Inspector: target's method, with the event's argument when it takes one.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Listeners = new List<Delegate>();

        internal void AddPersistent(Object target, string method)
        {
            if (Method(target, method, 0) == null && Method(target, method, 1) == null)
                throw new ArgumentException("No method " + method + " in " + target.GetType().Name);
            m_PersistentCalls.Add(new PersistentCall { target = target, method = method });
        }

        static MethodInfo Method(Object target, string name, int parameters) =>
            target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);

        /// Persistent calls first (destroyed targets skipped), then the runtime listeners.
        protected void Call(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo m = Method(call.target, call.method, args.Length);
                if (m != null) m.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
                else Method(call.target, call.method, 0)?.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            foreach (Delegate d in m_Listeners.ToArray()) d.DynamicInvoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Listeners.Add(call);
        public void Invoke() => Call();
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Listeners.Add(call);
        public void Invoke(T0 arg0) => Call(arg0);
    }
}
