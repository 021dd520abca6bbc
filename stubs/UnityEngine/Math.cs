// Stands in for the Unity engine: vectors, rotations and rays; System.Numerics does the maths.
using System;
using N = System.Numerics;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
        }

        public static float Distance(Vector3 a, Vector3 b) {
            return (a - b).magnitude;
        }
    }

    public struct Quaternion {
        N.Quaternion q;

        public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

        // Rolls about z, then pitches about x, then turns about y, all in degrees.
        public static Quaternion Euler(float x, float y, float z) {
            float rad = MathF.PI / 180.0f;
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
        }

        public Vector3 eulerAngles {
            get {
                Vector3 f = this * Vector3.forward;
                Vector3 r = this * new Vector3(1, 0, 0);
                Vector3 u = this * new Vector3(0, 1, 0);
                float deg = 180.0f / MathF.PI;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1.0f, 1.0f)) * deg), Degrees(MathF.Atan2(f.x, f.z) * deg), Degrees(MathF.Atan2(r.y, u.y) * deg));
            }
        }

        static float Degrees(float a) {
            return a < 0 ? a + 360.0f : a;
        }

        internal Quaternion Inverse() {
            return new Quaternion { q = N.Quaternion.Inverse(q) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }

        public static Vector3 operator *(Quaternion a, Vector3 v) {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public struct Ray {
        public Vector3 origin, direction;

        /// <summary>
        /// The direction is stored as given, whereas Unity's Ray normalizes it.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }
}
