// Unity's serialized-field rules for the stand-in: copying object trees (Instantiate) and filling new scene objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly object Skip = new object();

        internal static IEnumerable<FieldInfo> SerializedFields(Type _type)
        {
            for (Type t = _type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.Name.Contains("<"))
                    {
                        continue;
                    }
                    yield return f;
                }
            }
        }

        internal static bool IsSerializableClass(Type _t)
        {
            return _t.IsClass && !_t.IsArray && !typeof(Object).IsAssignableFrom(_t) && !typeof(Delegate).IsAssignableFrom(_t)
                && !_t.IsGenericType && _t.Namespace?.StartsWith("System") != true && _t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object New(Type _t)
        {
            return _t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(_t, true) : RuntimeHelpers.GetUninitializedObject(_t);
        }

        internal static Object Clone(Object _original, Transform _parent, Vector3? _pos, Quaternion? _rot)
        {
            if (_original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = _original as GameObject ?? (_original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object copy = (Object)New(_original.GetType());
                CopyFields(_original, copy, map);
                copy.name = _original.name + "(Clone)";
                return copy;
            }
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            foreach (Transform t in src.transform.SelfAndDescendants())
            {
                GameObject go = new GameObject(t.name) { tag = t.gameObject.tag, layer = t.gameObject.layer };
                go.m_ActiveSelf = false;
                map[t.gameObject] = go;
                map[t] = go.transform;
                if (t != src.transform)
                {
                    go.transform.SetParent(((Transform)map[t.parent]), false);
                }
                go.transform.localPosition = t.localPosition;
                go.transform.localRotation = t.localRotation;
                go.transform.localScale = t.localScale;
                pairs.Add((t, go.transform));
                foreach (Component c in t.gameObject.m_Components.Where(c => !(c is Transform)))
                {
                    Component clone = (Component)New(c.GetType());
                    go.AttachClone(clone);
                    map[c] = clone;
                    pairs.Add((c, clone));
                }
            }
            foreach ((Component a, Component b) in pairs)
            {
                if (a is RectTransform ra)
                {
                    RectTransform rb = (RectTransform)b;
                    rb.anchoredPosition = ra.anchoredPosition;
                    rb.sizeDelta = ra.sizeDelta;
                    rb.anchorMin = ra.anchorMin;
                    rb.anchorMax = ra.anchorMax;
                    rb.pivot = ra.pivot;
                }
                else if (!(a is Transform))
                {
                    CopyFields(a, b, map);
                    if (a is Behaviour ba)
                    {
                        ((Behaviour)b).enabled = ba.enabled;
                    }
                }
            }
            GameObject root = (GameObject)map[src];
            root.name = src.name + "(Clone)";
            root.transform.SetParent(_parent, false);
            if (_pos.HasValue)
            {
                root.transform.position = _pos.Value;
                root.transform.rotation = _rot.Value;
            }
            foreach (Transform t in src.transform.SelfAndDescendants().Reverse())
            {
                ((GameObject)map[t.gameObject]).SetActive(t.gameObject.activeSelf);
            }
            return (Object)map[_original];
        }

        static void CopyFields(object _src, object _dst, Dictionary<object, object> _map)
        {
            foreach (FieldInfo f in SerializedFields(_src.GetType()))
            {
                object v = CopyValue(f.GetValue(_src), f.FieldType, _map);
                if (v != Skip)
                {
                    f.SetValue(_dst, v);
                }
            }
        }

        static object CopyValue(object _v, Type _declared, Dictionary<object, object> _map)
        {
            // A null stays null, and a struct is returned whole, so Object references inside a
            // struct still point at the source tree; Unity fills a null serializable class field
            // with a new instance and remaps references held in structs.
            if (_v == null || _v is string || _v.GetType().IsValueType)
            {
                return _v;
            }
            if (_v is Object o)
            {
                object mapped;
                return _map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = _v.GetType();
            if (_v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = CopyValue(arr.GetValue(i), t.GetElementType(), _map);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)_v)
                {
                    object c = CopyValue(e, t.GetGenericArguments()[0], _map);
                    copy.Add(c == Skip ? null : c);
                }
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object existing;
                // A copy is shared through the map, so two fields holding one instance keep
                // sharing it; Unity's plain serialization copies each field by value, so shared
                // instances become separate copies there.
                if (_map.TryGetValue(_v, out existing))
                {
                    return existing;
                }
                object copy = New(t);
                _map[_v] = copy;
                CopyFields(_v, copy, _map);
                return copy;
            }
            return Skip;
        }
    }
}
