// Stand-in for the Unity engine's maths types: Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return rng.Next(0x1000001) / (float)0x1000000; }
        }

        // max is excluded; when min > max the result is in (max, min]; equal bounds give min.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return rng.Next(min, max);
            }
            if (min > max)
            {
                return (int)(max + 1L + rng.NextInt64((long)min - max));
            }
            return min;
        }

        // Both ends included; the bounds may come in either order.
        public static float Range(float min, float max)
        {
            float result = (float)(min + ((double)max - min) * value);
            return Mathf.Clamp(result, Math.Min(min, max), Math.Max(min, max));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2.0 * Math.PI;
                double radius = Math.Sqrt(value);
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
