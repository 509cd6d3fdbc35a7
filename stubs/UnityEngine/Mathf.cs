// Stand-in for Unity's Mathf, with real Perlin noise.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The stubs in this file differ from Unity in the places noted below; the members without a
    /// comment follow Unity's formulas.
    /// </summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180.0f;
        public const float Rad2Deg = 180.0f / PI;

        public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : _v > _max ? _max : _v; }
        public static int Clamp(int _v, int _min, int _max) { return _v < _min ? _min : _v > _max ? _max : _v; }
        public static float Clamp01(float _v) { return Clamp(_v, 0.0f, 1.0f); }
        public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
        public static float LerpUnclamped(float _a, float _b, float _t) { return _a + (_b - _a) * _t; }
        public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
        public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
        /// <summary>
        /// An empty array throws IndexOutOfRangeException here at _v[0], while Unity's Mathf.Max
        /// with no values returns 0.
        /// </summary>
        public static float Max(params float[] _v) { float m = _v[0]; foreach (float f in _v) m = Math.Max(m, f); return m; }
        public static float Min(float _a, float _b) { return Math.Min(_a, _b); }
        public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
        public static float Abs(float _v) { return Math.Abs(_v); }
        public static int Abs(int _v) { return Math.Abs(_v); }
        public static float Sign(float _v) { return _v >= 0.0f ? 1.0f : -1.0f; }
        public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Sin(float _f) { return (float)Math.Sin(_f); }
        public static float Cos(float _f) { return (float)Math.Cos(_f); }
        public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
        public static float Floor(float _f) { return (float)Math.Floor(_f); }
        public static float Round(float _f) { return (float)Math.Round(_f, MidpointRounding.ToEven); }
        public static int RoundToInt(float _f) { return (int)Math.Round(_f, MidpointRounding.ToEven); }
        public static float Repeat(float _t, float _length) { return Clamp(_t - Floor(_t / _length) * _length, 0.0f, _length); }

        static readonly int[] s_Perm = MakePermutation();

        static int[] MakePermutation()
        {
            int[] p = new int[512];
            System.Random r = new System.Random(0);
            int[] basePerm = new int[256];
            for (int i = 0; i < 256; i++)
            {
                basePerm[i] = i;
            }
            for (int i = 255; i > 0; i--)
            {
                int j = r.Next(i + 1);
                (basePerm[i], basePerm[j]) = (basePerm[j], basePerm[i]);
            }
            for (int i = 0; i < 512; i++)
            {
                p[i] = basePerm[i & 255];
            }
            return p;
        }

        static float Fade(float _t) { return _t * _t * _t * (_t * (_t * 6 - 15) + 10); }

        static float Grad(int _hash, float _x, float _y)
        {
            int h = _hash & 7;
            float u = h < 4 ? _x : _y;
            float v = h < 4 ? _y : _x;
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }

        /// <summary>Two-dimensional gradient noise in 0..1.</summary>
        public static float PerlinNoise(float _x, float _y)
        {
            int xi = (int)Math.Floor(_x) & 255;
            int yi = (int)Math.Floor(_y) & 255;
            float xf = _x - (float)Math.Floor(_x);
            float yf = _y - (float)Math.Floor(_y);
            float u = Fade(xf);
            float v = Fade(yf);
            int aa = s_Perm[s_Perm[xi] + yi], ab = s_Perm[s_Perm[xi] + yi + 1];
            int ba = s_Perm[s_Perm[xi + 1] + yi], bb = s_Perm[s_Perm[xi + 1] + yi + 1];
            float x1 = LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1, yf), u);
            float x2 = LerpUnclamped(Grad(ab, xf, yf - 1), Grad(bb, xf - 1, yf - 1), u);
            // The result is clamped to 0..1 here, while Unity documents that its PerlinNoise can
            // return values slightly below 0 or slightly above 1.
            return Clamp01((LerpUnclamped(x1, x2, v) + 1.0f) * 0.5f);
        }
    }
}
