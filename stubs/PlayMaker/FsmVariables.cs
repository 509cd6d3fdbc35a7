// Stands in for PlayMaker's FsmVariables: the global variables the graphs read, each made when first named.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmGameObject
    {
        public UnityEngine.GameObject Value;
    }

    public class FsmObject
    {
        public UnityEngine.Object Value;
    }

    public class FsmVariables
    {
        public static FsmVariables GlobalVariables { get; } = new FsmVariables();

        readonly Dictionary<string, FsmGameObject> m_GameObjects = new Dictionary<string, FsmGameObject>();
        readonly Dictionary<string, FsmObject> m_Objects = new Dictionary<string, FsmObject>();

        public FsmGameObject GetFsmGameObject(string _name)
        {
            if (!m_GameObjects.TryGetValue(_name, out FsmGameObject v))
            {
                m_GameObjects[_name] = v = new FsmGameObject();
            }
            return v;
        }

        public FsmObject GetFsmObject(string _name)
        {
            if (!m_Objects.TryGetValue(_name, out FsmObject v))
            {
                m_Objects[_name] = v = new FsmObject();
            }
            return v;
        }
    }
}
