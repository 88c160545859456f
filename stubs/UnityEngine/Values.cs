// Stands in for the Unity engine: its value types and static services (Vector2, Vector4, Color,
// Rect, Matrix4x4, Mathf, Debug, Screen), only what the library and its example call.
using System;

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
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 one
        {
            get { return new Vector2(1f, 1f); }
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

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            // Exact comparison in this stub. Unity's operator counts vectors closer than a small
            // tolerance as equal, so a tiny scroll move that Unity would ignore counts as a change
            // here.
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 v && this == v;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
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
            get { return new Color(0f, 0f, 0f, 1f); }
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

        /// <summary>The min setters keep the opposite edge where it is.</summary>
        public float xMin
        {
            get { return x; }
            set { width += x - value; x = value; }
        }

        public float yMin
        {
            get { return y; }
            set { height += y - value; y = value; }
        }

        public float xMax
        {
            get { return x + width; }
            set { width = value - x; }
        }

        public float yMax
        {
            get { return y + height; }
            set { height = value - y; }
        }

        /// <summary>Min edges inclusive, max edges exclusive.</summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        /// <summary>True when the two rects share some area; touching edges do not count.</summary>
        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }
    }

    /// <summary>Only the 2-D affine part is kept: x' = m00 x + m01 y + m03, y' = m10 x + m11 y + m13.</summary>
    public struct Matrix4x4
    {
        internal float m00, m01, m03, m10, m11, m13;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { m00 = 1f, m11 = 1f }; }
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4
            {
                m00 = a.m00 * b.m00 + a.m01 * b.m10,
                m01 = a.m00 * b.m01 + a.m01 * b.m11,
                m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03,
                m10 = a.m10 * b.m00 + a.m11 * b.m10,
                m11 = a.m10 * b.m01 + a.m11 * b.m11,
                m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13
            };
        }

        internal Matrix4x4 inverse
        {
            get
            {
                float det = m00 * m11 - m01 * m10;
                var result = new Matrix4x4 { m00 = m11 / det, m01 = -m01 / det, m10 = -m10 / det, m11 = m00 / det };
                Vector2 t = result.MultiplyPoint(new Vector2(m03, m13));
                result.m03 = -t.x;
                result.m13 = -t.y;
                return result;
            }
        }

        internal Vector2 MultiplyPoint(Vector2 p)
        {
            return new Vector2(m00 * p.x + m01 * p.y + m03, m10 * p.x + m11 * p.y + m13);
        }

        /// <summary>The linear map (m00 m01; m10 m11) applied about the pivot, which stays in place.</summary>
        internal static Matrix4x4 About(Vector2 pivot, float m00, float m01, float m10, float m11)
        {
            var linear = new Matrix4x4 { m00 = m00, m01 = m01, m10 = m10, m11 = m11 };
            Vector2 moved = linear.MultiplyPoint(pivot);
            linear.m03 = pivot.x - moved.x;
            linear.m13 = pivot.y - moved.y;
            return linear;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Debug
    {
        /// <summary>Writes the message to standard error.</summary>
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800x600 in this stub. Unity reports the real window or display size.
        /// </summary>
        public static int width { get; private set; } = 800;

        public static int height { get; private set; } = 600;

        /// <summary>
        /// The fullscreen argument is ignored here, and the new size takes effect at once. Unity
        /// applies a resolution change only when the current frame finishes.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
