// Stand-in for Unity's Object.Instantiate: a deep clone of a hierarchy with its serialized fields (nested
// [Serializable] classes, arrays and lists), references into the cloned hierarchy remapped to the clone. The
// clone's Awake/OnEnable run only after the whole clone exists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
            if (source == null)
            {
                return CloneAsset(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CreateTree(source, map);
            clone.m_Name = source.m_Name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            foreach (Object o in map.Values)
            {
                ((o as GameObject) ?? ((Component)o).gameObject).m_IsAsset = false;
            }
            Engine.s_Roots.Add(clone);
            Engine.Refresh(clone);
            return map[original];
        }

        /// <summary>Builds the clone's objects and components with no messages; map holds original -> clone.</summary>
        static GameObject CreateTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_Name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                }
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed)
                {
                    continue;
                }
                GameObject cc = CreateTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>A new instance by its parameterless constructor, or a blank one when it has none.</summary>
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>The fields copied: serialized ones on game types, all own fields on engine stand-in types.</summary>
        static IEnumerable<FieldInfo> ClonedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (engine ? !f.IsLiteral : JsonUtility.IsSerializedField(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>
        /// Fields are copied by reflection, and no ISerializationCallbackReceiver method is called.
        /// Unity's Instantiate serializes the original and deserializes the clone, and so calls
        /// OnBeforeSerialize and OnAfterDeserialize.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in ClonedFields(from.GetType()))
            {
                object v = f.GetValue(from);
                bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                if (!engine && !JsonUtility.IsSerializableType(f.FieldType) && !typeof(Object).IsAssignableFrom(f.FieldType)
                    && !typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && !IsObjectList(f.FieldType))
                {
                    continue;
                }
                f.SetValue(to, CloneValue(v, map, engine));
            }
        }

        static bool IsObjectList(Type t)
        {
            Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return e != null && (typeof(Object).IsAssignableFrom(e) || IsObjectList(e) || JsonUtility.IsSerializableType(e));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, bool shallowOther)
        {
            switch (v)
            {
                // A null value stays null in the clone. Unity's serializer stores no null for a
                // field whose type is a [Serializable] class, so in Unity the clone gets a new
                // instance there.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case string _:
                    return v;
                case UnityEventBase e:
                    return e.CloneWith(o => o != null && map.TryGetValue(o, out Object mo) ? mo : o);
                case Array a:
                {
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        copy.SetValue(CloneValue(a.GetValue(i), map, shallowOther), i);
                    }
                    return copy;
                }
            }
            Type t = v.GetType();
            if (t.IsValueType)
            {
                return v;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    copy.Add(CloneValue(item, map, shallowOther));
                }
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(v is IDictionary) && !shallowOther)
            {
                object copy = New(t);
                CopyFields(v, copy, map);
                return copy;
            }
            return shallowOther ? v : null;
        }
    }
}
