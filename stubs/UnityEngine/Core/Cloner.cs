// Part of the UnityEngine stand-in: Object.Instantiate's copy of a GameObject hierarchy and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject;
            // A null original reaches CopyTree and fails there with a NullReferenceException,
            // whereas Unity's Instantiate throws an ArgumentException.
            if ((object)source == null && original is Component)
            {
                source = ((Component)(Object)original).gameObject;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.m_activeSelf = false;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            if ((object)parent != null)
            {
                copy.transform.Attach(parent);
            }
            copy.SetActive(source.m_activeSelf);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            if ((object)parent != null)
            {
                copy.transform.Attach(parent);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component added = copy.AddComponent(c.GetType(), false);
                if (c is Behaviour)
                {
                    ((Behaviour)added).m_enabled = ((Behaviour)c).m_enabled;
                }
                map[c] = added;
            }
            foreach (Transform child in source.transform.m_children)
            {
                if (!child.m_gameObject.m_destroyed)
                {
                    CopyTree(child.m_gameObject, copy.transform, map);
                }
            }
            copy.m_activeSelf = source.m_activeSelf;
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object value;
                if (CopyValue(f.GetValue(source), map, out value))
                {
                    f.SetValue(copy, value);
                }
            }
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (s_fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        fields.Add(f);
                    }
                }
            }
            s_fields[type] = fields;
            return fields;
        }

        static bool CopyValue(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            // Every value type is copied as is, including structs that Unity would not serialize
            // and so would not copy.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    CopyValue(item, map, out element);
                    list.Add(element);
                }
                copy = list;
                return true;
            }
            // Arrays and [Serializable] classes are not copied, so the clone keeps the value set
            // by its own field initializer; Unity copies serializable arrays and classes by value.
            return false;
        }
    }
}
