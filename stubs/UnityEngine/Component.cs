// Stand-in for Unity's Component: the part of a GameObject that scripts and engine parts derive from.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                {
                    m_GameObject.name = value;
                }
                base.name = value;
            }
        }

        internal void SetNameOnly(string _name)
        {
            base.name = _name;
        }

        public bool CompareTag(string _tag)
        {
            return m_GameObject.CompareTag(_tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type _type)
        {
            return m_GameObject.GetComponent(_type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return m_GameObject.GetComponentInChildren<T>(_includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(_includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            return m_GameObject.GetComponentsInParent<T>();
        }

        public void SendMessage(string _method)
        {
            m_GameObject.SendMessage(_method);
        }

        public void SendMessage(string _method, object _value)
        {
            m_GameObject.SendMessage(_method, _value);
        }

        public void SendMessage(string _method, object _value, SendMessageOptions _options)
        {
            m_GameObject.SendMessage(_method, _value, _options);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            // Destroying a Transform on its own silently does nothing here; Unity refuses it too,
            // but logs an error.
            if (this is Transform && !m_GameObject.m_Destroyed)
            {
                return;
            }
            if (this is MonoBehaviour mb)
            {
                mb.OnDestroying();
            }
            base.DestroyNow();
            m_GameObject.m_Components.Remove(this);
        }
    }
}
