// Stand-in for Unity's physics: bodies and colliders keep their values; no physics scene runs. A sphere cast
// sweeps its sphere along the ray against the enabled sphere colliders of active objects on the mask's layers,
// each taken as a point at its object's position (colliders keep no size), and gives the hits nearest first.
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
            System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
            foreach (SphereCollider c in Object.FindObjectsOfType<SphereCollider>())
            {
                if (!c.enabled || (_layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 toCenter = c.transform.position - _ray.origin;
                float along = Vector3.Dot(toCenter, _ray.direction);
                float off = _radius * _radius - (toCenter.sqrMagnitude - along * along);
                if (off < 0.0f || along + Mathf.Sqrt(off) < 0.0f)
                {
                    continue;
                }
                float distance = Mathf.Max(along - Mathf.Sqrt(off), 0.0f);
                if (distance <= _maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = distance });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public static class LayerMask
    {
        static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Encounter", "shore" };

        public static int NameToLayer(string _name)
        {
            return System.Array.IndexOf(s_Layers, _name);
        }
    }
}
