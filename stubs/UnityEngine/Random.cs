// Stand-in for the Unity engine's Random: a seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// Unlike Unity, a seed gives the sequence of System.Random, not the one Unity's own
        /// generator gives for that seed.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>[0, 1], both ends included.</summary>
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>min included, max left out; max when max is not above min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rng.NextDouble() * 2.0 * System.Math.PI, r = System.Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            float h = Range(hueMin, hueMax), s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
            float c = v * s, hp = (h * 6f) % 6f, x = c * (1f - System.Math.Abs(hp % 2f - 1f)), m = v - c;
            float r = 0f, g = 0f, b = 0f;
            if (hp < 1f) { r = c; g = x; }
            else if (hp < 2f) { r = x; g = c; }
            else if (hp < 3f) { g = c; b = x; }
            else if (hp < 4f) { g = x; b = c; }
            else if (hp < 5f) { r = x; b = c; }
            else { r = c; b = x; }
            return new Color(r + m, g + m, b + m, Range(alphaMin, alphaMax));
        }
    }
}
