// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent / UnityEvent<T0> (runtime listeners, plus persistent calls that survive Instantiate).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A call set up "in the inspector": a target object and a method name (and optionally a fixed argument).
    /// It is serialized, so it is copied by Instantiate and its target is remapped into the clone.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Serialized: copied (with targets remapped) when the owning object is instantiated.
        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Runtime listeners: not serialized, so a cloned event starts without them (as in Unity).
        [NonSerialized] List<Delegate> runtimeListeners;

        internal List<Delegate> Listeners => runtimeListeners ??= new List<Delegate>();

        protected void AddRuntime(Delegate d)
        {
            if (d != null) Listeners.Add(d);
        }

        /// <summary>Stand-in extra (Unity does this in the editor): adds a call to target's method by name.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            (persistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, methodName = methodName });
        }

        /// <summary>Stand-in extra: adds a call to target's method by name with a fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            (persistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        public int GetPersistentEventCount() => persistentCalls?.Count ?? 0;
        public Object GetPersistentTarget(int index) => persistentCalls[index].target;
        public string GetPersistentMethodName(int index) => persistentCalls[index].methodName;

        /// <summary>Stand-in extra: the fixed argument of a persistent call, or null when it has none.</summary>
        public object GetPersistentArgument(int index) => persistentCalls[index].hasArgument ? persistentCalls[index].argument : null;

        /// <summary>Calls the persistent calls, then a snapshot of the runtime listeners.</summary>
        protected void InvokeAll(object[] dynamicArgs, Action<Delegate> callRuntime)
        {
            if (persistentCalls != null)
                foreach (PersistentCall call in persistentCalls.ToArray())
                    InvokePersistent(call, dynamicArgs);
            if (runtimeListeners == null) return;
            foreach (Delegate d in runtimeListeners.ToArray()) callRuntime(d);
        }

        static void InvokePersistent(PersistentCall call, object[] dynamicArgs)
        {
            if (call.target == null || string.IsNullOrEmpty(call.methodName)) return;
            object[] args = call.hasArgument ? new[] { call.argument } : dynamicArgs;
            MethodInfo m = FindMethod(call.target.GetType(), call.methodName, args);
            if (m == null)
            {
                Debug.LogError("UnityEvent: no method " + call.methodName + " on " + call.target.GetType().Name);
                return;
            }
            try
            {
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo noArgs = null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == args.Length && Fits(ps, args)) return m;
                    if (ps.Length == 0 && noArgs == null) noArgs = m;
                }
            }
            return noArgs;
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] == null) { if (ps[i].ParameterType.IsValueType) return false; continue; }
                if (!ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction call) => AddRuntime(call);

        public void Invoke() => InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction<T0> call) => AddRuntime(call);

        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }
}
