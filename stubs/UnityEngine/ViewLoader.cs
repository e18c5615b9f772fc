// Stand-in for Unity's prefab assets: a view is a JSON file of nodes (name, active, rect [x,y,w,h],
// components by short type name with their field values, children). Fields of GameObject/Transform/Component
// type take a path relative to the view's root; asset fields given a name get a blank asset of that name;
// UnityEvent fields take persistent calls [{"target": path, "method": name}]. The result is a prefab asset:
// not in the scene and given no messages until it is instantiated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Builds a prefab asset from view JSON in two passes. The first pass creates nodes and
    /// components depth first: a Transform or RectTransform entry maps onto the node's own
    /// RectTransform, and other components are reused or attached, with their RequireComponent
    /// types attached first. The second pass, after the whole tree exists, sets the recorded
    /// fields, so a path may name any node of the view. A failing field is logged and skipped, and
    /// a node or type that is not found gives an error or is skipped, where a real prefab would
    /// load its own serialized data.
    /// </summary>
    public static class ViewLoader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static readonly JsonSerializer s_Serializer = JsonSerializer.Create(JsonUtility.Settings);

        public static GameObject Load(string path)
        {
            GameObject go = FromJson(File.ReadAllText(path));
            if (go != null && string.IsNullOrEmpty(go.m_Name))
            {
                go.m_Name = Path.GetFileNameWithoutExtension(path);
            }
            return go;
        }

        /// <summary>Builds the prefab asset described by a view's JSON text.</summary>
        public static GameObject FromJson(string json)
        {
            JObject rootNode = JObject.Parse(json);
            var pending = new List<(Component c, JObject fields)>();
            GameObject root = Build(rootNode, null, pending);
            foreach (var (c, fields) in pending)
            {
                foreach (var prop in fields.Properties())
                {
                    try
                    {
                        SetMember(c, prop.Name, prop.Value, root);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("View " + root.m_Name + ": " + c.GetType().Name + "." + prop.Name + ": " + e.Message);
                    }
                }
            }
            return root;
        }

        static GameObject Build(JObject node, Transform parent, List<(Component, JObject)> pending)
        {
            GameObject go = new GameObject((string)node["name"] ?? "", true);
            go.m_ActiveSelf = node["active"] == null || (bool)node["active"];
            RectTransform rt = (RectTransform)go.transform;
            if (node["rect"] is JArray r && r.Count == 4)
            {
                rt.anchoredPosition = new Vector2((float)r[0], (float)r[1]);
                rt.sizeDelta = new Vector2((float)r[2], (float)r[3]);
            }
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
            }
            if (node["components"] is JObject comps)
            {
                foreach (var prop in comps.Properties())
                {
                    Type type = FindType(prop.Name);
                    if (type == null)
                    {
                        Debug.LogError("View: no component type " + prop.Name);
                        continue;
                    }
                    Component c = type == typeof(RectTransform) || type == typeof(Transform) ? rt : go.GetComponent(type) ?? Attach(go, type);
                    if (prop.Value is JObject fields)
                    {
                        pending.Add((c, fields));
                    }
                }
            }
            if (node["children"] is JArray children)
            {
                foreach (JToken child in children)
                {
                    Build((JObject)child, rt, pending);
                }
            }
            return go;
        }

        static Component Attach(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null)
                {
                    Attach(go, rc.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            go.AttachComponent(c);
            return c;
        }

        static Type FindType(string shortName)
        {
            if (s_Types.TryGetValue(shortName, out Type found))
            {
                return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == shortName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Types[shortName] = found;
            return found;
        }

        static void SetMember(object target, string name, JToken value, GameObject root)
        {
            Type type = target.GetType();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && (JsonUtility.IsSerializedField(f) || f.DeclaringType.Assembly == typeof(Object).Assembly && f.IsPublic))
                {
                    f.SetValue(target, Convert(value, f.FieldType, f.GetValue(target), root));
                    return;
                }
            }
            PropertyInfo p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.DeclaringType.Assembly != typeof(Object).Assembly)
            {
                p = null;
            }
            if (p != null && p.GetIndexParameters().Length == 0)
            {
                object current = p.CanRead ? p.GetValue(target) : null;
                object v = Convert(value, p.PropertyType, current, root);
                if (p.CanWrite && p.GetSetMethod() != null)
                {
                    p.SetValue(target, v);
                }
                return;
            }
            throw new MissingMemberException(type.Name, name);
        }

        static object Convert(JToken value, Type type, object current, GameObject root)
        {
            if (value.Type == JTokenType.Null)
            {
                return null;
            }
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                UnityEventBase e = (current as UnityEventBase) ?? (UnityEventBase)Activator.CreateInstance(type, true);
                foreach (JToken call in (JArray)value)
                {
                    e.AddPersistent(Node(root, (string)call["target"] ?? ""), (string)call["method"]);
                }
                return e;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string s = (string)value;
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject node = Node(root, s);
                    if (node == null)
                    {
                        throw new ArgumentException("no node " + s);
                    }
                    return type == typeof(GameObject) ? node : (object)node.GetComponent(type);
                }
                return AssetFiles.Placeholder(type, s);
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                JArray arr = (JArray)value;
                Array a = Array.CreateInstance(et, arr.Count);
                for (int i = 0; i < arr.Count; i++)
                {
                    a.SetValue(Convert(arr[i], et, null, root), i);
                }
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in (JArray)value)
                {
                    list.Add(Convert(item, et, null, root));
                }
                return list;
            }
            if (type.IsEnum)
            {
                return value.Type == JTokenType.String ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, (long)value);
            }
            if (type == typeof(Color))
            {
                return new Color((float?)value["r"] ?? 0f, (float?)value["g"] ?? 0f, (float?)value["b"] ?? 0f, (float?)value["a"] ?? 1f);
            }
            if (value is JObject obj && type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object o = current ?? Cloner.New(type);
                foreach (var prop in obj.Properties())
                {
                    SetMember(o, prop.Name, prop.Value, root);
                }
                return o;
            }
            return value.ToObject(type, s_Serializer);
        }

        /// <summary>The node at a path of names below the root ("" is the root).</summary>
        static GameObject Node(GameObject root, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return root;
            }
            Transform t = root.transform.Find(path);
            return t != null ? t.gameObject : null;
        }
    }
}
