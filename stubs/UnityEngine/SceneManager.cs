// Stands in for Unity's SceneManager: the host gives each scene of the build list as code that builds it; loading
// one destroys every object of the scene in this frame's update and builds the new scene in its place.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> s_BuildScenes = new Dictionary<int, Action>();

        public static void SetBuildScene(int _buildIndex, Action _build)
        {
            s_BuildScenes[_buildIndex] = _build;
        }

        public static void LoadScene(int _buildIndex)
        {
            Action build;
            if (!s_BuildScenes.TryGetValue(_buildIndex, out build))
            {
                Debug.LogError("Scene with build index " + _buildIndex + " is not in the build list");
                return;
            }
            Action load = null;
            load = () =>
            {
                EngineLoop.frameUpdate -= load;
                foreach (GameObject go in GameObject.s_All.Where(g => g.transform.parent == null).ToList())
                {
                    Object.DestroyImmediate(go);
                }
                build();
            };
            EngineLoop.frameUpdate += load;
        }
    }
}
