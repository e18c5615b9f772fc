// Stand-in for the Unity engine's player loop: the scene's root objects, activation (Awake/OnEnable/OnDisable),
// message dispatch by name (private methods too) and the fixed 1/30 s frame (Start, physics, input, Update,
// coroutines, LateUpdate, destruction at frame end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static int FrameCount;

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == argCount && found == null)
                    {
                        found = m;
                    }
                    else if (n == 0 && fallback == null)
                    {
                        fallback = m;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            found = found ?? fallback;
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls the method of that name on target (any access level); null when it has none.</summary>
        public static object Invoke(object target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>A Unity message: a method that returns IEnumerator runs as a coroutine.</summary>
        public static void Send(Component c, string name, params object[] args)
        {
            if (FindMethod(c.GetType(), name, args.Length) == null)
            {
                return;
            }
            object result = Invoke(c, name, args);
            // Any message whose method returns IEnumerator is started as a coroutine here,
            // including Awake and Update. Unity runs only some messages, such as Start, as
            // coroutines and reports an error for an Update written as one.
            if (result is IEnumerator routine && c is MonoBehaviour mb && mb)
            {
                mb.StartCoroutine(routine);
            }
        }

        // ---- activation ----

        public static void Refresh(GameObject go)
        {
            if (go.m_IsAsset && go.transform.parent == null)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        public static void RefreshComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || go == null)
            {
                return;
            }
            if (!c.m_Awoken && go.activeInHierarchy)
            {
                c.m_Awoken = true;
                if (c is Canvas canvas)
                {
                    canvas.PlaceRoot();
                }
                Send(c, "Awake");
            }
            if (c is Behaviour b && c.m_Awoken)
            {
                bool want = b.m_Enabled && go.activeInHierarchy && !b.m_Destroyed;
                if (want && !b.m_EnableSent)
                {
                    b.m_EnableSent = true;
                    Send(b, "OnEnable");
                }
                else if (!want && b.m_EnableSent)
                {
                    b.m_EnableSent = false;
                    Send(b, "OnDisable");
                }
            }
            if (c is MonoBehaviour mb && !go.activeInHierarchy)
            {
                mb.StopAllCoroutines();
            }
        }

        // ---- lookup ----

        public static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in ActiveSceneObjects())
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>True when path's names (last one = go) match go and its ancestors; path may be a suffix.</summary>
        public static bool PathMatches(GameObject go, string path, bool cloneOptional)
        {
            string[] parts = path.Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null)
                {
                    return false;
                }
                string n = t.gameObject.m_Name;
                if (n != parts[i] && !(cloneOptional && n == parts[i] + "(Clone)"))
                {
                    return false;
                }
                t = t.m_Parent;
            }
            return true;
        }

        /// <summary>The objects active in the scene, in hierarchy order (inactive subtrees skipped).</summary>
        public static List<GameObject> ActiveSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                AddActive(root, list);
            }
            return list;
        }

        static void AddActive(GameObject go, List<GameObject> list)
        {
            if (go.m_Destroyed || !go.m_ActiveSelf)
            {
                return;
            }
            list.Add(go);
            foreach (Transform c in go.transform.m_Children)
            {
                AddActive(c.gameObject, list);
            }
        }

        public static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveSceneObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        // ---- destruction ----

        public static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.m_Destroyed && !s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        public static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
                else
                {
                    s_Roots.Remove(go);
                }
                DestroyTree(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                // Other objects, such as a ScriptableObject, are only flagged here, with no
                // OnDisable or OnDestroy sent. Unity sends both when a ScriptableObject is
                // destroyed.
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (c is Behaviour b && b.m_EnableSent)
            {
                b.m_EnableSent = false;
                Send(b, "OnDisable");
            }
            if (c.m_Awoken)
            {
                Send(c, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        static void ProcessDestroyQueue()
        {
            for (int i = 0; i < s_DestroyQueue.Count; i++)
            {
                DestroyNow(s_DestroyQueue[i]);
            }
            s_DestroyQueue.Clear();
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Advance();

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
            }

            Physics2D.Step();
            EventSystem.Process();

            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed)
                {
                    Send(mb, "Update");
                }
            }

            Coroutine.StepAll();

            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed)
                {
                    Send(mb, "LateUpdate");
                }
            }

            ProcessDestroyQueue();
            Input.EndFrame();
        }

        public static void ApplicationPause(bool pause)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.m_Destroyed)
                {
                    Send(mb, "OnApplicationPause", pause);
                }
            }
        }

        /// <summary>Loading a scene in Single mode destroys every root not kept by DontDestroyOnLoad.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                if (!go.m_DontDestroy)
                {
                    QueueDestroy(go);
                }
            }
        }
    }
}
