// Stand-in for Unity's physics: bodies and colliders keep their values; no physics scene runs, so casts hit nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            origin = _origin;
            direction = _direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static RaycastHit[] SphereCastAll(Ray _ray, float _radius, float _maxDistance, int _layerMask)
        {
            return new RaycastHit[0];
        }
    }

    public static class LayerMask
    {
        static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Encounter" };

        public static int NameToLayer(string _name)
        {
            return System.Array.IndexOf(s_Layers, _name);
        }
    }
}
