// Stand-in for Unity's global Random generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int _seed)
        {
            s_Random = new System.Random(_seed);
        }

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static int Range(int _min, int _max)
        {
            return _max > _min ? s_Random.Next(_min, _max) : _min;
        }

        public static float Range(float _min, float _max)
        {
            // Never returns _max, while Unity's float Range can return it.
            return _min + (float)s_Random.NextDouble() * (_max - _min);
        }

    }
}
