// Stand-in for Unity's Camera and renderers: they keep their values; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3,
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public float depth;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// Empty here; in Unity, Render draws the camera's view into its target texture or onto the
        /// screen.
        /// </summary>
        public void Render()
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool useLightProbes = true;
        public Material material;
        [SerializeField]
        Material[] m_Materials = new Material[0];

        public Material[] materials
        {
            get { return m_Materials; }
            set { m_Materials = value; }
        }

    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen;
    }

    public enum LightType
    {
        Spot,
        Directional,
        Point,
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1.0f;
        public LightType type = LightType.Point;
    }
}
