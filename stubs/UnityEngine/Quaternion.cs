// Stand-in for Unity's Quaternion (Unity's conventions: Euler order Z, X, Y; left-handed).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float _angle, Vector3 _axis)
        {
            Vector3 n = _axis.normalized;
            double h = _angle * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }

        public static Quaternion Euler(float _x, float _y, float _z)
        {
            return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 _euler)
        {
            return Euler(_euler.x, _euler.y, _euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                Vector3 u = this * Vector3.up;
                float ex = (float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)) * Mathf.Rad2Deg;
                float ey = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
                Vector3 upNoRoll = Euler(ex, ey, 0) * Vector3.up;
                Vector3 rightNoRoll = Euler(ex, ey, 0) * Vector3.right;
                float ez = (float)Math.Atan2(Vector3.Dot(u, -rightNoRoll), Vector3.Dot(u, upNoRoll)) * Mathf.Rad2Deg;
                return new Vector3(Mathf.Repeat(ex, 360), Mathf.Repeat(ey, 360), Mathf.Repeat(ez, 360));
            }
            set { this = Euler(value); }
        }

        public static Quaternion Inverse(Quaternion _q)
        {
            return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
        }

        public static float Dot(Quaternion _a, Quaternion _b)
        {
            return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w;
        }

        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            float d = Dot(_a, _b);
            if (d < 0)
            {
                _b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w);
                d = -d;
            }
            if (d > 0.9995f)
            {
                return Normalize(new Quaternion(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t, _a.w + (_b.w - _a.w) * _t));
            }
            double th = Math.Acos(d);
            float sa = (float)(Math.Sin((1 - _t) * th) / Math.Sin(th));
            float sb = (float)(Math.Sin(_t * th) / Math.Sin(th));
            return new Quaternion(_a.x * sa + _b.x * sb, _a.y * sa + _b.y * sb, _a.z * sa + _b.z * sb, _a.w * sa + _b.w * sb);
        }

        public static Quaternion Lerp(Quaternion _a, Quaternion _b, float _t)
        {
            // Unity's Lerp interpolates the components linearly and then normalizes, which gives a
            // different path from Slerp when the rotations are far apart. Here Lerp returns the
            // Slerp result.
            return Slerp(_a, _b, _t);
        }

        static Quaternion Normalize(Quaternion _q)
        {
            float m = (float)Math.Sqrt(Dot(_q, _q));
            return new Quaternion(_q.x / m, _q.y / m, _q.z / m, _q.w / m);
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
                _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Vector3 u = new Vector3(_q.x, _q.y, _q.z);
            Vector3 t = 2.0f * Vector3.Cross(u, _v);
            return _v + _q.w * t + Vector3.Cross(u, t);
        }

        /// <summary>
        /// Unity tests the dot product itself against 1 minus 1e-6, so q and its negation -q are
        /// unequal there. Taking the absolute value here makes them equal.
        /// </summary>
        public static bool operator ==(Quaternion _a, Quaternion _b) { return Math.Abs(Dot(_a, _b)) > 0.999999f; }
        public static bool operator !=(Quaternion _a, Quaternion _b) { return !(_a == _b); }

        public override bool Equals(object _o)
        {
            // Unity's Equals compares the four components exactly, while this one uses the
            // approximate == above.
            return _o is Quaternion q && this == q;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, w);
        }
    }
}
