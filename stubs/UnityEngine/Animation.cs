// Stand-in for Unity's animation types: the state they hold, with no playback.
namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
        CullCompletely,
    }

    public class AnimationEvent
    {
        public string functionName;
        public string stringParameter;
        public float time;
    }

    public class AnimationClip : Object
    {
        public AnimationEvent[] events = new AnimationEvent[0];
        public float length;

        public void SampleAnimation(GameObject _go, float _time)
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string _name)
        {
            return m_Name == _name;
        }
    }

    public class Animator : Behaviour
    {
        public AnimatorCullingMode cullingMode;
        public RuntimeAnimatorController runtimeAnimatorController;
        [SerializeField]
        string m_State = string.Empty;
        System.Collections.Generic.Dictionary<int, float> m_LayerWeights = new System.Collections.Generic.Dictionary<int, float>();

        /// <summary>The controller's graph as scene data: a trigger moves the base layer to the named state.</summary>
        public System.Collections.Generic.Dictionary<string, string> m_TriggerStates = new System.Collections.Generic.Dictionary<string, string>();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int _layer)
        {
            // Ignores the layer: every layer reports the one state, where Unity tracks a state per
            // layer.
            return new AnimatorStateInfo { m_Name = m_State };
        }

        public void Play(string _state)
        {
            m_State = _state;
        }

        public void SetTrigger(string _name)
        {
            string state;
            if (m_TriggerStates.TryGetValue(_name, out state))
            {
                // Changes state at once; Unity only sets a trigger parameter for the controller's
                // transitions to use.
                m_State = state;
            }
        }

        public void SetLayerWeight(int _layer, float _weight)
        {
            m_LayerWeights[_layer] = _weight;
        }

    }
}
