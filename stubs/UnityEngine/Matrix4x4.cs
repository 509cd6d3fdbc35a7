// Stand-in for Unity's Matrix4x4 (column vectors, as Unity uses them).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        /// <summary>
        /// Once the array exists, copies of the struct share it, so after b = a, setting b[0, 0]
        /// also changes a. Unity's Matrix4x4 holds its sixteen entries as fields, so a copy there
        /// is independent.
        /// </summary>
        float[] m_M;

        float[] M { get { return m_M ?? (m_M = new float[16]); } }

        public float this[int _row, int _col]
        {
            get { return M[_row + _col * 4]; }
            set { M[_row + _col * 4] = value; }
        }

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m[0, 0] = m[1, 1] = m[2, 2] = m[3, 3] = 1;
                return m;
            }
        }

        public static Matrix4x4 TRS(Vector3 _pos, Quaternion _q, Vector3 _s)
        {
            Matrix4x4 m = identity;
            Vector3[] axes = { _q * Vector3.right * _s.x, _q * Vector3.up * _s.y, _q * Vector3.forward * _s.z, _pos };
            for (int c = 0; c < 4; c++)
            {
                m[0, c] = axes[c].x;
                m[1, c] = axes[c].y;
                m[2, c] = axes[c].z;
            }
            return m;
        }

        public Vector4 GetColumn(int _i)
        {
            return new Vector4(this[0, _i], this[1, _i], this[2, _i], this[3, _i]);
        }

        public Vector3 MultiplyPoint3x4(Vector3 _p)
        {
            return new Vector3(
                this[0, 0] * _p.x + this[0, 1] * _p.y + this[0, 2] * _p.z + this[0, 3],
                this[1, 0] * _p.x + this[1, 1] * _p.y + this[1, 2] * _p.z + this[1, 3],
                this[2, 0] * _p.x + this[2, 1] * _p.y + this[2, 2] * _p.z + this[2, 3]);
        }

        public static Matrix4x4 operator *(Matrix4x4 _a, Matrix4x4 _b)
        {
            Matrix4x4 m = new Matrix4x4();
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    float sum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += _a[r, k] * _b[k, c];
                    }
                    m[r, c] = sum;
                }
            }
            return m;
        }
    }
}
