// Stand-in for Unity's ScriptableObject: a data asset.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type _type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(_type, true);
            // Named after its type; Unity leaves the name empty.
            so.name = _type.Name;
            return so;
        }
    }
}
