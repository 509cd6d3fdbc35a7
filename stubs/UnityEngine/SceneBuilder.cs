// The stand-in's part of a saved scene: builds a scene object with its serialized references filled in.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneBuilder
    {
        public const int Depth = 3;

        /// <summary>The components in _also are added first, as a scene object holds them beside its script.</summary>
        public static T Create<T>(string _name, Transform _parent = null, params Type[] _also) where T : Component
        {
            return Create<T>(_name, null, _parent, _also);
        }

        /// <summary>_setup sets what the saved scene holds (values, inactive parts) before the scene wakes.</summary>
        public static T Create<T>(string _name, Action<T> _setup, Transform _parent = null, params Type[] _also) where T : Component
        {
            GameObject go = new GameObject(_name);
            go.m_ActiveSelf = false;
            go.transform.SetParent(_parent, false);
            foreach (Type t in _also)
            {
                Fill(go.AddComponent(t), Depth);
            }
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            Fill(c, Depth);
            _setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        static bool IsArt(Type _t)
        {
            return typeof(Texture).IsAssignableFrom(_t) || typeof(Sprite).IsAssignableFrom(_t) || typeof(Material).IsAssignableFrom(_t)
                || typeof(AnimationClip).IsAssignableFrom(_t) || typeof(Shader).IsAssignableFrom(_t) || typeof(Mesh).IsAssignableFrom(_t);
        }

        static void Fill(object _target, int _depth)
        {
            Transform owner = (_target as Component)?.transform;
            foreach (FieldInfo f in Cloner.SerializedFields(_target.GetType()))
            {
                object current = f.GetValue(_target);
                if (current != null && !(current is Object o && o == null))
                {
                    continue;
                }
                object v = Make(f.FieldType, f.Name, owner, _depth);
                if (v != null)
                {
                    f.SetValue(_target, v);
                }
            }
        }

        static object Make(Type _t, string _name, Transform _owner, int _depth)
        {
            if (_t == typeof(string))
            {
                return string.Empty;
            }
            if (_t.IsArray)
            {
                return Array.CreateInstance(_t.GetElementType(), 0);
            }
            if (_t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                return Activator.CreateInstance(_t);
            }
            if (Cloner.IsSerializableClass(_t))
            {
                object inst = Cloner.New(_t);
                Fill(inst, 0);
                return inst;
            }
            if (!typeof(Object).IsAssignableFrom(_t) || _t.IsAbstract || _t.IsInterface)
            {
                return null;
            }
            if (IsArt(_t) || typeof(ScriptableObject).IsAssignableFrom(_t))
            {
                Object art = (Object)Cloner.New(_t);
                art.name = _name;
                return art;
            }
            if (_depth <= 0 || _owner == null || !(typeof(Component).IsAssignableFrom(_t) || _t == typeof(GameObject)))
            {
                return null;
            }
            GameObject child = new GameObject(_name);
            child.transform.SetParent(_owner, false);
            if (_t == typeof(GameObject))
            {
                return child;
            }
            Component c = child.GetComponent(_t) ?? child.AddComponent(_t);
            Fill(c, _depth - 1);
            return c;
        }
    }
}
