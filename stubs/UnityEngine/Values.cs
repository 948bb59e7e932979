// Plain stand-in for the Unity engine's value types and maths, as the game's scripts use them.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1); }
        }

        public static Color operator /(Color c, float d)
        {
            return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return System.Math.Min(a, b);
        }

        public static float Min(float a, float b)
        {
            return System.Math.Min(a, b);
        }

        public static int Max(int a, int b)
        {
            return System.Math.Max(a, b);
        }

        public static float Max(float a, float b)
        {
            return System.Math.Max(a, b);
        }
    }

    /// <summary>
    /// One shared generator; the same seed gives the same sequence.
    /// </summary>
    public static class Random
    {
        /// <summary>
        /// Built on System.Random, so a given seed gives different numbers here than in Unity.
        /// </summary>
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // min up to max - 1; min when the range is empty.
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }
    }

    // A portrait phone screen.
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, unlike Unity, where width and height follow the
        /// actual screen or window.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
