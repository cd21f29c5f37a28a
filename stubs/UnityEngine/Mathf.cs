// Stand-in for Unity's Mathf and Random (not the engine; plain behaviour for the game's scripts).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        // t is clamped to 0..1.
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }

        // 2D gradient noise: unit gradients hashed from the lattice corners, quintic fade,
        // mapped from about -0.71..0.71 to 0..1. Equal inputs give equal outputs.
        public static float PerlinNoise(float x, float y)
        {
            int ix = (int)Math.Floor(x), iy = (int)Math.Floor(y);
            float fx = x - ix, fy = y - iy;
            float n00 = Corner(ix, iy, fx, fy), n10 = Corner(ix + 1, iy, fx - 1, fy);
            float n01 = Corner(ix, iy + 1, fx, fy - 1), n11 = Corner(ix + 1, iy + 1, fx - 1, fy - 1);
            float u = Fade(fx), v = Fade(fy);
            float n = n00 + (n10 - n00) * u;
            n += (n01 + (n11 - n01) * u - n) * v;
            return Clamp01(0.5f + n * 0.7071f);
        }

        static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

        static float Corner(int ix, int iy, float dx, float dy)
        {
            unchecked
            {
                int h = ix * 374761393 + iy * 668265263;
                h = (h ^ (h >> 13)) * 1274126177;
                h ^= h >> 16;
                double angle = (h & 1023) * (Math.PI * 2 / 1024);
                return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
            }
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // 0..1, both ends included.
        public static float value
        {
            get { return rng.Next(16777217) / 16777216f; }
        }

        // Integer range: min included, max excluded (min when max <= min).
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // Float range: both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
