// A plain stand-in for the Unity engine: its vectors, colours and maths, only as far as the game calls them.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float share = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Unlike Unity, whose float Range can return maxInclusive itself, this stub scales
        /// NextDouble, which is below 1, so the result stays under the maximum except by float
        /// rounding.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Range(hueMin, hueMax) * 6, s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
            // Each channel falls from v towards v * (1 - s) as the hue moves away from that channel's sector.
            float Channel(float n)
            {
                float k = (n + h) % 6;
                return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0, 1);
            }
            return new Color(Channel(5), Channel(3), Channel(1));
        }
    }
}
