// Stand-in for Unity's UnityEngine.Object: names, destruction with Unity's null rules, Instantiate and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId = 1;
        readonly int m_InstanceId = s_NextId++;
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString()
        {
            // Unity puts the full type name in the brackets, as in "Cube
            // (UnityEngine.GameObject)", while this gives only the short name, "Cube
            // (GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        static bool Alive(Object _o)
        {
            return !ReferenceEquals(_o, null) && !_o.m_Destroyed;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool a = Alive(_a), b = Alive(_b);
            if (!a || !b)
            {
                return a == b;
            }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _o)
        {
            return _o is Object o ? this == o : (_o == null && !Alive(this));
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public static implicit operator bool(Object _o)
        {
            return Alive(_o);
        }

        public static void Destroy(Object _o)
        {
            Destroy(_o, 0.0f);
        }

        public static void Destroy(Object _o, float _delay)
        {
            if (Alive(_o))
            {
                EngineLoop.QueueDestroy(_o, Time.time + _delay);
            }
        }

        public static void DestroyImmediate(Object _o)
        {
            if (Alive(_o))
            {
                _o.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type _type)
        {
            return FindObjectsOfType(_type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type _type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (_type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (_type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Cloner.Clone(_original, null, null, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Cloner.Clone(_original, _parent, null, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object
        {
            // _worldPositionStays is ignored, so this acts like the overload without it. In Unity,
            // true keeps the clone's world position from the original instead of keeping its local
            // values under the parent.
            return (T)Cloner.Clone(_original, _parent, null, null);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            return (T)Cloner.Clone(_original, null, _position, _rotation);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            return (T)Cloner.Clone(_original, _parent, _position, _rotation);
        }
    }

}
