// A plain stand-in for the Unity engine: vectors, rotations, colours, rects and the math helpers the
// scripts call, in Unity's conventions (degrees, y up, z forward), computed with System.Numerics.
using Numerics = System.Numerics;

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

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        /// <summary>The unsigned angle between the two, 0 to 180 degrees.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            var lengths = System.MathF.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (lengths == 0)
            {
                return 0;
            }
            var cos = Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1);
            return System.MathF.Acos(cos) * Mathf.Rad2Deg;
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

        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal Numerics.Vector3 numerics
        {
            get { return new Numerics.Vector3(this.x, this.y, this.z); }
        }

        public float magnitude
        {
            get { return this.numerics.Length(); }
        }

        /// <summary>
        /// A zero vector gives NaN parts here, because System.Numerics divides by a zero length;
        /// Unity returns the zero vector for a very short one.
        /// </summary>
        public Vector3 normalized
        {
            get { return new Vector3(Numerics.Vector3.Normalize(this.numerics)); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>From a towards b by t, clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", this.x, this.y, this.z);
        }
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        public static Quaternion identity
        {
            get { return new Quaternion { value = Numerics.Quaternion.Identity }; }
        }

        /// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { value = Numerics.Quaternion.Slerp(a.value, b.value, Mathf.Clamp(t, 0, 1)) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { value = a.value * b.value };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return new Vector3(Numerics.Vector3.Transform(point.numerics, rotation.value));
        }
    }

    /// <summary>Only the GUI matrix uses it: a 2D transform of screen pixels, row-vector convention.</summary>
    public struct Matrix4x4
    {
        public Numerics.Matrix4x4 value;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { value = Numerics.Matrix4x4.Identity }; }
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

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin
        {
            get { return this.x; }
        }

        public float yMin
        {
            get { return this.y; }
        }

        /// <summary>
        /// Prints (x, y, width x height) with no decimals; Unity's Rect prints labelled fields such
        /// as x: and width:.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0}, {1:0}, {2:0} x {3:0})", this.x, this.y, this.width, this.height);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = System.MathF.PI / 180;
        public const float Rad2Deg = 180 / System.MathF.PI;

        public static float Abs(float f)
        {
            return System.MathF.Abs(f);
        }

        /// <summary>
        /// System.Math.Clamp throws ArgumentException when min exceeds max; Unity's Mathf.Clamp
        /// returns a value instead.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return System.Math.Clamp(value, min, max);
        }

        /// <summary>From a towards b by t, clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return Random.source.Next(min, max);
        }

        /// <summary>
        /// Max is never returned here, because NextDouble stays below 1; Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)Random.source.NextDouble() * (max - min);
        }
    }
}
