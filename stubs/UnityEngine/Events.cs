// Stand-in for the Unity engine's UnityEvent family: runtime listeners plus persistent calls (from a view's JSON:
// a public method called by name on a component of a target node).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal class PersistentCall
        {
            public GameObject target;
            public string method;
        }

        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal List<Delegate> m_Calls = new List<Delegate>();

        /// <summary>Removes the listeners added at run time; persistent calls stay, as in Unity.</summary>
        public void RemoveAllListeners() { m_Calls.Clear(); }

        internal void AddPersistent(GameObject target, string method)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, method = method });
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall p in m_PersistentCalls)
            {
                e.m_PersistentCalls.Add(new PersistentCall { target = remap(p.target) as GameObject, method = p.method });
            }
            return e;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall p in m_PersistentCalls.ToArray())
            {
                if (!p.target)
                {
                    continue;
                }
                // Unlike Unity, whose persistent call names one target object and method, this
                // stub keeps only a GameObject and calls the named public method on the first of
                // its components that declares a fitting one, in component order.
                foreach (Component c in p.target.GetComponents<Component>())
                {
                    MethodInfo m = FindPublic(c.GetType(), p.method, args);
                    if (m != null)
                    {
                        try
                        {
                            m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                        }
                        catch (TargetInvocationException ex)
                        {
                            Debug.LogException(ex.InnerException ?? ex);
                        }
                        break;
                    }
                }
            }
        }

        static MethodInfo FindPublic(Type type, string name, object[] args)
        {
            MethodInfo noArgs = null;
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != name)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length && args.Length > 0 && (args[0] == null || ps[0].ParameterType.IsInstanceOfType(args[0])))
                {
                    return m;
                }
                if (ps.Length == 0)
                {
                    noArgs = m;
                }
            }
            return noArgs;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(Array.Empty<object>());
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in m_Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
