// Stand-in for Unity's GameObject: components, activation, lookup by name or path, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        Transform m_Transform;

        /// <summary>
        /// Any string can be stored here; Unity throws when a tag is set that is not defined in the
        /// tag manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name)
        {
            name = _name;
            // Every object gets a RectTransform here; Unity gives a plain Transform and uses
            // RectTransform only for UI objects.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        public GameObject(string _name, params Type[] _components) : this(_name)
        {
            foreach (Type t in _components)
            {
                AddComponent(t);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                return m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string _tag)
        {
            return tag == _tag;
        }

        public void SetActive(bool _value)
        {
            if (_value == m_ActiveSelf)
            {
                return;
            }
            m_ActiveSelf = _value;
            foreach (MonoBehaviour b in Behaviours(true))
            {
                b.CheckLive();
            }
        }

        internal IEnumerable<MonoBehaviour> Behaviours(bool _children)
        {
            IEnumerable<GameObject> gos = _children ? m_Transform.SelfAndDescendants().Select(t => t.gameObject) : new[] { this };
            return gos.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            // No DisallowMultipleComponent or RequireComponent check is made here, unlike Unity,
            // which refuses a disallowed duplicate and adds required components.
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.m_GameObject = this;
            c.name = name;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.CheckLive();
            }
            return c;
        }

        internal void AttachClone(Component _c)
        {
            _c.m_GameObject = this;
            m_Components.Add(_c);
        }

        public override string name
        {
            get { return base.name; }
            set
            {
                base.name = value;
                foreach (Component c in m_Components)
                {
                    c.SetNameOnly(value);
                }
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type _type)
        {
            return m_Components.FirstOrDefault(c => !c.m_Destroyed && _type.IsInstanceOfType(c));
        }

        public Component GetComponent(string _type)
        {
            return m_Components.FirstOrDefault(c => !c.m_Destroyed && c.GetType().Name == _type);
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return GetComponentsInChildren<T>(_includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return m_Transform.SelfAndDescendants()
                .Where(t => _includeInactive || t.gameObject.ActiveFrom(this))
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        /// <summary>A prefab asset (registered in Resources) stands outside the scene: only the flags from its root down count.</summary>
        bool ActiveFrom(GameObject _root)
        {
            if (m_Destroyed || !m_ActiveSelf)
            {
                return false;
            }
            if (this == _root && m_IsAsset)
            {
                return true;
            }
            return m_Transform.parent == null || m_Transform.parent.gameObject.ActiveFrom(_root);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too; Unity's GetComponentInParent and
            // GetComponentsInParent skip inactive GameObjects unless told to include them.
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null))
                {
                    return c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                list.AddRange(t.gameObject.GetComponents<T>());
            }
            return list.ToArray();
        }

        public static GameObject Find(string _name)
        {
            string path = _name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in s_All.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!_name.StartsWith("/") || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string _method)
        {
            SendMessage(_method, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _method, object _value)
        {
            SendMessage(_method, _value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _method, SendMessageOptions _options)
        {
            SendMessage(_method, null, _options);
        }

        public void SendMessage(string _method, object _value, SendMessageOptions _options)
        {
            bool received = false;
            // Activity is not checked, so an inactive object still receives the message here;
            // Unity sends no messages to inactive objects.
            foreach (MonoBehaviour b in Behaviours(false))
            {
                MethodInfo m = FindMessageMethod(b.GetType(), _method, _value);
                if (m == null)
                {
                    continue;
                }
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { _value };
                object ret = m.Invoke(b, args);
                if (ret is System.Collections.IEnumerator e)
                {
                    b.StartCoroutine(e);
                }
            }
            if (!received && _options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + _method + " has no receiver!");
            }
        }

        internal static MethodInfo FindMessageMethod(Type _type, string _method, object _value)
        {
            for (Type t = _type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != _method)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (_value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(_value))))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Transform child in m_Transform.Children().ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in m_Components.ToList())
            {
                c.DestroyNow();
            }
            base.DestroyNow();
            m_Transform.SetParent(null);
            s_All.Remove(this);
        }
    }
}
