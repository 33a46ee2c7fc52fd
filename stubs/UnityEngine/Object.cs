// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Object: the base of every engine object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal virtual bool IsDestroyed
        {
            get { return m_destroyed; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component comp)
            {
                source = comp.gameObject;
            }
            if (source == null)
            {
                // Plain assets (Sprite, TextAsset...): a shallow copy.
                return (T)original.MemberwiseClone();
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(source, null, map, pairs);
            foreach (var pair in pairs)
            {
                CopySerializedFields(pair.Key, pair.Value, map);
            }
            if (copy.activeInHierarchy)
            {
                GameObject.Activate(copy);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            // The copy keeps the source's name, while Unity gives an instantiated root a (Clone)
            // suffix.
            var go = new GameObject(src.name, src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.InitLocal(parent, src.transform.localPosition, src.transform.localScale);
            foreach (Component c in src.Components)
            {
                if (c is Transform || c.IsDestroyed)
                {
                    continue;
                }
                Component cc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).m_enabled = b.m_enabled;
                }
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            Transform t = src.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                CloneTree(t.GetChild(i).gameObject, go.transform, map, pairs);
            }
            return go;
        }

        private static readonly Dictionary<Type, List<FieldInfo>> m_serializedFields = new Dictionary<Type, List<FieldInfo>>();

        private static List<FieldInfo> SerializedFields(Type type)
        {
            if (m_serializedFields.TryGetValue(type, out var list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly)
                    {
                        continue;
                    }
                    bool serialized = f.IsPublic
                        ? !f.IsDefined(typeof(NonSerializedAttribute), false)
                        : f.IsDefined(typeof(SerializeField), true);
                    if (serialized)
                    {
                        list.Add(f);
                    }
                }
            }
            m_serializedFields[type] = list;
            return list;
        }

        private static void CopySerializedFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, MapValue(f.GetValue(src), map));
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : value;
            }
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(MapValue(arr.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null)
            {
                Type t = value.GetType();
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(t);
                    foreach (object item in (IList)value)
                    {
                        copy.Add(MapValue(item, map));
                    }
                    return copy;
                }
            }
            // Any other value, including an instance of a plain serializable class, is assigned as
            // it is, so the original and the copy share it, whereas Unity's serializer would give
            // the copy its own instance.
            return value;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Components on inactive objects are returned too, because only destroyed ones are
            // skipped, while Unity's FindObjectOfType passes over inactive objects.
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.IsDestroyed)
                {
                    continue;
                }
                if (go is T g)
                {
                    return g;
                }
                foreach (Component c in go.Components)
                {
                    if (c is T found && !c.IsDestroyed)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
